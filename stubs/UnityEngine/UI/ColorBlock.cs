// Stand-in for the Unity engine: not the engine, only the members this project calls.
namespace UnityEngine.UI
{
	public struct ColorBlock
	{
		public Color normalColor;
	}
}
