// Stand-in for the Unity engine: not the engine, only the members this project calls.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Toggle : Selectable
	{
		public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

		bool on;
		ToggleGroup toggleGroup;

		/// <summary>
		/// A change fires onValueChanged; turning on turns the rest of its group off.
		/// </summary>
		public bool isOn
		{
			get { return on; }
			set
			{
				if (on == value)
					return;
				on = value;
				if (value && toggleGroup != null)
					toggleGroup.NotifyToggleOn(this);
				onValueChanged.Invoke(value);
			}
		}

		public ToggleGroup group
		{
			get { return toggleGroup; }
			set
			{
				if (toggleGroup != null)
					toggleGroup.toggles.Remove(this);
				toggleGroup = value;
				if (value != null)
					value.toggles.Add(this);
			}
		}
	}
}
