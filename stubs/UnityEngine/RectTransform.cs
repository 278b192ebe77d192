// Stand-in for the Unity engine: not the engine, only the members this project calls.
namespace UnityEngine
{
	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
		public Vector2 anchoredPosition;

		/// <summary>
		/// The size comes from sizeDelta alone.
		/// </summary>
		public Rect rect { get { return new Rect(0, 0, sizeDelta.x, sizeDelta.y); } }
	}
}
