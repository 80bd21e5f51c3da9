/*
 * Exit dialog controller: ShowExit saves the current game state, switches to EXIT and shows the
 * panel, and OnClick quits, opens rating, or hides the panel.
 */
using UnityEngine;

public class ExitFps1 : MonoBehaviour
{
	public static ExitFps1 exitScript;
	public GameObject exitFps1;
	private GameState preState;
	// Use this for initialization
	void Start ()
	{
		exitScript = this;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	public void OnClick() {
		string go = UIButton.current.gameObject.name;
		Debug.Log(go);
		switch(go) {
			case "Exit":
					UnityEngine.Application.Quit();
					break;
			case "Rate":
					U3dCallAndroid.rateGame();
					break;
			case "Close":	
					exitFps1.SetActive(false);
					GameR.SetGameState(preState);
					break;
		}
		GameSoundResR.gameSoundRes.ButtonClick();
	}
	public void ShowExit() {
		// Saved before overwriting so that Close can return to it.
		preState = GameR.gameState;
		GameR.gameState = GameState.EXIT;
		exitFps1.SetActive(true);
	}
}
