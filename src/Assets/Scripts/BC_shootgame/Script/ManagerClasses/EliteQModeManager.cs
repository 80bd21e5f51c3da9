/*
 * Publishes itself in Awake. CreateQGAndZ resets the stats, then spawns one gangster and one
 * zombie per GangsterQModeManager.eCount, all at this object's pose: 8 objects for an eCount of 4.
 */
using UnityEngine;

public class EliteQModeManager : MonoBehaviour {
	public static EliteQModeManager eliteQModeManager;
	public static int killedCount;
	public static int headshots;
	public static float playTime;

	public GameObject gangsterPrefab;
	public GameObject zombiePrefab;

	void Awake() {
		eliteQModeManager = this;
	}

	public void CreateQGAndZ() {
		killedCount = 0;
		headshots = 0;
		playTime = Time.time;
		for(int i = 0; i < GangsterQModeManager.eCount; i++) {
			Instantiate(gangsterPrefab, transform.position, transform.rotation);
			Instantiate(zombiePrefab, transform.position, transform.rotation);
		}
	}
}
