/*
 * One channel's on/off button in a quick list: it shows the channel number counted from 1, colors
 * a status image by level (0, 255 or anything between) and, on a toggle change, pushes 0 or 255 to
 * the sliders and plays a click.
 */
using UnityEngine;
using UnityEngine.UI;

public class FastChannelOnOff : MonoBehaviour {

	public Toggle toggle;
	public Text indexText;
	public Image imageStatus;
	public Color color0;
	public Color colorMiddle;
	public Color color255;

	private int index;
	 
	public void SetConfig(int index, float value){
		this.index = index;
		indexText.text = (index+1).ToString();

		// A value of 0 turns the toggle off, as 255 turns it on.
		if (value == 0) {
			toggle.isOn = false;
			imageStatus.color = color0;
			return;
		}

		if (value == 255) {
			toggle.isOn = true;
			imageStatus.color = color255;
			return;
		}

		// A level between 0 and 255 leaves the toggle as it was and only shows the middle color.
		imageStatus.color = colorMiddle;
	}

	/// <summary>
	/// Unlike SetConfig, an in-between level here switches the toggle off, so only a full 255 shows
	/// it on; each write to isOn happens only when the state actually differs.
	/// </summary>
	public void SetNewValue(float value){
		
			if (value == 0) {
				if(toggle.isOn){
					toggle.isOn = false;
				}
				imageStatus.color = color0;
				return;
			}

			if (value == 255) {
				if(!toggle.isOn){
				toggle.isOn = true;
				}
				imageStatus.color = color255;
				return;
			}

			if (toggle.isOn) {
				toggle.isOn = false;
			}

			imageStatus.color = colorMiddle;
	}

	/// <summary>
	/// The toggle's new state becomes a full level for this channel: on sends 255, off sends 0.
	/// </summary>
	public void NewChange(){
		AudioSystem.instance.PlaySound (0);
		if (toggle.isOn) {
			SlidersController.instance.SetFastSliderValue (index, 255);
			imageStatus.color = color255;
		} else {
			SlidersController.instance.SetFastSliderValue (index, 0);
			imageStatus.color = color0;
		}
	}
}
