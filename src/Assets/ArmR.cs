/*
 * Holds a single static float field shared across the program.
 */
using UnityEngine;

public class ArmR {
	public static float lSize;
}
