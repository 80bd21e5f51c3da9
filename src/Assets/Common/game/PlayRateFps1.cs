/*
 * Rate prompt: ShowPlayRate stores the current state and switches to RATE, and PlayRateBtnResponse
 * reads the clicked name from BtnClick.btnname, either restoring that state on Close or asking
 * Android to rate.
 */
using UnityEngine;

public class PlayRateFps1 : MonoBehaviour
{
	public static PlayRateFps1 playRateScript;
	public GameObject playRateFps1;
	private GameState preState;
	// Use this for initialization
	void Start ()
	{
		playRateScript = this;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public void ShowPlayRate() {
		preState = GameR.gameState;
		GameR.gameState = GameState.RATE;
		playRateFps1.SetActive(true);
	}
	
	public void PlayRateBtnResponse() {
		switch(BtnClick.btnname) {
				case "Close":
						GameR.SetGameState(preState);
						playRateFps1.SetActive(false);
					break;
			case "Rate":
					U3dCallAndroid.rateGame();
					break;
			}
		}
}
