// Stand-in for the Unity engine: not the engine, only the members this project calls.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Slider : Selectable
	{
		public float minValue = 0f;
		public float maxValue = 1f;
		public bool wholeNumbers;

		public UnityEvent<float> onValueChanged = new UnityEvent<float>();

		float currentValue;

		/// <summary>
		/// Clamped to the range, rounded for whole numbers. A change, also one made by code, fires
		/// onValueChanged.
		/// </summary>
		public float value
		{
			get { return currentValue; }
			set
			{
				float newValue = System.Math.Clamp(value, minValue, maxValue);
				if (wholeNumbers)
					newValue = (float)System.Math.Round(newValue);
				if (newValue == currentValue)
					return;
				currentValue = newValue;
				onValueChanged.Invoke(newValue);
			}
		}
	}
}
