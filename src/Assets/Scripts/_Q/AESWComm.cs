/*
 * Publishes itself in Awake; ShowCommBtn activates the direct child with the given name.
 */
using UnityEngine;

public class AESWComm : MonoBehaviour {
	public static AESWComm aeswComm;

	void Awake() {
		aeswComm = this;
	}

	public void ShowCommBtn(string name) {
		transform.FindChild(name).gameObject.SetActive(true);
	}
}
