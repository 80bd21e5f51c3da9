/*
 * Publishes itself in Awake. CreateQGangsters resets the kill, headshot and start-time stats, then
 * spawns 3 plus curSelectLevel gangsters at this object's position and rotation: 4 at the default
 * level 1.
 */
using UnityEngine;

public class HostageRescueModeManager : MonoBehaviour {
	public static HostageRescueModeManager hostageRescueModeManager;
	public static int curSelectLevel = 1;
	public static int killedCount;
	public static int headshots;
	public static float playTime;

	public GameObject gangsterPrefab;

	void Awake() {
		hostageRescueModeManager = this;
	}

	public void CreateQGangsters() {
		killedCount = 0;
		headshots = 0;
		playTime = Time.time;
		int count = NumericalHostageRescueModeManager.getGangstersCount(curSelectLevel);
		for(int i = 0; i < count; i++) {
			Instantiate(gangsterPrefab, transform.position, transform.rotation);
		}
	}
}
