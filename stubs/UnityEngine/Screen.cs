// Stand-in for the Unity engine: not the engine, only the members this project calls.
namespace UnityEngine
{
	public static class Screen
	{
		public static int sleepTimeout { get; set; }
	}
}
