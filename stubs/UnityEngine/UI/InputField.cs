// Stand-in for the Unity engine: not the engine, only the members this project calls.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class InputField : Selectable
	{
		public string text = "";

		public UnityEvent<string> onEndEdit = new UnityEvent<string>();
	}
}
