/*
 * Holds a horizontal GUI scale: screen width divided by 800.
 */
using UnityEngine;

public class AdjustGui {
	public static float xScale = Screen.width / 800f;
}
