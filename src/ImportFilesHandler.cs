/*
 * Lets the user pick a console file with an open-file browser in the persistent data folder and
 * imports it into DataSavedManager. On success the configuration, cue and crossfade controllers
 * reload their data; either way a modal reports the result, the data is saved, the sliders restart
 * and the main screen replaces the show-loading screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class ImportFilesHandler : MonoBehaviour {

	public GameObject pfImports;
	public FileBrowserMELROVO fileBrowser;
	public Transform tfContainer;
	public GameObject mainScreenToShowOnLoad;
	public GameObject loadShowsScreenToHide;
	public ModalWindow modalWindow;
	public ConfigurationsController configurationsController;
	public CuesController cuesController;
	public CrossfadeEventsController crossfadeEventsController;

	string fileToImport;

	List<showItemHandler> listConsoleFiles = new List<showItemHandler>();

	void Start () {
	}

	public void LoadFileBrowser(){
		fileBrowser.OpenFile ("Import from console file", Application.persistentDataPath, null, GetBrowserResult);
	}

	public void GetBrowserResult(string filepath){
		if (filepath != string.Empty) {
			OkButton (filepath);
		}
	}

	/// <summary>
	/// The parameter holds the path returned by the browser. Controllers reload only on success,
	/// but saving and the screen switch below happen after a failed import too.
	/// </summary>
	public void OkButton(string showName){
		Debug.LogError ("IMPORTANDO DATOS");
		Debug.LogError (showName);
		bool result = DataSavedManager.instance.Import(showName);

		if(result){
			configurationsController.LoadData ();
			cuesController.LoadData ();
			crossfadeEventsController.LoadData ();
			modalWindow.ShowModal ("Importacion de datos finalizada", Type_Modal.modalOk, null, null);
		}else{
			modalWindow.ShowModal ("Error importando datos", Type_Modal.modalOk, null, null);
		}

		// Saves whatever state DataSavedManager holds after the import attempt.
		DataSavedManager.instance.SavePersistentData ();
		SlidersController.instance.ReStart ();
		mainScreenToShowOnLoad.SetActive (true);
		loadShowsScreenToHide.SetActive (false);
	}

	/// <summary>
	/// Destroy is deferred to the end of the frame, so the child indices stay valid during the
	/// loop.
	/// </summary>
	public void ClearList(){
		int loop = tfContainer.childCount;
		for (int i = 0; i < loop; i++){
			Destroy(tfContainer.GetChild (i).gameObject);
		}
	}
}
