// Stand-in for the Unity engine: not the engine, only the members this project calls.
namespace UnityEngine
{
	public static class Application
	{
		/// <summary>
		/// The data folder. The setter is not Unity's: the host or a test sets the folder.
		/// </summary>
		public static string persistentDataPath { get; set; }
	}
}
