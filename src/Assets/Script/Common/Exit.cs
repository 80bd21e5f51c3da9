/*
 * Shows or hides an exit overlay that temporarily takes over the shared game state, and maps
 * overlay button names to actions. ShowExit(true, …) saves the current GameR.gameState before
 * setting EXIT, and ShowExit(false, …) restores it, so show and hide must alternate for the
 * restored state to be right.
 */
using UnityEngine;

public class Exit : MonoBehaviour {
	public GameObject exitObj;
	
	private GameState preState;
	
	/// <summary>
	/// Set in Start, so it stays null until this component has started.
	/// </summary>
	public static Exit exitScript;
	
	public GameObject rate;
	
	public GameObject exit;
	
	public TweenScale ts;
	
	// Use this for initialization
	void Start () {
		exitObj.SetActive(false);
		exitScript=this;	
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void ShowExit(bool bShow,bool bExit)
	{
		if(bShow)
		{
			ts.ResetToBeginning();
			
			ts.PlayForward();
			
			// Showing twice in a row overwrites preState with EXIT, and a later hide would then
			// leave the game in EXIT; hiding before any show restores GAMEPLAY, the enum's zero
			// default.
			preState = GameR.gameState;
			
			GameR.gameState = GameState.EXIT;
			
			exitObj.SetActive (true);
			
			// bExit toggles the rate and exit children together; the hide branch ignores it.
			if(bExit)
			{
				rate.SetActive(true);
				
				exit.SetActive(true);
			}
			else
			{
				rate.SetActive(false);
				
				exit.SetActive(false);
			}
		}
		else
		{
			GameR.gameState = preState;
			
			exitObj.SetActive (false);
		}
	}
	
	
	public void ResponseExitBtn(string btnStr)
	{
		// Unmatched names do nothing; "Close" hides the overlay and restores the saved state.
		switch(btnStr){
		case "Close":
			ShowExit(false,true);
			break;
		case "Rate":
            U3dCallAndroid.rateGame();
			break;
		case "Exit":
			Application.Quit();
			break;
		case "Game1":
            U3dCallAndroid.OpenDownload("com.example.gameone");
			break;
		case "Game2":
            U3dCallAndroid.OpenDownload("com.example.gametwo");
			break;
		}
	}
	
}
