/*
 * Publishes itself in Awake. ShowPlay(true) switches GameR to GAMEPLAY and shows the play UI;
 * false only hides it.
 */
using UnityEngine;

public class PlayUI : MonoBehaviour {
	public static PlayUI playUIScript;

	public GameObject playUI;

	public bool bHide;

	void Awake() {
		playUIScript = this;
	}

	public void ShowPlay(bool bShow) {
		if(bShow) {
			GameR.SetGameState(GameState.GAMEPLAY);
			playUI.SetActive(true);
		} else {
			playUI.SetActive(false);
		}
	}
}
