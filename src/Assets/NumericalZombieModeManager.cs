/*
 * Pure formulas that turn a level or hit count into upgrade costs, defense, enemy counts and coin
 * rewards.
 */
using UnityEngine;

public static class NumericalZombieModeManager {
	public static int needCoinsUpgrade(int level) {
		return 1000 + level * 500;
	}

	public static int getPlayerDefense(int level, int curSelectLevel) {
		return level * 10 + curSelectLevel;
	}

	public static int getEnemyCountBoss(int level) {
		// Integer division: levels 0 to 9 give no boss, and 10 to 19 give one.
		return level / 10;
	}

	public static int getEnemyCountUnBoss(int level) {
		return 5 + level * 2;
	}

	public static int getEnemyCountMediumBoss(int level) {
		return level / 5;
	}

	public static int rewardCoins(int hitedCount) {
		// Each hit takes 2 coins off 12, with a floor of 1: 3 hits give 6, and 6 or more hits give
		// 1.
		int coins = 12 - hitedCount * 2;
		if(coins < 1) {
			coins = 1;
		}
		return coins;
	}
}
