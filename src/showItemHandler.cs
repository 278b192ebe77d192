/*
 * Holds one listed item's label, path and callbacks. Click and delete pass the displayed label
 * text, not the stored path, which only GetPathToLoad returns.
 */
using UnityEngine;
using UnityEngine.UI;

public class showItemHandler : MonoBehaviour
{
	public Text name;
	string fullPathToLoad;

	System.Action<string> notifyOnClick;
	System.Action<string> notifyOnDelete;

	public void SetData(string name, string fullPathToLoad, System.Action<string> notifyOnClick, System.Action<string> notifyOnDelete)
	{
		this.notifyOnDelete = notifyOnDelete;
		this.notifyOnClick = notifyOnClick;
		this.name.text = name;
		this.fullPathToLoad = fullPathToLoad;
	}

	public string GetPathToLoad()
	{
		return fullPathToLoad;
	}

	public void OnClick()
	{
		// SetData must run first, as the callback is called without a null check.
		notifyOnClick(name.text);
	}

	public void OnDelete()
	{
		notifyOnDelete(name.text);
	}
}
