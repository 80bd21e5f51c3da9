/*
 * Publishes itself in Awake. CreateQGangsters resets the kill, headshot and start-time stats, then
 * spawns eCount gangsters (4 unless changed) at this object's position and rotation.
 */
using UnityEngine;

public class GangsterQModeManager : MonoBehaviour {
	public static GangsterQModeManager gangsterQModeManager;
	public static int eCount = 4;
	public static int ai = 50;
	public static int killedCount;
	public static int headshots;
	public static float playTime;

	public GameObject gangsterPrefab;

	void Awake() {
		gangsterQModeManager = this;
	}

	public void CreateQGangsters() {
		killedCount = 0;
		headshots = 0;
		playTime = Time.time;
		for(int i = 0; i < eCount; i++) {
			Instantiate(gangsterPrefab, transform.position, transform.rotation);
		}
	}
}
