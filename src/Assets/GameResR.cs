/*
 * Holds assets set on the object; GamePlayR passes on its maps and weapons arrays.
 */
using UnityEngine;

public class GameResR : MonoBehaviour {
	public Material skybox1;
	public Transform lineEf;
	public GameObject[] maps;
	public GameObject[] weapons;
}
