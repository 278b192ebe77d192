// Stand-in for the Unity engine: not the engine, only the members this project calls.
using System;

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;

		[NonSerialized] CanvasRenderer renderer;

		public CanvasRenderer canvasRenderer { get { return renderer ?? (renderer = new CanvasRenderer()); } }
	}
}
