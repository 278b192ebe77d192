/*
 * Records the two channel-limit field texts, then on close saves the new view range and rebuilds
 * the sliders only when either text changed. SnapValues must run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class BackButtonChannelLimitsCheckAndSave : MonoBehaviour {

	public InputField bottomChannel;
	public InputField topChannel;

	string bottomInitialText;
	string topInitialText;

    /// <summary>
    /// Gets the initial confic.
    /// </summary>
	public void SnapValues()
	{
		bottomInitialText = bottomChannel.text;
		topInitialText = topChannel.text;
	}

    /// <summary>
    /// Checks the need of save new data.
    /// </summary>
    public void CheckNeedsSave()
	{
		if (bottomInitialText != bottomChannel.text || topInitialText != topChannel.text) {
			// int.Parse throws on non-numeric text, so the panel is not hidden then.
			DataSavedManager.instance.SetViewMaxChannelsBottomAndTopAndSave (int.Parse (bottomChannel.text), int.Parse (topChannel.text));
			SlidersController.instance.ReStart ();
		}

		this.gameObject.SetActive (false);
	}

				
	
	}
