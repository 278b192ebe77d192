/*
 * Shows the slider value as a whole percentage of 255; 128 gives 12800 / 255 = 50.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderPorcent : MonoBehaviour
{
	public Slider sl;
	public Text porcent;
	int scaledValue, percentValue;

	void Update()
	{
		scaledValue = ((int)sl.value) * 100;
		percentValue = scaledValue / 255; 
		porcent.text = percentValue.ToString();


	}

}
