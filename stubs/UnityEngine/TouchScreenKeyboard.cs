// Stand-in for the Unity engine: not the engine, only the members this project calls.
namespace UnityEngine
{
	public class TouchScreenKeyboard
	{
		/// <summary>
		/// The keyboard opened last. Not Unity's: the host types into it.
		/// </summary>
		public static TouchScreenKeyboard current { get; private set; }

		public string text { get; set; }

		/// <summary>
		/// Set by whoever presses done or cancel: the host, or a test.
		/// </summary>
		public bool done { get; set; }
		public bool wasCanceled { get; set; }

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType)
		{
			current = new TouchScreenKeyboard { text = text };
			return current;
		}
	}
}
