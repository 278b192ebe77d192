// Stand-in for the Unity engine: not the engine, only the members this project calls.
namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;

		public CanvasRenderer canvasRenderer { get; } = new CanvasRenderer();
	}
}
