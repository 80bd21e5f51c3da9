/*
 * Publishes itself in Awake. CreateQGangsters resets the kill, headshot and start-time stats, then
 * spawns getGangstersCount(curSelectLevel) gangsters at this object's pose: 4 at the default level
 * 1.
 */
using UnityEngine;

public class BreakBombModeManager : MonoBehaviour {
	public static BreakBombModeManager breakBombModeManager;
	public static int curSelectLevel = 1;
	public static int killedCount;
	public static int headshots;
	public static float playTime;

	public GameObject gangsterPrefab;

	void Awake() {
		breakBombModeManager = this;
	}

	public void CreateQGangsters() {
		killedCount = 0;
		headshots = 0;
		playTime = Time.time;
		int count = NumericalBreakBombModeManager.getGangstersCount(curSelectLevel);
		for(int i = 0; i < count; i++) {
			Instantiate(gangsterPrefab, transform.position, transform.rotation);
		}
	}
}
