using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Moves a slider from one value to another over some seconds, then calls back and removes itself.
/// </summary>
public class TweenerSlider : MonoBehaviour {

	Slider slider;
	float from;
	float to;
	float seconds;
	float accumulatedTime;
	System.Action notifyOnComplete;

	public void SetTweenerSlider (Slider slider, float from, float to, float seconds, System.Action notifyOnComplete)
	{
		this.slider = slider;
		this.from = from;
		this.to = to;
		this.seconds = seconds;
		this.notifyOnComplete = notifyOnComplete;
		accumulatedTime = 0;
	}

	void Update ()
	{
		accumulatedTime += Time.deltaTime;

		if (accumulatedTime >= seconds) {
			// The last frame sets the end value exactly, since the crossfade advances only on an
			// exact hit.
			slider.value = to;
			notifyOnComplete ();
			Destroy (this);
		} else {
			slider.value = Mathf.Lerp (from, to, accumulatedTime / seconds);
		}
	}
}
