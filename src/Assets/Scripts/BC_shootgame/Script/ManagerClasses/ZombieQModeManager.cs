/*
 * Publishes itself in Awake. CreateQZombies resets the kill, headshot and start-time stats, then
 * spawns at this object's pose as many zombies as NumericalZombieModeManager's three per-level
 * counts for curSelectLevel add up to.
 */
using UnityEngine;

public class ZombieQModeManager : MonoBehaviour {
	public static ZombieQModeManager zombieQModeManager;
	public static int curSelectLevel = 1;
	public static int killedCount;
	public static int headshots;
	public static float playTime;

	public GameObject zombiePrefab;

	void Awake() {
		zombieQModeManager = this;
	}

	public void CreateQZombies() {
		killedCount = 0;
		headshots = 0;
		playTime = Time.time;
		int count = NumericalZombieModeManager.getEnemyCountBoss(curSelectLevel)
			+ NumericalZombieModeManager.getEnemyCountUnBoss(curSelectLevel)
			+ NumericalZombieModeManager.getEnemyCountMediumBoss(curSelectLevel);
		for(int i = 0; i < count; i++) {
			Instantiate(zombiePrefab, transform.position, transform.rotation);
		}
	}
}
