/*
 * Shows text on a label and hides it three seconds after the latest call; msg holds the last
 * instance that ran Awake.
 */
using UnityEngine;

public class ShowMessage : MonoBehaviour {
	public static ShowMessage msg;

	public UILabel label;

	void Awake() {
		msg = this;
	}

	public void showMsg(string str) {
		label.text = str;
		label.gameObject.SetActive(true);
		CancelInvoke("HideMsg");
		Invoke("HideMsg", 3f);
	}

	void HideMsg() {
		label.gameObject.SetActive(false);
	}
}
