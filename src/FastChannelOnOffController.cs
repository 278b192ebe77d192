/*
 * Builds the scrollable list of FastChannelOnOff buttons for the channel range in view, read from
 * DataSavedManager as a zero-based start and an exclusive end. The list is rebuilt only when that
 * range changes; otherwise the existing buttons are recolored from the current slider levels. The
 * bulk on and off methods reset each button's display through SetConfig.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class FastChannelOnOffController : MonoBehaviour {

	public ScrollRect scrollRect;
	public GameObject pfFastOnOffButton;
	public Transform tfContainer;
	public SlidersController slidersController;

	List<FastChannelOnOff> listToggles = new List<FastChannelOnOff>();

	private int lastChannelsCreated;

	/// <summary>
	/// Starting at -1 makes the first LoadAllData see a changed range and build the list, as long
	/// as the stored range is not -1 itself.
	/// </summary>
	private int initialIndex = -1;
	private int finalIndex = -1;

	void Start () {
		
	}

	/// <summary>
	/// The child count is read once; Unity's Destroy takes effect at the end of the frame, so the
	/// indices stay valid during the loop.
	/// </summary>
	void ClearContainer(){
		int loop = tfContainer.childCount;
		for (int i = 0; i < loop; i++){
			Destroy(tfContainer.GetChild (i).gameObject);
		}
	}

	public void LoadAllData(){
		if (DataSavedManager.instance.GetViewMaxChannelsBottomValueStartingAtZero() != initialIndex || DataSavedManager.instance.GetViewMaxChannelsTopValue() != finalIndex) {

			initialIndex = DataSavedManager.instance.GetViewMaxChannelsBottomValueStartingAtZero ();
			finalIndex = DataSavedManager.instance.GetViewMaxChannelsTopValue ();

			listToggles.Clear ();
			ClearContainer ();

			// For example a view of 0 to 24 creates 24 buttons labeled 1 to 24.
			for (int i = initialIndex; i < finalIndex; i++) {
				GameObject go = Instantiate (pfFastOnOffButton);
				// Setting the parent this way adjusts the local scale to keep world scale, so it
				// is reset to one afterwards.
				go.transform.parent = tfContainer;
				go.transform.localScale = Vector3.one;
				FastChannelOnOff fco = go.GetComponent<FastChannelOnOff> ();
				fco.SetConfig (i, slidersController.GetSliderValue (i));
				listToggles.Add (fco);
			}

		} else {
			SetNewColors (initialIndex, finalIndex);
		}
		// The list always scrolls back to the top when loaded.
		scrollRect.verticalNormalizedPosition = 1.0f;
	}

	/// <summary>
	/// Button i stands for channel initialIndex + i, which holds as long as the list was built for
	/// this same range.
	/// </summary>
	void SetNewColors(int initialIndex, int finalIndex){
		for (int i = 0; i < listToggles.Count; i++) {
			listToggles [i].SetConfig (initialIndex + i, slidersController.GetSliderValue (initialIndex + i));
		}
	}

	public void AllTogglesOff(){
		for (int i = 0; i < listToggles.Count; i++) {
			listToggles [i].SetConfig (initialIndex + i, 0);
		}
	}

	public void AllTogglesOn(){
		for (int i = 0; i < listToggles.Count; i++) {
			listToggles [i].SetConfig (initialIndex + i, 255);
		}
	}
}
