/*
 * Asks through an OK/Cancel modal before leaving the current screen; on OK it activates one
 * object, deactivates another and refreshes the show list if the activated object carries a
 * ShowsHandler.
 */
using UnityEngine;

public class BackButtonConfirmation : MonoBehaviour {

	public GameObject goToDisableOnSuccess;
	public GameObject goToEnableOnSuccess;
	public ModalWindow modalWindow;
	public string textoSalir = "¿Seguro que desea volver a la pantalla de carga de shows?";

	public void CheckBackAccepted(){
		modalWindow.ShowModal (textoSalir, Type_Modal.modalOkCancel, BackAccepted, BackCanceled);
	}

	void BackAccepted(){
		goToEnableOnSuccess.SetActive (true);
		goToDisableOnSuccess.SetActive (false);
		ShowsHandler sh = goToEnableOnSuccess.GetComponent<ShowsHandler> ();
		if (sh != null) {
			sh.LoadAvailableShows ();
		}
	}

	/// <summary>
	/// Cancel leaves both screens exactly as they were.
	/// </summary>
	void BackCanceled(){

	}
}
