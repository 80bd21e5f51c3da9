/*
 * Copies its object's press state into a static flag while held.
 */
using UnityEngine;

public class UpgradeBtnClick : MonoBehaviour {
	public static bool bUpgradeBtnPressed;

	void OnPress(bool isPressed) {
		bUpgradeBtnPressed = isPressed;
	}
}
