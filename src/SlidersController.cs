using UnityEngine;
using UnityEngine.UI;

//este script se encarga de crear los sliders y maneja los inputs que llegan a estos mismos
public class SlidersController : MonoBehaviour {

	//type of comunication
	public Type_Communication typeCommunication;

	//slider prefab and slider parent
	public ScrollRect SlidersScrollRect;
	public GameObject pfSlider;
	public Transform tfContainer;

	//channel manipulation
	public Slider channelValueSlider;
	public InputField channelInputField;

	/// <summary>
	/// Sized for every channel, but only the visible range gets a slider. Entries outside it stay
	/// null, so the readers and writers below check for null.
	/// </summary>
	SliderItemController[] sliderItemsControllers;

	public static SlidersController instance;

	/// <summary>
	/// Cleared during all-off and all-on so the slider changes they cause are not sent one by one
	/// after the bulk command.
	/// </summary>
	public static bool sendDataToHWIsEnabled;

	int lastGroupLoaded = -1;
	int lastCUELoaded = -1;

    /// <summary>
    /// Registers this instance and enables sending data to the hardware.
    /// </summary>
	void Awake ()
	{
		instance = this;
		sendDataToHWIsEnabled = true;
	}

    /// <summary>
    /// Destroys all the created sliders.
    /// </summary>
	void CleanAll()
	{
		// Destroy is deferred to the end of the frame, so childCount does not shrink while this
		// loop runs.
		for (int i =0;i< tfContainer.childCount;i++)
		{
				Destroy(tfContainer.GetChild(i).gameObject);
		}
	}

    /// Restarts this instance.
    public void ReStart()
	{
		// Rebuilds the sliders, for example after the visible channel range changes.
		Start ();
	}

    /// Start this instance.
    void Start ()
	{
        // Keeps the tablet awake during a show.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;//Impedir que la pantalla se bloquee.

		//wipe all objects
		CleanAll ();

		//load all DMX numbers info saved
		int[] valuesSaved = DataSavedManager.instance.LoadSlidersConfiguration (0);

		//create and configure sliders
		sliderItemsControllers = new SliderItemController[DataSavedManager.instance.GetMaxChannels()];

		// Bottom is one-based and top is inclusive, so a view of 1..512 creates indices 0..511.
		for (int i = DataSavedManager.instance.GetViewMaxChannelsBottomValueStartingAtZero (); i < DataSavedManager.instance.GetViewMaxChannelsTopValue (); i++) {
			GameObject go = Instantiate (pfSlider);
			go.transform.SetParent (tfContainer);

			sliderItemsControllers [i] = go.GetComponent<SliderItemController> ();
			sliderItemsControllers [i].SetConfig (i, (i + 1).ToString ().PadLeft (1, '0'), SliderValueModified, valuesSaved [i]);

            // SetParent keeps world scale by default, so the local scale is reset to avoid
            // inheriting the canvas scale.
            go.transform.localScale = Vector3.one;
		}

		//we reset the position of the scroll view to show from the beginning not from channel 512
		SlidersScrollRect.verticalNormalizedPosition = 1.0f;
	}

    /// <summary>
    /// Fast fader value configuration.
    /// </summary>
	public void SetFastSliderValue()
	{
		// The text is a one-based channel number. int.Parse throws on empty or non-numeric text.
		int channel = int.Parse(channelInputField.text);
		channel--;

		// Zero or negative input clamps to the first channel.
		if (channel < 0)
			channel = 0;

		// A channel past the last one, or outside the visible range, has no slider and is ignored.
		if (channel < sliderItemsControllers.Length)
			SetFastSliderValue(channel, channelValueSlider.value);
	}

    /// <summary>
    /// Sets the fast slider value.
    /// </summary>
    /// <param name="channel">Channel.</param>
    /// <param name="value">Value.</param>
	public void SetFastSliderValue(int channel, float value)
	{
		// Channels outside the visible range have no slider, so writes to them are ignored.
		if (sliderItemsControllers[channel] != null)
			sliderItemsControllers[channel].SetValue(value);
	}

    /// <summary>
    /// Gets the slider value.
    /// </summary>
    /// <returns>The slider value.</returns>
    /// <param name="channel">Channel.</param>
    public float GetSliderValue(int channel)
	{
		// Channels outside the visible range read as 0.
		if (sliderItemsControllers[channel] == null)
			return 0;

		return sliderItemsControllers[channel].slider.value;
	}

    /// <summary>
    /// Gets all slider values.
    /// </summary>
    /// <returns>The all slider values.</returns>
    public float[] GetAllSliderValues()
	{
		// Indexed by zero-based channel across all channels. Channels without a slider are 0.
		float[] allValues = new float[sliderItemsControllers.Length];

		for (int i = 0; i < sliderItemsControllers.Length; i++)
		{
			if(sliderItemsControllers[i] == null)
			{
				allValues[i] = 0;
			}
			else
			{
				allValues[i] = sliderItemsControllers[i].slider.value;
			}
		}

		return allValues;
	}

    /// <summary>
    /// Triggered when a slider value is changed by human or program.
    /// </summary>
    /// <param name="sliderIndex">Slider index.</param>
    /// <param name="newValue">New value.</param>
	public void SliderValueModified(int sliderIndex, int newValue)
	{
		// Hardware channels are one-based, so index 0 is sent as channel 1.
		if (sendDataToHWIsEnabled) {
			if (typeCommunication == Type_Communication.bluetooth) {
				sock.instance.enviarwifiDMX (sliderIndex + 1, newValue);
			} else {
				Debug.LogError ("ENVIO POR WIFI");
				sock.instance.enviarwifiDMX (sliderIndex + 1, newValue);

			}
		}
	}

    /// <summary>
    /// Sends all off order.
    /// </summary>
    /// <param name="secondsToAceptNewIndividualOrders">Seconds to acept new individual orders.</param>
	public void SendAllOffOrder(float secondsToAceptNewIndividualOrders)
	{
		// Must be cleared before the faders move. Setting Slider.value raises onValueChanged,
		// which would otherwise send one message per channel.
		sendDataToHWIsEnabled = false;

		if (typeCommunication == Type_Communication.bluetooth) {
			sock.instance.Wifipanico();
		} else {
			sock.instance.Wifipanico();
		}


		// Drops a re-enable left pending by an earlier press so it cannot reopen sending during
		// this update.
		CancelInvoke ("AllowNewHWIndividualOrders");

		for (int i = DataSavedManager.instance.GetViewMaxChannelsBottomValueStartingAtZero (); i < DataSavedManager.instance.GetViewMaxChannelsTopValue(); i++)
		{
			sliderItemsControllers[i].SetValue (0);
		}
		// Per-channel sending resumes only after the given delay.
		Invoke ("AllowNewHWIndividualOrders", secondsToAceptNewIndividualOrders);
	}

    /// <summary>
    /// Sends all on order.
    /// </summary>
    /// <param name="secondsToAceptNewIndividualOrders">Seconds to acept new individual orders.</param>
    public void SendAllOnOrder(float secondsToAceptNewIndividualOrders)
	{
		// Same sequence as SendAllOffOrder, but drives every visible fader to 255.
		sendDataToHWIsEnabled = false;

		if (typeCommunication == Type_Communication.bluetooth) {
			sock.instance.Wififull ();
		} else {
			sock.instance.Wififull ();
		}


		CancelInvoke ("AllowNewHWIndividualOrders");

		for (int i = DataSavedManager.instance.GetViewMaxChannelsBottomValueStartingAtZero (); i < DataSavedManager.instance.GetViewMaxChannelsTopValue(); i++)
		{
			sliderItemsControllers[i].SetValue (255);
		}
		Invoke ("AllowNewHWIndividualOrders", secondsToAceptNewIndividualOrders);
	}

    /// <summary>
    /// Allows the new HW individual orders.
    /// </summary>
	void AllowNewHWIndividualOrders()
	{
		sendDataToHWIsEnabled = true;
	}

    /// <summary>
    /// Button panico.
    /// </summary>
	public void panico()
	{
		// Blackout. Per-channel sending resumes after 0.1 s.
		SendAllOffOrder (0.1f);
	}

    /// <summary>
    /// Load full button.
    /// </summary>
    public void LoadFull()
	{
		SendAllOnOrder (0.1f);
	}

    /// <summary>
    /// Saves the data.
    /// </summary>
    /// <param name="num">Number.</param>
	public void SaveData(int num)
	{
        //Load group
        int[] groups = DataSavedManager.instance.LoadSlidersConfiguration(num);

		int[] values = new int[DataSavedManager.instance.GetMaxChannels ()];

        //save the previous channels.
        for (int i= 0; i < DataSavedManager.instance.GetViewMaxChannelsBottomValue (); i++) {
			values [i] = groups [i];
		}

		//save the visible channels
		for (int i = DataSavedManager.instance.GetViewMaxChannelsBottomValueStartingAtZero (); i < DataSavedManager.instance.GetViewMaxChannelsTopValue(); i++) {
			values[i] = sliderItemsControllers[i].GetValue ();
		}

        //save the croos channels
        for (int i = DataSavedManager.instance.GetViewMaxChannelsTopValue (); i < DataSavedManager.instance.GetMaxChannels (); i++) {
			values [i] = groups [i];
		}

		//save the complete configuration
		DataSavedManager.instance.SaveSlidersConfigurationInConfigurationSlot (num, ref values);
	}

    /// <summary>
    /// Saves the CUE data.
    /// </summary>
    /// <param name="num">Number.</param>
	public void SaveCUEData(int num)
	{
		// num must be an existing cue index. LoadSlidersCUE does no range check.
		int[] groups = DataSavedManager.instance.LoadSlidersCUE (num);

		int[] values = new int[DataSavedManager.instance.GetMaxChannels ()];

		for (int i= 0; i < DataSavedManager.instance.GetViewMaxChannelsBottomValue (); i++) {
			values [i] = groups [i];
		}
		for (int i = DataSavedManager.instance.GetViewMaxChannelsBottomValueStartingAtZero (); i < DataSavedManager.instance.GetViewMaxChannelsTopValue(); i++) {
			values[i] = sliderItemsControllers[i].GetValue ();
		}
		for (int i = DataSavedManager.instance.GetViewMaxChannelsTopValue (); i < DataSavedManager.instance.GetMaxChannels (); i++) {
			values [i] = groups [i];
		}

		//save the complete configuration
		DataSavedManager.instance.SaveSlidersConfigurationInCUESlot (num, ref values);
	}

    /// <summary>
    /// Saves the data in new slot.
    /// </summary>
    public void SaveDataInNewSlot()
	{
		Debug.LogError ("salvando grupo!!!!");
		int[] values = new int[DataSavedManager.instance.GetMaxChannels ()];

		for (int i = DataSavedManager.instance.GetViewMaxChannelsBottomValueStartingAtZero (); i < DataSavedManager.instance.GetViewMaxChannelsTopValue(); i++) {
			values[i] = sliderItemsControllers[i].GetValue ();
		}

		// If no group has been loaded since start, channels outside the view are saved as 0.
		if (lastGroupLoaded != -1) {
			//save the rest of the channels to avoid desapear them
			int[] groups = DataSavedManager.instance.LoadSlidersConfiguration (lastGroupLoaded);
			for (int i = 0; i < DataSavedManager.instance.GetViewMaxChannelsBottomValueStartingAtZero (); i++) {
				values [i] = groups [i];
			}
            for (int i = DataSavedManager.instance.GetViewMaxChannelsTopValue(); i < DataSavedManager.instance.GetMaxChannels(); i++)
            {
                values[i] = groups [i];
			}
		}

		//save the complete configuration
		DataSavedManager.instance.SaveSlidersConfigurationInNewConfigurationSlot (ref values);

	}

    /// <summary>
    /// Saves the data in new CUE slot.
    /// </summary>
    public void SaveDataInNewCUESlot()
	{
		Debug.LogError ("salvando cue!!!!");

		int[] values = new int[DataSavedManager.instance.GetMaxChannels ()];

		for (int i = DataSavedManager.instance.GetViewMaxChannelsBottomValueStartingAtZero (); i < DataSavedManager.instance.GetViewMaxChannelsTopValue(); i++) {
			values[i] = sliderItemsControllers[i].GetValue ();
		}


		// If no cue has been loaded since start, channels outside the view are saved as 0.
		if (lastCUELoaded != -1) {
			int[] groups = DataSavedManager.instance.LoadSlidersCUE (lastCUELoaded);
			for (int i = 0; i < DataSavedManager.instance.GetViewMaxChannelsBottomValueStartingAtZero (); i++) {
				values [i] = groups [i];
			}
            for (int i = DataSavedManager.instance.GetViewMaxChannelsTopValue(); i < DataSavedManager.instance.GetMaxChannels(); i++)
            {
                values[i] = groups [i];
			}
		}

		//save the complete configuration
		DataSavedManager.instance.SaveSlidersConfigurationInNewCUESlot (ref values);

	}


    /// <summary>
    /// Loads the data.
    /// </summary>
    /// <param name="num">Number.</param>
    public void LoadData(int num)
	{
		// Remembered so SaveDataInNewSlot can keep this group's hidden channels.
		lastGroupLoaded = num;
		int[] values = DataSavedManager.instance.LoadSlidersConfiguration (num);

		for (int i = DataSavedManager.instance.GetViewMaxChannelsBottomValueStartingAtZero (); i < DataSavedManager.instance.GetViewMaxChannelsTopValue(); i++) {
			// SetValue raises the change event, so loading also sends each channel while sending
			// is enabled.
			sliderItemsControllers[i].SetValue (values[i]);
		}
	}

    /// <summary>
    /// Loads the CUE data.
    /// </summary>
    /// <param name="num">Number.</param>
    public void LoadCUEData(int num)
	{
		// Remembered so SaveDataInNewCUESlot can keep this cue's hidden channels.
		lastCUELoaded = num;
		int[] values = DataSavedManager.instance.LoadSlidersCUE (num);

		for (int i = DataSavedManager.instance.GetViewMaxChannelsBottomValueStartingAtZero (); i < DataSavedManager.instance.GetViewMaxChannelsTopValue(); i++) {
			sliderItemsControllers[i].SetValue (values[i]);
		}
	}
}
