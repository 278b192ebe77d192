using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Lists saved cues one page at a time, with one page button per page. A cue button can also add
/// its cue to the crossfade program.
/// </summary>
public class CuesController : MonoBehaviour {
	
	public ScrollRect CUESScrollRect;
	public CrossfadeEventsController crossfadeEventsController;
	public SubmasterChannelConfig submasterChannelConfig;
	public GameObject pfConfigs;
	public Transform tfContainer;           // container to be populated by buttons that loads the configurations

	// Groups logic...
	public GameObject pfConfigsGroups;          // just the button that opens indexes list
	public GameObject panelShowHideSubsets;     // container for ^ buttons
	public Transform tfContainerGroups;			// container to be populated by subsets buttons

	// list to the Controllers for each button
	private List< ConfigurationIndexController > configurationIndexController = new List< ConfigurationIndexController >();
	
	public GameObject buttonSaveCue;
	public GameObject buttonAddAllCuesToCrossfade;
	
	public SlidersController slidersController;
	
	/// <summary>
	/// Destroy only takes effect at the end of the frame, so childCount stays fixed during the loop
	/// and every child is reached.
	/// </summary>
	void CleanAll () {
	
		configurationIndexController.Clear();
		
		for ( int i = 0; i < tfContainer.childCount; i++ ) {
			
			Destroy( tfContainer.GetChild(i).gameObject );
		}
	}
	
	void CleanAllSubsetIndexes () {
	
		for ( int i = 0; i < tfContainerGroups.childCount; i++ ) {
			
			Destroy( tfContainerGroups.GetChild(i).gameObject );
		}		
	}

	public void LoadData () {

		CleanAllSubsetIndexes();

		CleanAll();
		
		// Limit showing only
		int MAX = Mathf.Min( DataSavedManager.instance.GetMaxGroupCuesListingInSheet(), DataSavedManager.instance.GetCUESAvailable() );
		for ( int i = 0; i < MAX; i++ ) {
		
			// instantiate
			GameObject go = Instantiate<GameObject>( pfConfigs );
			go.transform.SetParent( tfContainer );
			go.transform.localScale = Vector3.one;			
			
			// get the index controller
			configurationIndexController.Add( go.GetComponent< ConfigurationIndexController >() );

			// look for the config name to use
			string configurationName = DataSavedManager.instance.GetCUEName( i );
				
			configurationIndexController[i].SetConfig( i, configurationName, ConfigShowButtonClicked, ConfigLoadInCrosfaderButtonClicked, ConfigRemoveButtonClicked, DataSavedManager.instance.SaveCUEName );
		}
		
		// code to divide into sections
		int indexGroupsAmount = Mathf.CeilToInt( ( float )DataSavedManager.instance.GetCUESAvailable() / DataSavedManager.instance.GetMaxGroupCuesListingInSheet() );
		
		// The page buttons are shown only when there is more than one page.
		if ( indexGroupsAmount > 1 ) {
			
			panelShowHideSubsets.SetActive( true );
			
		} else {
			
			panelShowHideSubsets.SetActive( false );
		}
		
		for ( int group = 0; group < indexGroupsAmount; group++ ) {

			GameObject go = Instantiate<GameObject>( pfConfigsGroups );
			go.transform.parent = tfContainerGroups;
			go.transform.localScale = Vector3.one;
			
			ListRangeController lrc = go.GetComponent< ListRangeController >();
			
			lrc.SetConfig( group * DataSavedManager.instance.GetMaxGroupCuesListingInSheet(), LoadDataSubset );
		}

		CUESScrollRect.verticalNormalizedPosition = 0f;
	}
	
	public void LoadDataSubset ( int initialIndex ) {

		// The page buttons are kept, and only the entries are rebuilt.
		CleanAll();
		
		// Limit showing only
		int MAX = Mathf.Min( initialIndex + DataSavedManager.instance.GetMaxGroupCuesListingInSheet(), DataSavedManager.instance.GetCUESAvailable() );
		int cachedIndex = 0;
		for ( int i = initialIndex; i < MAX; i++ ) {
		
			// instantiate
			GameObject go = Instantiate<GameObject>( pfConfigs );
			go.transform.SetParent( tfContainer );
			go.transform.localScale = Vector3.one;			
			
			// get the index controller
			configurationIndexController.Add( go.GetComponent< ConfigurationIndexController >() );

			// look for the config name to use
			string configurationName = DataSavedManager.instance.GetCUEName( i );
				
			// A button carries its slot number, but its place in the list counts from 0. Starting
			// from 20 with 25 saved, slots 20 to 24 sit at places 0 to 4.
			configurationIndexController[cachedIndex].SetConfig( i, configurationName, ConfigShowButtonClicked, ConfigLoadInCrosfaderButtonClicked, ConfigRemoveButtonClicked, DataSavedManager.instance.SaveCUEName );

			cachedIndex++;
		}
		
		CUESScrollRect.verticalNormalizedPosition = 0f;
	}

	// Save new CUE slot with the current channels data
	public void SaveConfiguration () {
		
        AudioSystem.instance.PlaySound(2);
        
		GameObject go = Instantiate<GameObject>( pfConfigs );
		go.transform.parent = tfContainer;
		go.transform.localScale = Vector3.one;
		
		// get the index controller
		configurationIndexController.Add( go.GetComponent< ConfigurationIndexController >() );
		
		// call the saving
		slidersController.SaveDataInNewCUESlot();
		
		// The name and the slot are read after the save, from the last slot by the new count.
		string configurationName = DataSavedManager.instance.GetCUEName( DataSavedManager.instance.GetCUESAvailable() - 1 );
		configurationIndexController[ configurationIndexController.Count - 1 ].SetConfig( DataSavedManager.instance.GetCUESAvailable() - 1, configurationName, ConfigShowButtonClicked, ConfigLoadInCrosfaderButtonClicked, ConfigRemoveButtonClicked, DataSavedManager.instance.SaveCUEName );

		go.transform.localScale = Vector3.one;
		CUESScrollRect.verticalNormalizedPosition = 0f;
	}

	#region Add new buttons

	public void ConfigShowButtonClicked ( int index ) {
		
		// On the crossfade screen a tap appends the cue to the program. On the submaster screen it
		// is held for assignment. Only the first two paths play a sound, from the handlers they
		// call.
		switch ( CurrentStatusData.instance.GetCurrentScreen() ) {
			
			case Type_CurrentScreen.directChannelManipulation:
				LoadCueInChannels( index );
				break;
			
			case Type_CurrentScreen.crossfade:
				ConfigLoadInCrosfaderButtonClicked( index );
				break;
				
			case Type_CurrentScreen.submaster:
				submasterChannelConfig.SetCUEIndexPendingToAssign ( index );
				break;
		}
	}
	
	public void ConfigRemoveButtonClicked ( int index ) {
		
        AudioSystem.instance.PlaySound(1);
        
        Debug.LogError( DataSavedManager.instance.GetCUESAvailable() );
        
        if ( DataSavedManager.instance.GetCUESAvailable() > 0 ) {
            
            // The index is the stored slot. On a later page, or after a save appended to the page,
            // it differs from the button's place in the list, so the button is looked up by slot.
            DataSavedManager.instance.DeleteCUEByIndex( index );
            int place = configurationIndexController.FindIndex( cic => cic.GetIndex() == index );
            
            Destroy( configurationIndexController[place].gameObject );
            
            configurationIndexController.RemoveAt( place );
            
            // The listed slots after it move down by one. Removing slot 52 of a page listing 50 to
            // 54 turns 53 and 54 into 52 and 53.
            for ( int i = configurationIndexController.Count, j = place; j < i; j++ ) {
                
                configurationIndexController[j].SetNewIndex( configurationIndexController[j].GetIndex() - 1 );
            }
        }
    }
	
	public void LoadCueInChannels ( int index ) {
		
        AudioSystem.instance.PlaySound(0);
        
		slidersController.LoadCUEData( index );
	}
	
	public void ConfigLoadInCrosfaderButtonClicked ( int index ) {

        AudioSystem.instance.PlaySound(0);

		crossfadeEventsController.ConfigLoadInCrosfaderButtonClicked( index );
	}
	
	public void ConfigLoadAllCuesInCrosfaderButtonClicked () {
		
        AudioSystem.instance.PlaySound(0);
        
		// Appends every listed cue in list order, passing each button's slot as the cue index. On
		// the page from 50, the listed cues 50, 51 and 52 are added.
		for ( int i = 0; i < configurationIndexController.Count; i++ ) {
			
			crossfadeEventsController.ConfigLoadInCrosfaderButtonClicked( configurationIndexController[i].GetIndex() );
		}
	}

	#endregion
	

		public void ShowCUESAddToCrossfadeIcon () {
			
			// The save button is hidden while cues are being added to the crossfade.
			buttonAddAllCuesToCrossfade.SetActive( true );
			buttonSaveCue.SetActive( false );
			
			// for each controller of configurationIndexController
			foreach ( ConfigurationIndexController cic in configurationIndexController ) {
				
				cic.ShowAddToCrossfaderIcon();
			}
		}
		
		public void ShowCUESInDirectChannelMode () {
			
			buttonAddAllCuesToCrossfade.SetActive( false );
			buttonSaveCue.SetActive( true );
			
			foreach ( ConfigurationIndexController cic in configurationIndexController ) {
				
				cic.DirectChannelMode();
			}
		}

		public void ShowCUESInSubmasterMode () {
			
			buttonAddAllCuesToCrossfade.SetActive( false );
			buttonSaveCue.SetActive( false );
			
			foreach ( ConfigurationIndexController cic in configurationIndexController ) {
				
				cic.HideAllButLoad();
			}
		}
		
		public void ShowCUESDeleteIcon () {
			
			// Delete mode shows the same controls as direct channel mode.
			buttonAddAllCuesToCrossfade.SetActive( false );
			buttonSaveCue.SetActive( true );
			
			foreach ( ConfigurationIndexController cic in configurationIndexController ) {
				
				cic.DirectChannelMode();
			}
		}
}
