// Stand-in for the Unity engine: not the engine, only the members this project calls.
namespace UnityEngine
{
	public class CanvasRenderer
	{
		float alpha = 1f;

		public void SetAlpha(float alpha)
		{
			this.alpha = alpha;
		}

		public float GetAlpha()
		{
			return alpha;
		}
	}
}
