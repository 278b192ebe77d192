// Stand-in for the Unity engine: not the engine, only the members this project calls.
namespace UnityEngine
{
	public class CanvasRenderer
	{
		/// <summary>
		/// Nothing is drawn, so the alpha changes nothing.
		/// </summary>
		public void SetAlpha(float alpha)
		{
		}
	}
}
