/*
 * Per-level formulas: level 4 needs 1+4/3=2 and has 3+4=7 gangsters.
 */
using UnityEngine;

public static class NumericalBreakBombModeManager {
	public static int getNeedBreakBombCount(int level) {
		return 1 + level / 3;
	}

	public static int getGangstersCount(int level) {
		return 3 + level;
	}
}
