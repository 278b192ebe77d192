using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Lists saved groups as buttons, one page at a time of GetMaxGroupCuesListingInSheet entries, with
/// one page button per page. Each button holds the slot number it passes back to the show and
/// remove handlers.
/// </summary>
public class ConfigurationsController : MonoBehaviour {
	
	public ScrollRect GroupsScrollRect;
	
	public GameObject pfConfigs;
	public Transform tfContainer;           // container to be populated by buttons that loads the configurations
	
	// Groups logic...
	public GameObject pfConfigsGroups;          // just the button that opens indexes list
	public GameObject panelShowHideSubsets;     // container for ^ buttons
	public Transform tfContainerGroups;			// container to be populated by subsets buttons
	
	public SubmasterChannelConfig submasterChannelConfig;

	// list to the Controllers for each button
	private List< ConfigurationIndexController > configurationIndexController = new List< ConfigurationIndexController >();
	
	public GameObject buttonSaveGroup;
	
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
		
		// Only the first page is built. With 25 saved and a page size of 10, this builds 10
		// buttons.
		int MAX = Mathf.Min( DataSavedManager.instance.GetMaxGroupCuesListingInSheet(), DataSavedManager.instance.GetConfigurationsAvailable() );
		for ( int i = 0; i < MAX; i++ ) {
		
			// instantiate
			GameObject go = Instantiate<GameObject>( pfConfigs );
			go.transform.SetParent( tfContainer );
			go.transform.localScale = Vector3.one;			
			
			// get the index controller
			configurationIndexController.Add( go.GetComponent< ConfigurationIndexController >() );

			// look for the config name to use
			string configurationName = DataSavedManager.instance.GetConfigurationName( i );
				
			configurationIndexController[i].SetConfig( i, configurationName, ConfigShowButtonClicked, null, ConfigRemoveButtonClicked, DataSavedManager.instance.SaveConfigurationName );
		}
		
		// One page button per started page. 25 saved over pages of 10 gives 3 buttons, starting at
		// 0, 10 and 20. With nothing saved there are none.
		int indexGroupsAmount = Mathf.CeilToInt( ( float )DataSavedManager.instance.GetConfigurationsAvailable() / DataSavedManager.instance.GetMaxGroupCuesListingInSheet() );
		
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

		GroupsScrollRect.verticalNormalizedPosition = 0f;
	}
	
	public void LoadDataSubset ( int initialIndex ) {

		// The page buttons are kept, and only the entries are rebuilt.
		CleanAll();

		int MAX = Mathf.Min( initialIndex + DataSavedManager.instance.GetMaxGroupCuesListingInSheet(), DataSavedManager.instance.GetConfigurationsAvailable() );
		int cachedIndex = 0;
		for ( int i = initialIndex; i < MAX; i++ ) {
		
			// instantiate
			GameObject go = Instantiate<GameObject>( pfConfigs );
			go.transform.SetParent( tfContainer );
			go.transform.localScale = Vector3.one;			
			
			// get the index controller
			configurationIndexController.Add( go.GetComponent< ConfigurationIndexController >() );

			// look for the config name to use
			string configurationName = DataSavedManager.instance.GetConfigurationName( i );
				
			// A button carries its slot number, but its place in the list counts from 0. Starting
			// from 20 with 25 saved, slots 20 to 24 sit at places 0 to 4.
			configurationIndexController[cachedIndex].SetConfig( i, configurationName, ConfigShowButtonClicked, null, ConfigRemoveButtonClicked, DataSavedManager.instance.SaveConfigurationName );

			cachedIndex++;
		}
		
		GroupsScrollRect.verticalNormalizedPosition = 0f;
	}

	// Save new Group slot with the current channels data
	public void SaveConfiguration () {
        
        AudioSystem.instance.PlaySound(2);
        
		GameObject go = Instantiate<GameObject>( pfConfigs );
		go.transform.parent = tfContainer;
		go.transform.localScale = Vector3.one;
		
		// get the index controller
		configurationIndexController.Add( go.GetComponent< ConfigurationIndexController >() );
		
		// call the saving
		slidersController.SaveDataInNewSlot();
		
		// The name and the slot are read after the save, from the last slot by the new count.
		string configurationName = DataSavedManager.instance.GetConfigurationName( DataSavedManager.instance.GetConfigurationsAvailable() - 1 );
		configurationIndexController[ configurationIndexController.Count - 1 ].SetConfig( DataSavedManager.instance.GetConfigurationsAvailable() - 1, configurationName, ConfigShowButtonClicked, null, ConfigRemoveButtonClicked, DataSavedManager.instance.SaveConfigurationName );

		go.transform.localScale = Vector3.one;
		GroupsScrollRect.verticalNormalizedPosition = 0f;
	}

	public void ConfigShowButtonClicked ( int index ) {

        AudioSystem.instance.PlaySound(0);
		
		// On the crossfade screen a group tap does nothing. On the submaster screen the group is
		// held for assignment instead of being loaded.
		switch ( CurrentStatusData.instance.GetCurrentScreen() ) {

			case Type_CurrentScreen.directChannelManipulation:
				slidersController.LoadData( index );
				break;

			case Type_CurrentScreen.crossfade:
				break;

			case Type_CurrentScreen.submaster:
				submasterChannelConfig.SetGroupIndexPendingToAssign( index );
				break;
		}
	}

	public void ConfigRemoveButtonClicked ( int index ) {

        AudioSystem.instance.PlaySound(1);
        
        Debug.LogError( DataSavedManager.instance.GetConfigurationsAvailable() );
        
        if ( DataSavedManager.instance.GetConfigurationsAvailable() > 0 ) {
            
            // The index is the stored slot. On a later page, or after a save appended to the page,
            // it differs from the button's place in the list, so the button is looked up by slot.
            DataSavedManager.instance.DeleteConfigurationByIndex( index );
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
    
    public void ShowGroupInDirectChannelMode () {
		
		buttonSaveGroup.SetActive( true );
		
		foreach ( ConfigurationIndexController cic in configurationIndexController ) {
			
			cic.DirectChannelMode();
		}
	}

	public void ShowGroupInSubmasterMode () {
		
		buttonSaveGroup.SetActive( false );
		
		foreach ( ConfigurationIndexController cic in configurationIndexController ) {
			
			cic.HideAllButLoad();
		}
	}
}
