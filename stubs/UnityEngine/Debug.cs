// Stand-in for the Unity engine: not the engine, only the members this project calls.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void LogError(object message)
		{
			Console.Error.WriteLine(message);
		}
	}
}
