using UnityEngine;
using UnityEngine.UI;

public class ModalWindow : MonoBehaviour
{
	public Text textToShow;

	public GameObject goOk;
	public GameObject goOkCancel;

	System.Action onOk;
	System.Action onCancel;

    /// <summary>
    /// Displays the modal.
    /// </summary>
    /// <param name="text">Text.</param>
    /// <param name="typeModal">Type modal.</param>
    /// <param name="onOk">On ok.</param>
    /// <param name="onCancel">On cancel.</param>
	public void ShowModal(string text, Type_Modal typeModal, System.Action onOk, System.Action onCancel)
	{
		// Each call replaces the callbacks, so only the latest modal's actions run.
		this.onOk = onOk;
		this.onCancel = onCancel;

		textToShow.text = text;

		// Any type other than Ok shows the OK/Cancel pair.
		if (typeModal == Type_Modal.modalOk) {
			goOk.SetActive (true);
			goOkCancel.SetActive (false);
		} else {
			goOk.SetActive (false);
			goOkCancel.SetActive (true);
		}
		this.gameObject.SetActive (true);
	}

    /// <summary>
    /// Button Ok is pressed.
    /// </summary>
    public void OkButtonPressed()
	{
		// A null callback is allowed. The window closes either way.
		if (onOk != null)
			onOk ();

		this.gameObject.SetActive (false);
	}

    /// <summary>
    /// Button cancel is pressed.
    /// </summary>
    public void CancelButtonPressed()
	{
		if (onCancel != null)
			onCancel ();

		this.gameObject.SetActive (false);
	}
}
