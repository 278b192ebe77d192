// Stand-in for the Unity engine: not the engine, only the members this project calls.
namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}
}
