/*
 * Drives a DMX crossfade program from a slider. The saved programs are listed as buttons, and the
 * loaded program is held in two lists kept in step: one of cue buttons and one of channel value
 * arrays. Loading a program or appending stored cues fills both lists, and saving writes them back
 * as a new program slot. StartProgram sends every channel of the chosen cue. After that, each
 * slider change blends channel values toward the next cue, and the slider bounces between its two
 * ends, so each full sweep moves on by one cue. A three-item view shows the previous, current and
 * next cue.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class CrossfadeEventsController : MonoBehaviour {

	public ScrollRect CrossfadeScrollRect;
	public ScrollRect CrossfadeProgramScrollRect;
	
	public Slider sliderCrossfadeProgram;
	/// <summary>
	/// Both color arrays are indexed by the view position 0, 1 or 2 in
	/// UpdateCurrentCuesInPlayProgram, so each needs at least three entries.
	/// </summary>
	public Color[] previousCurrentNextBGColors;
	public Color[] previousCurrentNextTxtColors;
	public Text currentCue;
	public Text nextCue;
	public Button back;
	/// <summary>
	/// NextArrowIcons shows entry 0 while the fade heads for slider value 1, and entry 1 while it
	/// heads for 0.
	/// </summary>
	public GameObject[] crossfadeDirectionIcons;
	
	public GameObject pfConfigs;
	public GameObject pfCues;
	public GameObject pfCuesEmpty;
	
	public Transform tfContainer;           // container for program listing
	public Transform tfContainerCues;       // container for all the cues in the program
	public Transform tfContainer3Cues;      // 3 cues to show in detail with info
	
	public SlidersController slidersController;

	// list to the Controllers for each button
	private List< ConfigurationIndexController > configurationIndexController = new List< ConfigurationIndexController >();
	/// <summary>
	/// Entry i here and entry i of listOfCuesInCurrentCrossfade describe the same cue. Loading,
	/// appending and removing change both lists at the same place.
	/// </summary>
	private List< ConfigurationIndexController > configurationIndexControllerCUE = new List< ConfigurationIndexController >();
	
	// the program logic:
	private bool performingTween = false;
	/// <summary>
	/// While false, slider changes send nothing.
	/// </summary>
	private bool executingCrossfadeProgram = false;

	/// <summary>
	/// This is the slider end (0 or 1) that the running fade is heading for. It flips each time the
	/// slider reaches it.
	/// </summary>
	private int nextJumperValue;
	private int currentProgramIndex;
	/// <summary>
	/// This is set to currentProgramIndex + 1 and advanced together with it.
	/// </summary>
	private int nextProgramIndex;

	private List< int[] > listOfCuesInCurrentCrossfade = new List< int[] >();
	private int numChannelsToLerp;

	/// <summary>
	/// cachedi, A and B are only used as scratch values inside the loop in
	/// AnalyzeCrossfadeSliderValue.
	/// </summary>
	private int cachedi;
	/// <summary>
	/// This is the last cue that still has a following cue. With 5 cues it is 3, so the fade can go
	/// no further than 3 to 4.
	/// </summary>
	private int lastAllowedCFCueIndex;
	private int A;
	private int B;
	
	void CleanAll () {
	
		configurationIndexController.Clear();
		
		// Destroy only takes effect at the end of the frame, so childCount and GetChild(i) stay
		// valid during the loop.
		for ( int i = 0; i < tfContainer.childCount; i++ ) {
			
			Destroy( tfContainer.GetChild(i).gameObject );
		}
	}
	
	public void LoadData () {

		CleanAll();
		
		// Every program is listed without pages, so a button's place in the list equals its stored
		// slot. DeleteCrossfadeProgram relies on this.
		for ( int i = 0; i < DataSavedManager.instance.GetCrossfadesAvailable(); i++ ) {
			
			// instantiate
			GameObject go = Instantiate<GameObject>( pfConfigs );
			go.transform.parent = tfContainer;
			go.transform.localScale = Vector3.one;			
			
			// get the index controller
			configurationIndexController.Add( go.GetComponent< ConfigurationIndexController >() );
			
			string configurationName = DataSavedManager.instance.GetCrossfadeName( i );
			configurationIndexController[i].SetConfig( i, configurationName, LoadCrossfadeProgram, null, DeleteCrossfadeProgram, DataSavedManager.instance.SaveCrossfadeName );
		}
		
		CrossfadeScrollRect.verticalNormalizedPosition = 0f;
	}

	// Save new Crossfade PROGRAM slot with the current CUES IN CURRENT PROGRAM loaded
	public void SaveConfiguration () {
        
        AudioSystem.instance.PlaySound(2);

		GameObject go = Instantiate<GameObject>( pfConfigs );
		go.transform.parent = tfContainer;
		go.transform.localScale = Vector3.one;
		
		// get the index controller
		ConfigurationIndexController cIndexController = go.GetComponent< ConfigurationIndexController >();
		configurationIndexController.Add( cIndexController );
		
		// call the saving
		Struct_CrossfadeData cfData = new Struct_CrossfadeData();
		cfData.cuesData = new List< Struct_PersistentData >();
		Struct_PersistentData pData;
		// The name comes from cue button i and the values from data entry i, which relies on the
		// two lists being aligned.
		for ( int i = 0; i < listOfCuesInCurrentCrossfade.Count; i++ ) {
			
			pData = new Struct_PersistentData();
			pData.configurationName = configurationIndexControllerCUE[i].GetName();
			pData.dataArrayValue = listOfCuesInCurrentCrossfade[i];
			cfData.cuesData.Add( pData );
		}

		DataSavedManager.instance.SaveCrossfadeConfigurationInNewCrossfadeSlot( ref cfData );
		
		// After the save, the new program is the last slot, so its index is the new count minus
		// one. Its name is read from cfData after the save call, which takes it by ref.
		int cfAmount = DataSavedManager.instance.GetCrossfadesAvailable();
		cIndexController.SetConfig( cfAmount - 1, cfData.crossfadeDataName, LoadCrossfadeProgram, null, DeleteCrossfadeProgram, DataSavedManager.instance.SaveCrossfadeName );

		go.transform.localScale = Vector3.one;
		CrossfadeScrollRect.verticalNormalizedPosition = 0f;
	}

	// loading channel values in its current state
	public void LoadCrossfadeProgram ( int index ) {
        
        AudioSystem.instance.PlaySound(0);
        
		// Clearing first restarts both lists at zero, so i matches each cue's place.
		ClearCurrentDataCUESInProgram();		// clear the old one
		Struct_CrossfadeData cfData = DataSavedManager.instance.GetAllSlidersCrossfadeData( index ); // get data
		
		Debug.LogError( "LOADING CROSSFADER PROGRAM" + index );
		Debug.LogError( cfData.crossfadeDataName );
		Debug.LogError( cfData.cuesData.Count );
		
		// For each, instantiate a new cue in the program list
		for ( int i = 0; i < cfData.cuesData.Count; i++ ) {

			GameObject go = Instantiate<GameObject>( pfCues );
			go.transform.parent = tfContainerCues;
			go.transform.localScale = Vector3.one;
			
			// get the index controller
			ConfigurationIndexController cIndexController = go.GetComponent< ConfigurationIndexController >();
			configurationIndexControllerCUE.Add( cIndexController );
			
			// The button's index is its place in the program, which is also its place in both
			// lists.
			cIndexController.SetConfig( i, cfData.cuesData[i].configurationName, CrossfadeCUELoadButtonClicked, null, CrossfadeCUERemoveButtonClicked, null );
			cIndexController.CueInCrossfadeList();
			
			listOfCuesInCurrentCrossfade.Add( cfData.cuesData[i].dataArrayValue );
		}

		CrossfadeProgramScrollRect.verticalNormalizedPosition = 0f;
	}

	public void DeleteCrossfadeProgram ( int index ) {
		
        AudioSystem.instance.PlaySound(1);
        
		if ( DataSavedManager.instance.GetCrossfadesAvailable() > 0 ) {
			
			DataSavedManager.instance.DeleteCrossfadeByIndex( index );
			
			// The index is used directly as the list place, which holds because the list is
			// unpaged.
			Destroy( configurationIndexController[index].gameObject );
			
			configurationIndexController.RemoveAt( index );
			
			// The buttons after the removed one take their new place as their index. Deleting slot
			// 1 of 0 to 3 turns 2 and 3 into 1 and 2. The bound is the stored count after the
			// delete.
			for ( int i = DataSavedManager.instance.GetCrossfadesAvailable(), j = index; j < i; j++ ) {
				
				configurationIndexController[j].SetNewIndex( j );
			}
		}
    }

	private void ClearCurrentDataCUESInProgram () {

		ClearCrossfade3ItemsDetails();		// the 3 items
		
		// clear out the crossfader channel list
		for ( int i = tfContainerCues.childCount, j = 0; j < i; j++ ) {
			
			Destroy( tfContainerCues.GetChild(j).gameObject );
		}
		
		configurationIndexControllerCUE.Clear();
		
		listOfCuesInCurrentCrossfade.Clear();
	}

	public void ClearCrossfade3ItemsDetails () {

		for ( int i = tfContainer3Cues.childCount, j = 0; j < i; j++ ) {
			
			Destroy( tfContainer3Cues.GetChild(j).gameObject );
		}	
	}

	// Insert info in the next position
	public void ConfigLoadInCrosfaderButtonClicked ( int cueIndex ) {
        
        AudioSystem.instance.PlaySound(0);
        
		GameObject go = Instantiate<GameObject>( pfCues );
		go.transform.parent = tfContainerCues;
		go.transform.localScale = Vector3.one;
		
		// get the index controller
		ConfigurationIndexController cIndexController = go.GetComponent< ConfigurationIndexController >();
		cIndexController.CueInCrossfadeList();
		configurationIndexControllerCUE.Add( cIndexController );
		
		// populate..
		string configurationName = DataSavedManager.instance.GetCUEName( cueIndex );
		// cueIndex is a stored cue slot. The new button instead gets its place at the end of the
		// program.
		configurationIndexControllerCUE[ configurationIndexControllerCUE.Count - 1 ].SetConfig( configurationIndexControllerCUE.Count - 1, configurationName, CrossfadeCUELoadButtonClicked, null, CrossfadeCUERemoveButtonClicked, null );

		// data add
		listOfCuesInCurrentCrossfade.Add( DataSavedManager.instance.LoadSlidersCUE( cueIndex ) );
	}
    
    void CrossfadeCUERemoveButtonClicked ( int cueIndex ) {
        
        AudioSystem.instance.PlaySound(1);
        
        ConfigurationIndexController cic = configurationIndexControllerCUE[cueIndex];
        configurationIndexControllerCUE.RemoveAt( cueIndex );
        Destroy( cic.gameObject );

        // Later cues shift down one place, so their indexes are renumbered to match the list.
        for ( int i = configurationIndexControllerCUE.Count, j = cueIndex; j < i; j++ ) {

            configurationIndexControllerCUE[j].SetNewIndex( j );
        }

        // data remove from sequence
        listOfCuesInCurrentCrossfade.RemoveAt( cueIndex );
    }

	// from the crossfade program list
	void CrossfadeCUELoadButtonClicked ( int cueIndex ) {
        
        AudioSystem.instance.PlaySound(0);
		StartProgram( cueIndex );
	}
	
	public void ShowCUESAddToCrossfadeIcon () {
		
		// for each controller of configurationIndexController
		foreach ( ConfigurationIndexController cic in configurationIndexController ) {
			
			cic.ShowAddToCrossfaderIcon();
		}
	}
	
	public void ShowCUESDeleteIcon () {
		
		// for each controller of configurationIndexController
		foreach ( ConfigurationIndexController cic in configurationIndexController ) {
			
			cic.DirectChannelMode();
		}
	}
	
	public void StartProgram ( int cueIndex ) {
		
        AudioSystem.instance.PlaySound(0);
        
		// With fewer than three cues, nothing is set and the slider stays inactive.
		if ( listOfCuesInCurrentCrossfade.Count >= 3 ) {

			currentProgramIndex = cueIndex;
			lastAllowedCFCueIndex = listOfCuesInCurrentCrossfade.Count - 2;	// we don't want to go over this or we exceed the program num of cues
			nextProgramIndex = cueIndex + 1;
			numChannelsToLerp = DataSavedManager.instance.GetMaxChannels();
			
			executingCrossfadeProgram = true;
			
			// directions
			nextJumperValue = 1;
			NextArrowIcons( nextJumperValue );
			
			// The fade restarts from the 0 end, with the next cue at 1. The next cue is set first,
			// so the change this fires does not count as reaching it.
			sliderCrossfadeProgram.value = 0f;
			
			
			// Program Cues
			UpdateCurrentCuesInPlayProgram( cueIndex );
			
			// starting...
			int[] currentCue = listOfCuesInCurrentCrossfade[currentProgramIndex];
			for ( int i = 0; i < currentCue.Length; i++ ) {
				
				// DMX channels are 1-based, so array entry i goes to channel i+1.
				sock.instance.enviarwifiDMX( i+1, currentCue[i] );
			}
		}
	}
	
	public void StopProgram () {
		
		AudioSystem.instance.PlaySound(1);
        
        // Nothing is sent here, so the channels keep the last values they were given.
        if ( executingCrossfadeProgram ) {
            
            executingCrossfadeProgram = false;
            
            ClearCrossfade3ItemsDetails();
            
            currentCue.text = string.Empty;
            nextCue.text = string.Empty;
        }
	}
	
	public void CrossfadeSliderValueChanged () {
		
		if ( executingCrossfadeProgram ) {
		
			AnalyzeCrossfadeSliderValue();
		}
	}
	
	private void AnalyzeCrossfadeSliderValue () {
		
		// Lerp
		if ( currentProgramIndex <= lastAllowedCFCueIndex ) {
			
			// This gives the blend progress in both directions. Heading for 1 with the slider at
			// 0.25 gives 0.25. Heading back to 0 with the slider at 0.75 also gives 0.25.
			float lerpValue = 1 - Mathf.Abs( nextJumperValue - sliderCrossfadeProgram.value );

			// cache
			cachedi = 0;
			while ( cachedi < numChannelsToLerp ) {
				
				A = listOfCuesInCurrentCrossfade[currentProgramIndex][cachedi];
				B = listOfCuesInCurrentCrossfade[nextProgramIndex][cachedi];

				// Only channels whose values differ between the two cues are sent. The blended
				// value is rounded down.
				if ( A != B ) {
					
					sock.instance.enviarwifiDMX( cachedi + 1, Mathf.FloorToInt( Mathf.Lerp( A, B, lerpValue ) ) );   // 1 base
				}
				
				cachedi++;
			}
			
			// Reaching the target end exactly completes this step. The target flips and both
			// indexes advance, so the next sweep runs the other way.
			if ( sliderCrossfadeProgram.value == nextJumperValue ) {

				nextJumperValue = 1 - nextJumperValue;
				NextArrowIcons( nextJumperValue );

				// update the program data on display
				// first clear
				ClearCrossfade3ItemsDetails();

				currentProgramIndex++;
				nextProgramIndex++;
				UpdateCurrentCuesInPlayProgram( currentProgramIndex );
			}
		}
	}

	public void TweenToNextCue () {

		// performingTween blocks a second tween while one is running.
		if ( executingCrossfadeProgram & !performingTween ) {
			
			back.interactable = false;
			performingTween = true;
			// The added component animates the slider toward the target end. Each change it makes
			// runs the blend through the slider callback, and TweenCompleted clears the flag at
			// the end.
			this.gameObject.AddComponent< TweenerSlider >().SetTweenerSlider( sliderCrossfadeProgram, sliderCrossfadeProgram.value, nextJumperValue, 1f, TweenCompleted );
		}
	}
	
	public void TweenToPreviousCue () {
		
		if ( executingCrossfadeProgram & !performingTween ) {
			
			if ( currentProgramIndex > 0 ) {
				
				// StartProgram resets the slider to 0, the target to 1, and sends every channel of
				// the earlier cue.
				StartProgram( currentProgramIndex - 1 );
			}
		}
	}
	
	private void TweenCompleted () {
		
		back.interactable = true;
		performingTween = false;
	}
	
	private void UpdateCurrentCuesInPlayProgram ( int cueIndex ) {
	
		ClearCrossfade3ItemsDetails();
		GameObject go;
		int j = 0;
		// This visits cueIndex - 1, cueIndex and cueIndex + 1, while j gives the view position 0,
		// 1 or 2.
		for ( int i = cueIndex - 1; i <= cueIndex  + 1; i++ ) {
			
			// check if this item exist
			if ( i < 0 ) {
			
				// Before the first cue there is no previous cue, so an empty item is shown.
				go = Instantiate<GameObject>( pfCuesEmpty );
				go.transform.parent = tfContainer3Cues;
				go.transform.localScale = Vector3.one;			
			}
			else {

				if ( i >= listOfCuesInCurrentCrossfade.Count ) {
					
					// Past the last cue an empty item is shown, and the label that position 2
					// would have filled is cleared.
					go = Instantiate<GameObject>( pfCuesEmpty );
					go.transform.parent = tfContainer3Cues;
					go.transform.localScale = Vector3.one;

					// Last cue is empty?:
					//	program will cross fade to nextempty
					if ( nextJumperValue == 0 ) {
						
						currentCue.text = string.Empty;
					}
					else {
						
						nextCue.text = string.Empty;
					}
				}
				else {

					go = Instantiate<GameObject>( pfCues );
					go.transform.parent = tfContainer3Cues;
					go.transform.localScale = Vector3.one;
					ConfigurationIndexController cIndexController = go.GetComponent< ConfigurationIndexController >();				

					string configurationName = configurationIndexControllerCUE[i].GetName();
					
					// Position 1 is the current cue. Which label shows it depends on the sweep
					// direction: heading for 1 it goes to currentCue, heading for 0 it goes to
					// nextCue.
					if ( j == 1 ) {

						if ( nextJumperValue == 1 ) {

							currentCue.text = configurationName;
						}
						else {

							nextCue.text = configurationName;
						}
					}
					
					// Position 2 takes the opposite label from position 1, so the two labels swap
					// on every sweep.
					if ( j == 2 ) {

						if ( nextJumperValue == 0 ) {

							currentCue.text = configurationName;
						}	
						else {

							nextCue.text = configurationName;
						}
					}
					
					cIndexController.SetConfig( i, configurationName, CrossfadeCUELoadButtonClicked, null, CrossfadeCUERemoveButtonClicked, null );
					// The colors follow the view position, so the previous, current and next cues
					// each keep their own fixed colors.
					cIndexController.SetColor( previousCurrentNextBGColors[j], previousCurrentNextTxtColors[j] );
					cIndexController.HideAllButLoad();
				}
			}
			
			j++;
		}
	}
	
	private void NextArrowIcons ( int nextJumperValue ) {
		
		if ( nextJumperValue == 1 ) {
			
			crossfadeDirectionIcons[0].SetActive( true );
			crossfadeDirectionIcons[1].SetActive( false );
		}
		else {
			
			crossfadeDirectionIcons[0].SetActive( false );
			crossfadeDirectionIcons[1].SetActive( true );
		}
	}
}
