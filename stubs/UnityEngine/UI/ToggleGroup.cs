// Stand-in for the Unity engine: not the engine, only the members this project calls.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class ToggleGroup : MonoBehaviour
	{
		[NonSerialized] internal readonly List<Toggle> toggles = new List<Toggle>();

		internal void NotifyToggleOn(Toggle toggle)
		{
			foreach (Toggle other in toggles.ToArray())
			{
				if (other != toggle)
					other.isOn = false;
			}
		}

		public void SetAllTogglesOff()
		{
			foreach (Toggle toggle in toggles.ToArray())
				toggle.isOn = false;
		}
	}
}
