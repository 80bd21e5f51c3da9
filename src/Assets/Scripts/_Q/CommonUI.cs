/*
 * Publishes itself in Awake; UpdateCommon copies the player's coin count into the coins label.
 */
using UnityEngine;

public class CommonUI : MonoBehaviour {
	public static CommonUI commonUIScript;

	public UILabel coins;

	void Awake() {
		commonUIScript = this;
	}

	public void UpdateCommon() {
		coins.text = "" + PlayerRManager.player.coins;
	}
}
