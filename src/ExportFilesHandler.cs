/*
 * Opens a save-file browser in the app's persistent data folder with a default file name, exports
 * the saved data to the chosen path and confirms with a modal; an empty path exports nothing and
 * shows nothing.
 */
using UnityEngine;

public class ExportFilesHandler : MonoBehaviour {

	public ModalWindow modalWindow;
	public FileBrowserMELROVO filebrowser;

	public void ShowFileBrowser(){
		filebrowser.SaveFile ("Export to console file", Application.persistentDataPath, "consoleData.txt", null, GetBrowserResult);
	}

	public void GetBrowserResult(string filepath){
		if (filepath != string.Empty) {
			OkButtonPressed (filepath);
		}
	}

	public void OkButtonPressed(string filepath){
		if (filepath != string.Empty) {
			DataSavedManager.instance.Export (filepath);
			modalWindow.ShowModal ("Exportacion completa", Type_Modal.modalOk, null, null);
		}
	}
}
