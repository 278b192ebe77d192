/*
 * A button for a channel range start: it shows the zero-based index plus one and hands the stored
 * index back to its callback when clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class ListRangeController : MonoBehaviour {

	public Text text;
	public int initialIndex;

	System.Action<int> notifyOnClick;

	public void SetConfig(int initialIndex, System.Action<int> notifyOnClick){
		this.initialIndex = initialIndex;
		this.notifyOnClick = notifyOnClick;
		text.text = (initialIndex+1).ToString();
	}

	public void OnClick(){
		notifyOnClick (initialIndex);
	}
}
