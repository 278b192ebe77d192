/*
 * Binds one slider row to a channel index and reports each change as an integer to the callback
 * given in SetConfig.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderItemController : MonoBehaviour
{
	public Text indexLabel;
	public Slider slider;

	int sliderIndex;
	System.Action<int, int> notifyOnChange;

	public void SetConfig(int sliderIndex, string indexLabelText, System.Action<int, int> notifyOnChange, float value)
	{
		this.notifyOnChange = notifyOnChange;
		this.sliderIndex = sliderIndex;
		this.indexLabel.text = indexLabelText;
		slider.value = value;
	}

	public void ToPreviousNextControlPopup()
	{
		NextPreviousTestController.instance.LoadScreenOnIndex(sliderIndex);
	}

	public void SetValue(float newValue)
	{
		slider.value = newValue;
	}

	public int GetValue()
	{
		// The cast truncates, so 127.9 reads as 127.
		return (int)slider.value;
	}

	public void OnValueChange(float value)
	{
		if (notifyOnChange != null)
		{
			// The same truncation applies to what is reported.
			notifyOnChange(sliderIndex, (int)value);
		}
	}
}
