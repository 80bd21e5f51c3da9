/*
 * Spawns the default mode's gangsters for the selected level. makeGangsters resets the kill and
 * headshot counts, GangsterS's state and the start time, and sets the level total to 4 plus
 * curSelectLevel. It then spawns one wave, placing at most the gangsters still left, one per free
 * point, and tags each "Gangsters".
 */
using UnityEngine;

public class GangsterManagerS : MonoBehaviour {
	public static GangsterManagerS gangsterManagerScript;
	public static int curSelectLevel = -1;
	public static int gCountKilled_DefaultMode;
	public static int gCountOneLevel_DefaultMode;
	public static int headshots;
	public static float playTime;

	public GameObject gangsterPrefab;

	void Awake() {
		gangsterManagerScript = this;
	}

	public void makeGangsters() {
		gCountKilled_DefaultMode = 0;
		headshots = 0;
		GangsterS.ResetGangster();
		GangsterS.gangsterPoints = GangsterS.hidePoints = null;
		playTime = Time.time;
		gCountOneLevel_DefaultMode = 4 + curSelectLevel;
		makeGangstersWaveDefaultMode();
	}

	public void makeGangstersWaveDefaultMode() {
		// The position child is chosen cyclically: level 5 on a map with 3 player positions uses
		// Pos1, since (5-1)%3 is 1.
		Transform freePoint = GameObject.FindGameObjectWithTag("GenerateGangstersPoints").transform.FindChild("Map" + GameR.mapManager.curMapIndex).FindChild("Pos" + (curSelectLevel - 1) % GameR.mapManager.GetMapByIndex(GameR.mapManager.GetCurMapIndex() - 1).playerPosCount).FindChild("FreePoint");
		Transform[] points = freePoint.GetComponentsInChildren<Transform>();
		int left = gCountOneLevel_DefaultMode - gCountKilled_DefaultMode;
		int made = 0;
		foreach(Transform point in points) {
			// GetComponentsInChildren also returns freePoint itself, which is not a spawn point.
			if(point == freePoint) {
				continue;
			}
			if(made >= left) {
				break;
			}
			GameObject go = Instantiate(gangsterPrefab, point.position, point.rotation) as GameObject;
			go.tag = "Gangsters";
			made++;
		}
	}
}
