/*
 * Manages saved shows: it builds one list item per show from DataSavedManager, each wired to load
 * or delete it, and creates new named shows. Loading or creating reloads the configuration, cue
 * and crossfade controllers, restarts the sliders and swaps the show-loading screen for the main
 * screen. Deleting and the duplicate-name check look for a .foca file named after the show in the
 * persistent data folder.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.IO;

public class ShowsHandler : MonoBehaviour {

	public GameObject pfShows;
	public Transform tfContainer;
	public GameObject mainScreenToShowOnLoad;
	public GameObject loadShowsScreenToHide;
	public GameObject popupNewName;
	public KeyboardController keyboardController;
	public InputField textNewShow;
	public ConfigurationsController configurationsController;
	public CuesController cuesController;
	public CrossfadeEventsController crossfadeEventsController;

	List<showItemHandler> listShows = new List<showItemHandler>();

	void Start () {
		LoadAvailableShows ();
	}

	public void LoadAvailableShows(){

		ClearList ();
		listShows.Clear ();

		string[] shows = DataSavedManager.instance.GetAvailableShows ();

		foreach (string show in shows) {
			GameObject go = Instantiate (pfShows);
			showItemHandler sh = go.GetComponent<showItemHandler> ();
			// Path.GetFileName strips any folder part; both that form and the full entry go to the
			// item with the load and delete callbacks.
			sh.SetData (Path.GetFileName(show), show, LoadShow, DeleteShow);
			listShows.Add (sh);
			go.transform.SetParent (tfContainer);
			// Parenting can change the local scale, so it is reset to one.
			go.transform.localScale = Vector3.one;
		}
	}

	void LoadShow(string showName){
		// A show that can't be read is not opened, so the previous show's data is not saved in it.
		if (!DataSavedManager.instance.LoadPersistentData (showName))
			return;
		configurationsController.LoadData ();
		cuesController.LoadData ();
		crossfadeEventsController.LoadData ();
		SlidersController.instance.ReStart ();
		mainScreenToShowOnLoad.SetActive (true);
		loadShowsScreenToHide.SetActive (false);
	}

	void DeleteShow(string showName){
		// The file checked is the persistent data folder plus the given name plus .foca; if it is
		// missing, nothing is deleted but the list is still rebuilt.
		if (File.Exists (Application.persistentDataPath + "/" + showName + ".foca"))
		{
			File.Delete (Application.persistentDataPath + "/" + showName + ".foca");
		}

		LoadAvailableShows ();
	}

	public void NewShow(){
		popupNewName.SetActive(true);
	}

	public void OkButton(){
		// A new show needs a non-empty name with no .foca file of that name yet; otherwise nothing
		// happens and the popup stays open.
		if (textNewShow.text != string.Empty && !File.Exists (Application.persistentDataPath + "/" + textNewShow.text + ".foca")) {
			// Data is cleared before saving so the new show's file starts empty, and the
			// controllers then reload from that empty state.
			DataSavedManager.instance.ClearAllData ();
			DataSavedManager.instance.SavePersistentData (textNewShow.text);
			configurationsController.LoadData ();
			cuesController.LoadData ();
			crossfadeEventsController.LoadData ();
			SlidersController.instance.ReStart ();
			mainScreenToShowOnLoad.SetActive (true);
			textNewShow.text = string.Empty;
			// The list is rebuilt so the new show appears in it.
			LoadAvailableShows ();
			popupNewName.SetActive (false);
			loadShowsScreenToHide.SetActive (false);
		}
	}

	public void ClearList(){
		int loop = tfContainer.childCount;
		for (int i = 0; i < loop; i++){
			Destroy(tfContainer.GetChild (i).gameObject);
		}
	}
}
