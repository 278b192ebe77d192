/*
 * Clamps the typed channel count to between 1 and the maximum channel count and writes the clamped
 * value back to the field; int.Parse throws on text that is not a whole number, such as an empty
 * field.
 */
using UnityEngine;
using UnityEngine.UI;

public class NumericInputRange : MonoBehaviour {

	public InputField inputField;
	public SlidersController slidersController;

	public void ModificationEnd(){
		int newChannels = int.Parse (inputField.text);
		if (newChannels < 1) {
			newChannels = 1;
			inputField.text = "1";
		} else {
			if (newChannels > DataSavedManager.instance.GetMaxChannels()) {
				newChannels = DataSavedManager.instance.GetMaxChannels ();
				inputField.text = DataSavedManager.instance.GetMaxChannels ().ToString ();
			}
		}
	}
}
