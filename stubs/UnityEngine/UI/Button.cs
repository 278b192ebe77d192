// Stand-in for the Unity engine: not the engine, only the members this project calls.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Button : Selectable
	{
		public UnityEvent onClick = new UnityEvent();
	}
}
