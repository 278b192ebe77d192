using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the group, cue and crossfade program lists. Each of its buttons hands its callback the
/// row's index; a null callback leaves that button doing nothing.
/// </summary>
public class ConfigurationIndexController : MonoBehaviour {

	public Text textName;
	public Image imageBackground;

	public GameObject buttonLoad;
	public GameObject buttonAddToCrossfader;
	public GameObject buttonRemove;
	public GameObject buttonRename;

	int index;

	System.Action<int> notifyOnShow;
	System.Action<int> notifyOnAddToCrossfader;
	System.Action<int> notifyOnRemove;
	System.Action<int, string> notifyOnRename;

	public void SetConfig(int index, string name, System.Action<int> notifyOnShow, System.Action<int> notifyOnAddToCrossfader, System.Action<int> notifyOnRemove, System.Action<int, string> notifyOnRename)
	{
		this.index = index;
		this.notifyOnShow = notifyOnShow;
		this.notifyOnAddToCrossfader = notifyOnAddToCrossfader;
		this.notifyOnRemove = notifyOnRemove;
		this.notifyOnRename = notifyOnRename;
		textName.text = name;
	}

	public void SetNewIndex(int index)
	{
		this.index = index;
	}

	public int GetIndex()
	{
		return index;
	}

	public string GetName()
	{
		return textName.text;
	}

	public void SetColor(Color background, Color text)
	{
		imageBackground.color = background;
		textName.color = text;
	}

	public void DirectChannelMode()
	{
		ShowParts (true, false, true, true);
	}

	public void ShowAddToCrossfaderIcon()
	{
		ShowParts (true, true, false, false);
	}

	public void HideAllButLoad()
	{
		ShowParts (true, false, false, false);
	}

	public void CueInCrossfadeList()
	{
		ShowParts (true, false, true, false);
	}

	void ShowParts(bool load, bool addToCrossfader, bool remove, bool rename)
	{
		buttonLoad.SetActive (load);
		buttonAddToCrossfader.SetActive (addToCrossfader);
		buttonRemove.SetActive (remove);
		buttonRename.SetActive (rename);
	}

	public void ShowButtonClicked()
	{
		if (notifyOnShow != null)
			notifyOnShow (index);
	}

	public void AddToCrossfaderButtonClicked()
	{
		if (notifyOnAddToCrossfader != null)
			notifyOnAddToCrossfader (index);
	}

	public void RemoveButtonClicked()
	{
		if (notifyOnRemove != null)
			notifyOnRemove (index);
	}

	/// <summary>
	/// The name is edited on the on-screen keyboard. Done hands on the new name; cancel restores the
	/// old one and hands on nothing.
	/// </summary>
	public void RenameButtonClicked()
	{
		if (notifyOnRename != null)
			KeyboardController.instance.ReadKeyboard (textName, NameChanged);
	}

	void NameChanged()
	{
		notifyOnRename (index, textName.text);
	}
}
