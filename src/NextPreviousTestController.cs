/*
 * Steps through channels one at a time. LoadScreenOnIndex adds an AllFocusToValueAndMemory helper,
 * saves the focus state through it and asks it to set levels with 0, the index and 255, keeping
 * the buttons locked until its callback. Next and Back crossfade in Update from the current
 * channel to its neighbor within the visible range, and RestoreFocusAndExit has the helper restore
 * the saved state before it is removed and the panel closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class NextPreviousTestController : MonoBehaviour {

	public GameObject goPanelNextPreviousTestController;
	public GameObject goDisableAllEvents;
	public SlidersController slidersController;
	public Text textCurrentIndex;
	public Button buttonExit;
	public Button buttonPrevious;
	public Button buttonNext;
	public float secondsToCompleteCrossfade;
	public float maxValueToApply = 255;

	int currentIndex;
	int nextIndex;
	int maxIndex;
	float currentIndexPower;
	float accumulatedTime;
	float timeMultiplier;

	public static NextPreviousTestController instance;
	bool showNext;
	AllFocusToValueAndMemory scriptToHandle;
	bool locked;

	void Start(){
		// Converts seconds into the fraction of a crossfade per second: 2 seconds gives 0.5, so
		// accumulatedTime reaches 1 after 2 s.
		timeMultiplier = 1.0f / secondsToCompleteCrossfade;
		instance = this;
		maxIndex = DataSavedManager.instance.GetMaxChannels()-1;
		// Update runs only while a crossfade is in progress.
		enabled = false;
	}

	public void LoadScreenOnIndex(int index){
		locked = true;
		scriptToHandle = gameObject.AddComponent<AllFocusToValueAndMemory>();
		scriptToHandle.SaveFocusState ();
		scriptToHandle.SetAllFocusToValue1AndFocusToValue2 (0,index,255,AllFocusOff);

		currentIndex = index;
		textCurrentIndex.text = (currentIndex+1).ToString();
		goPanelNextPreviousTestController.SetActive (true);
		goDisableAllEvents.SetActive (true);
		SetButtonsState (false);
	}

	void AllFocusOff(){
		locked = false;
		SetButtonsState (true);
	}

	/// <summary>
	/// Ignored while locked, so exit cannot start before the initial levels are set.
	/// </summary>
	public void RestoreFocusAndExit(){
		if (!locked) {
			SetButtonsState (false);
			scriptToHandle.SetAllFocusToSavedValue (AllFocusRestored);
		}
	}

	void AllFocusRestored(){
		Destroy (scriptToHandle);
		goDisableAllEvents.SetActive (false);
		goPanelNextPreviousTestController.SetActive (false);
	}

	public void SetMaxIndex(int maxIndex){
		this.maxIndex = maxIndex;
	}

	public void Next(){
		// The top value is exclusive: with a top of 24, Next works up to index 22, moving to 23.
		if (currentIndex < DataSavedManager.instance.GetViewMaxChannelsTopValue()-1 && !locked) {
			showNext = true;
			// The fade-out starts from the channel's actual level, not from maxValueToApply.
			currentIndexPower = slidersController.GetSliderValue (currentIndex);
			accumulatedTime = 0;
			nextIndex = currentIndex + 1;
			SetButtonsState (false);
			enabled = true;
		}
	}
		
	public void Back(){
		if (currentIndex > DataSavedManager.instance.GetViewMaxChannelsBottomValueStartingAtZero() && !locked) {
			showNext = false;
			currentIndexPower = slidersController.GetSliderValue (currentIndex);
			accumulatedTime = 0;
			nextIndex = currentIndex - 1;
			SetButtonsState (false);
			enabled = true;
		}
	}

	void SetButtonsState(bool state){
		buttonPrevious.interactable = state;
		buttonNext.interactable = state;
		buttonExit.interactable = state;
	}
		
	void Update () {
		accumulatedTime += Time.deltaTime * timeMultiplier;

		// Once the fade is complete, the exact end levels are written, the index moves and Update
		// stops until the next step.
		if (accumulatedTime >= 1) {

			slidersController.SetFastSliderValue (currentIndex, 0);
			slidersController.SetFastSliderValue (nextIndex, maxValueToApply);

			if(showNext){
				currentIndex++;
			}else{
				currentIndex--;
			}

			textCurrentIndex.text = (currentIndex+1).ToString();
			SetButtonsState (true);
			enabled = false;

		} else {
			// With a 2 s fade, 0.5 s in gives 0.25: a current level of 255 becomes 191.25 and the
			// next channel 63.75 of 255.
			slidersController.SetFastSliderValue (currentIndex, Mathf.Lerp (currentIndexPower, 0, accumulatedTime));
			slidersController.SetFastSliderValue (nextIndex,Mathf.Lerp (0, maxValueToApply, accumulatedTime));
		}
	}
}
