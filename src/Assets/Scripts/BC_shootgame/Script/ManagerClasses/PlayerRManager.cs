/*
 * Holds the current player in a static field; GetPlayer just returns it.
 */
using UnityEngine;

public class PlayerRManager {
	public static PlayerR player;

	public bool bSight;

	public static PlayerR GetPlayer() {
		return player;
	}
}
