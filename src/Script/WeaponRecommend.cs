/*
 * Returns the first main-gun index whose weapon is not active, or -1 if there is none.
 */
using UnityEngine;

public class WeaponRecommend {
	public static int getRecommendWeaponIndex() {
		foreach(int i in WeaponManagerR.mainGunIndex) {
			if(!GameR.weaponManager.GetWeapon(i).active) {
				return i;
			}
		}
		return -1;
	}
}
