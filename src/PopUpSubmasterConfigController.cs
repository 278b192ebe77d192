/*
 * Fills and reads back the popup for one submaster. SetInitialData clears both toggle groups,
 * shows the icon for the data type and the name, and turns on the toggles for the current mix and
 * button modes; SaveAndClose reads which toggles are on, passes the chosen modes to
 * SubmasterChannelConfig and hides the popup and the blocking panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopUpSubmasterConfigController : MonoBehaviour {

	public SubmasterChannelConfig submasterChannelConfig;
	public GameObject panelPopupSubmasterConfig;
	public GameObject panelDisableAll;
	public GameObject[] typeDataIcons;
	public Text name;
	public Toggle buttonMax;
	public Toggle buttonAdd;
	public Toggle buttonMinus;
	public Toggle buttonPressed;
	public Toggle buttonInstantaneous;
	public Toggle buttonFastFire;
	public ToggleGroup toggleGroupMix;
	public ToggleGroup toggleGroupButton;

	public void SetInitialData(Type_Data typeData, string name, Type_SubmasterMixMode mixMode, Type_SubmasterButtonActionMode buttonMode){
		// Clearing the groups first leaves on only the toggles set below.
		toggleGroupMix.SetAllTogglesOff ();
		toggleGroupButton.SetAllTogglesOff ();
		panelDisableAll.SetActive (true);

		// Both icons are hidden first, then the Type_Data value cast to int picks the one shown,
		// so the array needs an entry for each value used.
		typeDataIcons [0].SetActive (false);
		typeDataIcons [1].SetActive (false);
		typeDataIcons [(int)typeData].SetActive(true);
		this.name.text = name;

		switch (mixMode) {
		case Type_SubmasterMixMode.max:
			buttonMax.isOn = true;
			break;
		case Type_SubmasterMixMode.add:
			buttonAdd.isOn = true;
			break;
		case Type_SubmasterMixMode.minus:
			buttonMinus.isOn = true;
			break;
		}

		switch (buttonMode) {
		case Type_SubmasterButtonActionMode.keepOn:
			buttonPressed.isOn = true;
			break;
		case Type_SubmasterButtonActionMode.singleHit:
			buttonInstantaneous.isOn = true;
			break;
		case Type_SubmasterButtonActionMode.multiHit:
			buttonFastFire.isOn = true;
			break;
		}
	}

	public void SaveAndClose(){
		Type_SubmasterMixMode newMixMode;

		// If neither max nor add is on, minus is chosen, even when no toggle in the group is on.
		if (buttonMax.isOn) {
			newMixMode = Type_SubmasterMixMode.max;
		} else {
			if (buttonAdd.isOn) {
				newMixMode = Type_SubmasterMixMode.add;
			} else {
				newMixMode = Type_SubmasterMixMode.minus;
			}
		}

		Type_SubmasterButtonActionMode newButtonAction;

		// The same fallthrough applies here: multiHit is the default when neither of the other two
		// toggles is on.
		if (buttonPressed.isOn) {
			newButtonAction = Type_SubmasterButtonActionMode.keepOn;
		} else {
			if (buttonInstantaneous.isOn) {
				newButtonAction = Type_SubmasterButtonActionMode.singleHit;
			} else {
				newButtonAction = Type_SubmasterButtonActionMode.multiHit;
			}
		}
			
		// The modes apply to the submaster index SubmasterChannelConfig last stored, which
		// ShowSliderPopUpConfiguration sets before opening this popup.
		submasterChannelConfig.SliderModeSelected(newMixMode, newButtonAction);
		panelDisableAll.SetActive (false);
		panelPopupSubmasterConfig.SetActive (false);

	}
}
