/*
 * Per-level formulas: level 5 needs 1+5/3=2 and has 3+5=8 gangsters.
 */
using UnityEngine;

public static class NumericalHostageRescueModeManager {
	public static int getNeedRescueHostageCount(int level) {
		return 1 + level / 3;
	}

	public static int getGangstersCount(int level) {
		return 3 + level;
	}
}
