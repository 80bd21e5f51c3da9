/*
 * Keeps in a static the name of the object most recently pressed down.
 */
using UnityEngine;

public class BtnClick : MonoBehaviour {
	public static string btnname;

	void OnPress(bool isPressed) {
		if(isPressed) {
			btnname = gameObject.name;
		}
	}
}
