/*
 * Edits a UI Text with the on-screen keyboard: ReadKeyboard opens it and enables the component,
 * and Update mirrors the typed text each frame until the user finishes or cancels, then disables
 * itself. Only finishing calls the change callback; cancelling restores the earlier text.
 */
using UnityEngine;
using UnityEngine.UI;

public class KeyboardController : MonoBehaviour {

	TouchScreenKeyboard keyboard;
	public static KeyboardController instance;

	Text txtToHandle;
	string initialText;
	System.Action notifyOnNameChanged;

	/// <summary>
	/// Stays disabled until ReadKeyboard supplies a keyboard, because Update reads it with no null
	/// check.
	/// </summary>
	void Start () {
		instance = this;
		enabled = false;
	}

	public void ReadKeyboard(Text txtToHandle, System.Action notifyOnNameChanged){
		this.notifyOnNameChanged = notifyOnNameChanged;
		initialText = txtToHandle.text;
		this.txtToHandle = txtToHandle;
		keyboard = TouchScreenKeyboard.Open (txtToHandle.text, TouchScreenKeyboardType.ASCIICapable);
		enabled = true;
	}

	void Update () {

		if (keyboard.done) {
			txtToHandle.text = keyboard.text;
			notifyOnNameChanged ();
			enabled = false;
		} else {
			if (keyboard.wasCanceled) {
				txtToHandle.text = initialText;
				enabled = false;
			} else {
				txtToHandle.text = keyboard.text;
			}
		}
	}
}
