using UnityEngine;

public class Move : MonoBehaviour {
	public float moveSpeed = 10f;
	// Use this for initialization
	void Start () {
		Invoke("PlayRicochet",Random.Range(0.7f,1.5f));
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate(Vector3.forward*moveSpeed*Time.deltaTime);
	}
	public void PlayRicochet() {
		GamePlayR.gameSoundResPlay.PlayRicochet();
	}
}
