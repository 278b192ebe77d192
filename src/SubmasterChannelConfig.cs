/*
 * Runs numSubmasters submaster sliders, each holding a level for every channel taken from a group
 * or a cue. Assigning is two-step: a cue or group index is held pending, then a master button
 * picks the submaster through lastSubmasterIndex, which SliderDataSelected and SliderModeSelected
 * also use. Buttons play AnimationCurves onto their slider from Update, and every frame Update
 * mixes all submasters for the visible channels by max, add or minus and writes the results to
 * SlidersController.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class SubmasterChannelConfig : MonoBehaviour {

	public static SubmasterChannelConfig instance;

	/// <summary>
	/// Must be set before Start, which sizes every per-submaster array from it; sliders and the
	/// icon arrays need at least this many entries.
	/// </summary>
	public int numSubmasters = 6;
	public bool[] dataLoaded;
	public Slider[] sliders;
	public GameObject popUpMasterIndexSelection;
	public GameObject popUpMasterConfiguration;
	public PopUpSubmasterConfigController popUpSubmasterConfigController; 
	public GameObject panelDisableAll;

	public GameObject[] buttonsMaxIcons;
	public GameObject[] buttonsAddIcons;
	public GameObject[] buttonsMinusIcons;
	public GameObject[] buttonsKeepIcons;
	public GameObject[] buttonsSingleIcons;
	public GameObject[] buttonsMultiIcons;

	/// <summary>
	/// Indexed by the int value of a button action mode, so there must be a curve for each mode
	/// value in use.
	/// </summary>
	public AnimationCurve[] buttonCurveEffects;
	public AnimationCurve OneHitCurveDown;

	/// <summary>
	/// Per-submaster button state, all indexed by submaster: whether a curve is running, which
	/// curve, press time, slider value before the press and the single-hit phase.
	/// </summary>
	bool[] listButtonsStatus;
	int[] listButtonsAction;
	float[] listButtonsTimePressed;
	float[] listButtonsValuesToRestore;
	Type_SingleButtonStatus[] listButtonsSingleHitStatus;

	/// <summary>
	/// One array per submaster, numChannels long, with that submaster's level for each channel.
	/// </summary>
	List<int[]> submastersValues;
	/// <summary>
	/// Per-channel totals for the three mix modes, reset for each visible channel every frame.
	/// </summary>
	float[] newValueMax;
	float[] newValueAdd;
	float[] newValueMinus;

	List<Type_SubmasterMixMode> submastersTypeMixMode;
	List<Type_SubmasterButtonActionMode> submastersTypeButtonAction;
	List<string> submastersName;
	List<Type_Data> submastersTypeDataSource;

	/// <summary>
	/// The submaster every assign or configure step acts on; callers set it before
	/// SliderDataSelected or SliderModeSelected.
	/// </summary>
	int lastSubmasterIndex;
	int numChannels;

	Type_Data typeElementToAssignToSubmaster;
	/// <summary>
	/// Pending element waiting for a master to be chosen in the index popup.
	/// </summary>
	int cueOrGroupIndexToAssign;

	void Awake(){
		instance = this;
	}

	void Start () {
		listButtonsStatus = new bool[numSubmasters];
		listButtonsAction = new int[numSubmasters];
		listButtonsTimePressed = new float[numSubmasters];
		listButtonsValuesToRestore = new float[numSubmasters];
		listButtonsSingleHitStatus = new Type_SingleButtonStatus[numSubmasters];

		// Read once here; a larger channel count later would run past the ends of these arrays.
		numChannels = DataSavedManager.instance.GetMaxChannels ();
		newValueMax = new float[numChannels];
		newValueAdd = new float[numChannels];
		newValueMinus = new float[numChannels];
		submastersValues = new List<int[]> ();

		submastersTypeMixMode = new List<Type_SubmasterMixMode> ();
		submastersTypeButtonAction = new List<Type_SubmasterButtonActionMode> ();
		submastersName = new List<string> ();
		submastersTypeDataSource = new List<Type_Data> ();

		dataLoaded = new bool[numSubmasters];

		submastersTypeButtonAction = new List<Type_SubmasterButtonActionMode> ();
		// Every submaster starts with all levels 0, max mix, keepOn buttons, an empty name and
		// group as source.
		for (int i = 0; i < numSubmasters; i++) {
			int[] data = new int[numChannels];
			submastersValues.Add (data);

			submastersTypeMixMode.Add (Type_SubmasterMixMode.max);
			submastersTypeButtonAction.Add (Type_SubmasterButtonActionMode.keepOn);
			submastersName.Add (string.Empty);
			submastersTypeDataSource.Add( Type_Data.group);
		}
	}
		

	/// <summary>
	/// Only records the target index; no data is loaded here.
	/// </summary>
	public void GetSliderData (int submasterIndex) {

		lastSubmasterIndex = submasterIndex;
	}

	/// <summary>
	/// The array returned by DataSavedManager becomes the submaster's levels; a type matching
	/// neither case leaves levels and name unchanged but still marks the submaster loaded.
	/// </summary>
	public void SliderDataSelected(Type_Data typeData, int index){

		switch (typeData) {
		case Type_Data.group:

			submastersValues [lastSubmasterIndex] = DataSavedManager.instance.LoadSlidersConfiguration (index);
			dataLoaded [lastSubmasterIndex] = true;
			submastersTypeDataSource [lastSubmasterIndex] = Type_Data.group;
			submastersName[lastSubmasterIndex] = DataSavedManager.instance.GetConfigurationName(index);

			break;

		case Type_Data.cue:

			submastersValues[lastSubmasterIndex] = DataSavedManager.instance.LoadSlidersCUE (index);
			dataLoaded [lastSubmasterIndex] = true;
			submastersTypeDataSource [lastSubmasterIndex] = Type_Data.cue;
			submastersName[lastSubmasterIndex] = DataSavedManager.instance.GetCUEName(index);

			break;
		}
		
		dataLoaded [lastSubmasterIndex] = true;
	}
		

	/// <summary>
	/// Stops any running button curve on this submaster before changing its modes, then shows
	/// exactly one mix icon and one button icon for it.
	/// </summary>
	public void SliderModeSelected (Type_SubmasterMixMode mixMode, Type_SubmasterButtonActionMode buttonMode) {

		listButtonsStatus [lastSubmasterIndex] = false;

		submastersTypeMixMode [lastSubmasterIndex] = mixMode;
		submastersTypeButtonAction [lastSubmasterIndex] = buttonMode;

		switch (submastersTypeMixMode [lastSubmasterIndex]) {
		case Type_SubmasterMixMode.max:
			buttonsMaxIcons [lastSubmasterIndex].SetActive(true);
			buttonsAddIcons [lastSubmasterIndex].SetActive(false);
			buttonsMinusIcons [lastSubmasterIndex].SetActive(false);
			break;
		case Type_SubmasterMixMode.add:
			buttonsMaxIcons [lastSubmasterIndex].SetActive(false);
			buttonsAddIcons [lastSubmasterIndex].SetActive(true);
			buttonsMinusIcons [lastSubmasterIndex].SetActive(false);
			break;
		case Type_SubmasterMixMode.minus:
			buttonsMaxIcons [lastSubmasterIndex].SetActive(false);
			buttonsAddIcons [lastSubmasterIndex].SetActive(false);
			buttonsMinusIcons [lastSubmasterIndex].SetActive(true);
			break;
		}

		switch (submastersTypeButtonAction [lastSubmasterIndex]) {
		case Type_SubmasterButtonActionMode.keepOn:
			buttonsKeepIcons [lastSubmasterIndex].SetActive (true);
			buttonsSingleIcons [lastSubmasterIndex].SetActive (false);
			buttonsMultiIcons [lastSubmasterIndex].SetActive (false);
			break;
		case Type_SubmasterButtonActionMode.singleHit:
			buttonsKeepIcons [lastSubmasterIndex].SetActive (false);
			buttonsSingleIcons [lastSubmasterIndex].SetActive (true);
			buttonsMultiIcons [lastSubmasterIndex].SetActive (false);
			break;
		case Type_SubmasterButtonActionMode.multiHit:
			buttonsKeepIcons [lastSubmasterIndex].SetActive (false);
			buttonsSingleIcons [lastSubmasterIndex].SetActive (false);
			buttonsMultiIcons [lastSubmasterIndex].SetActive (true);
			break;
		}

		popUpMasterConfiguration.SetActive (false);
		panelDisableAll.SetActive (false);
	}

	public void ShowSliderPopUpConfiguration(int index){
		// The index is kept so that SaveAndClose in the popup later applies to this submaster.
		lastSubmasterIndex = index;
		panelDisableAll.SetActive (true);
		popUpMasterConfiguration.SetActive (true);
		popUpSubmasterConfigController.SetInitialData (submastersTypeDataSource [lastSubmasterIndex], submastersName [lastSubmasterIndex], submastersTypeMixMode [lastSubmasterIndex], submastersTypeButtonAction [lastSubmasterIndex]);
	}

	public void SetCUEIndexPendingToAssign(int cueIndex){
		typeElementToAssignToSubmaster = Type_Data.cue;
		cueOrGroupIndexToAssign = cueIndex;
		ShowPopUpMasterIndexSelection ();
	}

	public void SetGroupIndexPendingToAssign(int groupIndex){
		typeElementToAssignToSubmaster = Type_Data.group;
		cueOrGroupIndexToAssign = groupIndex;
		ShowPopUpMasterIndexSelection ();
	}

	//Este metodo lo llaman desde los botones identificando cada uno con un indice
	public void SetCUEToSelectedMaster(int masterIndex){
		// Applies whichever element is pending, cue or group, since the stored type is passed
		// along.
		lastSubmasterIndex = masterIndex;
		SliderDataSelected (typeElementToAssignToSubmaster, cueOrGroupIndexToAssign);
		popUpMasterIndexSelection.SetActive (false);
		panelDisableAll.SetActive (false);
	}

	public void ShowPopUpMasterIndexSelection(){
		panelDisableAll.SetActive (true);
		popUpMasterIndexSelection.SetActive (true);
	}

	void Update () {

		// Any mode other than singleHit plays its curve directly. Single-hit up rises from the
		// stored value toward 1: stored 0.2 with curve 0.5 gives 0.2 + 0.8 × 0.5 = 0.6; down
		// scales the stored value by OneHitCurveDown.
		for (int i = 0; i < listButtonsStatus.Length; i++) {
			if (listButtonsStatus [i]) {

				if (submastersTypeButtonAction[i] != Type_SubmasterButtonActionMode.singleHit) {
					sliders [i].value = buttonCurveEffects[listButtonsAction[i]].Evaluate(Time.time - listButtonsTimePressed[i]);
				} else {
					if (listButtonsSingleHitStatus [i] == Type_SingleButtonStatus.up) {
						sliders[i].value = listButtonsValuesToRestore[i] + (1-listButtonsValuesToRestore[i]) * buttonCurveEffects[listButtonsAction[i]].Evaluate(Time.time - listButtonsTimePressed[i]);
					} else {
						sliders[i].value = listButtonsValuesToRestore[i] * OneHitCurveDown.Evaluate(Time.time - listButtonsTimePressed[i]);
					}
				}
			}
		}

		//calculos
		for (int i = DataSavedManager.instance.GetViewMaxChannelsBottomValueStartingAtZero(); i < DataSavedManager.instance.GetViewMaxChannelsTopValue(); i++) {
			
			// Example: a level of 200 in a max submaster at 0.5 gives 100, 100 in an add submaster
			// at 0.3 gives 30, 50 in a minus submaster at 1 gives 50, so the channel gets 100 + 30
			// − 50 = 80.
			newValueMax [i] = 0;
			newValueAdd [i] = 0;
			newValueMinus [i] = 0;

			for (int j = 0; j < numSubmasters; j++) {
				switch (submastersTypeMixMode [j]) {
				case Type_SubmasterMixMode.max:
					newValueMax [i] = Mathf.FloorToInt (Mathf.Max (newValueMax [i], submastersValues [j] [i] * sliders [j].value));
					break;
				case Type_SubmasterMixMode.add:
					// The add total never drops below 0, so a slider at 0 adds nothing. The minus
					// total below behaves the same way.
					newValueAdd [i] = Mathf.Max (0,newValueAdd [i] + submastersValues [j] [i] * sliders [j].value);
					break;
				case Type_SubmasterMixMode.minus:
					newValueMinus [i] = Mathf.Max (0,newValueMinus [i] + submastersValues [j] [i] * sliders [j].value);
					break;
				}
			}

			SlidersController.instance.SetFastSliderValue (i, newValueMax[i] + newValueAdd[i] - newValueMinus[i]);
		}
	}

	public void ButtonDown(int buttonIndex){
		listButtonsStatus [buttonIndex] = true;
		listButtonsAction [buttonIndex] = (int) submastersTypeButtonAction [buttonIndex];
		listButtonsTimePressed [buttonIndex] = Time.time;
		// This pre-press value is what release restores in other modes and what single-hit scales
		// from, so it is captured before the slider is forced to 1.
		listButtonsValuesToRestore [buttonIndex] = sliders [buttonIndex].value;
		sliders [buttonIndex].value = 1;

		// default(Type_SingleButtonStatus) is the member with value 0, which every entry holds
		// after Start.
		if(listButtonsSingleHitStatus[buttonIndex] == default(Type_SingleButtonStatus)){
			listButtonsSingleHitStatus [buttonIndex] = Type_SingleButtonStatus.up;
		}else{
			listButtonsSingleHitStatus [buttonIndex] = Type_SingleButtonStatus.down;
		}
		// One timer is shared by all buttons: each press cancels any pending check and schedules a
		// new one 1.1 s later, so with presses closer together only the last one's check runs.
		CancelInvoke ("ResetCurveBehaviours");
		Invoke ("ResetCurveBehaviours",1.1f);
	}

	public void ButtonUp(int buttonIndex){

		// Other modes stop their curve on release and restore the pre-press value; single-hit
		// keeps running until ResetCurveBehaviours stops it.
		if (submastersTypeButtonAction [buttonIndex] != Type_SubmasterButtonActionMode.singleHit) {
			sliders [buttonIndex].value = listButtonsValuesToRestore [buttonIndex];
			listButtonsStatus [buttonIndex] = false;
		}
	}

	/// <summary>
	/// Stops single-hit curves that have run at least 1 s. A press at 10.0 checked at 11.1 stops;
	/// if another press at 10.5 moved the check to 11.6, the first curve stops then.
	/// </summary>
	public void ResetCurveBehaviours(){
		for (int i = 0; i < listButtonsStatus.Length; i++) {

			if (listButtonsStatus [i]) {
				if (submastersTypeButtonAction [i] == Type_SubmasterButtonActionMode.singleHit) {
					if (Time.time - listButtonsTimePressed [i] >= 1) {
						listButtonsStatus [i] = false;
					}
				}
			}
		}
	}
}
