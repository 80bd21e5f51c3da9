/*
 * Awake caches this object's sound and resource components. Start passes the map and weapon
 * prefabs to GameR's managers, then starts the game and places the player.
 */
using UnityEngine;

public class GamePlayR : MonoBehaviour {
	public static GameSoundResPlayR gameSoundResPlay;
	public static GameResR gameRes;

	void Awake() {
		gameSoundResPlay = GetComponent<GameSoundResPlayR>();
		gameRes = GetComponent<GameResR>();
	}

	void Start() {
		GameR.mapManager.setMapsRref(gameRes.maps);
		GameR.weaponManager.SetWeaponsPref(gameRes.weapons);
		GameR.gameManager.StartGame();
		GameR.gameManager.SetPlayerPosition();
	}
}
