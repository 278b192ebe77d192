using UnityEngine;

/// <summary>
/// Fades every channel from its current slider value to a target over secondsToCompleteChange. The
/// component is enabled only while a fade runs.
/// </summary>
public class AllFocusToValueAndMemory : MonoBehaviour
{
	public float secondsToCompleteChange = 1;

	float[] savedIntensity;

	float[] currentIntensities;
	float[] intensitiesToApply;

	float accumulatedTime;
	float timeMultiplier = 1;

	System.Action notifyOnFinish;

	void Awake()
	{
		// DataSavedManager.instance must already be set when this Awake runs.
		intensitiesToApply = new float[DataSavedManager.instance.GetMaxChannels ()];
		// Read once here, so later changes to secondsToCompleteChange do not apply. Zero gives
		// infinity, so a fade finishes on its first frame.
		timeMultiplier = 1f / secondsToCompleteChange ;

		this.enabled = false;
	}

    /// <summary>
    /// Guarda o momento da luz atual.
    /// </summary>
	public void SaveFocusState()
	{
		savedIntensity = SlidersController.instance.GetAllSliderValues ();
	}

    /// <summary>
    /// Set all focus to choose value.
    /// </summary>
    /// <param name="value">Value.</param>
    /// <param name="notifyOnFinish">Notify on finish.</param>
    public void SetAllFocusToValue(float value, System.Action notifyOnFinish)
	{
		this.notifyOnFinish = notifyOnFinish;
		accumulatedTime = 0;
		for (int i = 0; i < intensitiesToApply.Length; i++)
		{
			intensitiesToApply [i] = value;
		}

		currentIntensities = SlidersController.instance.GetAllSliderValues ();

		this.enabled = true;
	}

    /// <summary>
    /// Set all focus to saved value.
    /// </summary>
    /// <param name="notifyOnFinish">Notify on finish.</param>
    public void SetAllFocusToSavedValue(System.Action notifyOnFinish)
	{
		this.notifyOnFinish = notifyOnFinish;
		accumulatedTime = 0;
		// Uses a copy of the saved array, so a later fade does not write into the saved state.
		// SaveFocusState must have run first.
		intensitiesToApply = (float[])savedIntensity.Clone() ;

		currentIntensities = SlidersController.instance.GetAllSliderValues ();

		this.enabled = true;
	}

    /// <summary>
    /// Set all focus to value 1 focus to value 2 and focus to value 2.
    /// </summary>
    /// <param name="valueAll">Value all.</param>
    /// <param name="specialFocusIndex">Special focus index.</param>
    /// <param name="valueSpecialFocus">Value special focus.</param>
    /// <param name="notifyOnFinish">Notify on finish.</param>
    public void SetAllFocusToValue1AndFocusToValue2(float valueAll,int specialFocusIndex, float valueSpecialFocus, System.Action notifyOnFinish)
	{
		this.notifyOnFinish = notifyOnFinish;
		accumulatedTime = 0;
		for (int i = 0; i < intensitiesToApply.Length; i++)
		{
			intensitiesToApply [i] = valueAll;
		}

		currentIntensities = SlidersController.instance.GetAllSliderValues ();

		// specialFocusIndex is a zero-based channel. It is set after the fill so it overrides
		// valueAll.
		intensitiesToApply [specialFocusIndex] = valueSpecialFocus;

		this.enabled = true;
	}

    /// <summary>
    /// Set all focus to value 1 focus to value 2 and focus to value 2.
    /// </summary>
    /// <param name="specialFocusIndex">Special focus index.</param>
    /// <param name="notifyOnFinish">Notify on finish.</param>
    public void SetAllFocusToValue1AndFocusToValue2(int specialFocusIndex,System.Action notifyOnFinish)
	{
		this.notifyOnFinish = notifyOnFinish;
		accumulatedTime = 0;

		intensitiesToApply = (float[])savedIntensity.Clone();
		currentIntensities = SlidersController.instance.GetAllSliderValues ();
		// Writes into a copy, so the saved state keeps its own level at this index.
		intensitiesToApply [specialFocusIndex] = 255;

		this.enabled = true;
	}

    /// <summary>
    /// Moves every slider towards its target intensity.
    /// </summary>
	void Update()
	{
		// Progress runs from 0 to 1. With 2 seconds the multiplier is 0.5, so after 1 s every
		// channel is halfway.
		accumulatedTime += Time.deltaTime * timeMultiplier;

		if (accumulatedTime >= 1)
		{
			// The last frame writes the exact targets so the fade never stops short of them.
			for (int i = 0; i < intensitiesToApply.Length; i++)
			{
				SlidersController.instance.SetFastSliderValue (i, intensitiesToApply [i]);
			}

			// Disabled before the callback, so a callback that starts a new fade re-enables it and
			// stays running.
			this.enabled = false;

			if (notifyOnFinish != null)
				notifyOnFinish ();

		}
		else
		{
			for (int i = 0; i < intensitiesToApply.Length; i++)
			{
				SlidersController.instance.SetFastSliderValue (i, Mathf.Lerp(currentIntensities [i], intensitiesToApply [i], accumulatedTime));
			}
		}

	}
}
