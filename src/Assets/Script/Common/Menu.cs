/*
 * Drives the main menu: each scene start briefly opens and then closes the menu. On the first
 * start in the process it shows the loading screen; on later starts it opens the store at MAP or
 * WEAPON, chosen at random. The static bStarted flag keeps its value across scene loads, which is
 * what tells the two cases apart. ShowMenu sets the game state to MENU and toggles a mask logo
 * together with the menu object. MenuBtnResponse dispatches on the static button name recorded by
 * BtnClick.
 */
using UnityEngine;

public class Menu : MonoBehaviour {

	public static Menu menuScript=null;
	
	public GameObject menuObj;
	
	/// <summary>
	/// Static, so it lasts as long as the process; it is set true at the end of the first Start.
	/// </summary>
	public static bool bStarted=false;
	
	// Use this for initialization
	void Start () {
		menuScript = this;
		
		// Both branches below hide the menu again, so this only applies the MENU state change and
		// shows the mask logo briefly.
		ShowMenu(true);
		
		if(bStarted)
		{
			ShowMenu(false);
			
			// The integer overload of Random.Range excludes the upper bound, so this returns 0 or
			// 1, giving MAP or WEAPON.
			if(Random.Range(0,2)==0)
			{
				Store.storeScript.ShowStore(true,GameState.MAP);
			}else{
				Store.storeScript.ShowStore(true,GameState.WEAPON);	
			}
		}else{
			ShowMenu(false);

			Loading.loadScript.ShowLoading(true);
		}
		
		bStarted = true;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void ShowMenu(bool bShow)
	{
		if(bShow)
		{
         
            GameR.SetGameState(GameState.MENU);

			menuObj.SetActive(true);

            Adunion4Unity.Instance.ShowMaskLogo();

            Debug.Log("+++ showmenu true");
        }else{
            // Hiding leaves the game state unchanged, so each caller opens another screen right
            // after.
            menuObj.SetActive(false);

            Debug.Log("+++ showmenu false");

            Adunion4Unity.Instance.CloseMaskLogo();
		}
	}
	
	public void DelayOpenExitDialog()
	{
		U3dCallAndroid.OpenExitDialog();
	}
	
	public void MenuBtnResponse()
	{
		// Reads the static BtnClick.btnname instead of a parameter, so that field must be set
		// before this runs; "Game2" and unmatched names do nothing.
		switch(BtnClick.btnname){
			
		case "Play":
			
			ShowMenu(false);
			
			Store.storeScript.ShowStore(true,GameState.MAP);

            Debug.Log("+++play menu");

            Adunion4Unity.Instance.CloseMaskLogo();
            Adunion4Unity.Instance.ShowFullScreenAd("10");

            break;
			
		case "Rate":
			
            U3dCallAndroid.rateGame();
				
			break;
		case "Share":


            U3dCallAndroid.ShareOther();
			
			break;
		case "Set":
			
			ShowMenu(false);
			Store.storeScript.ShowStore(true,GameState.SET);
			
			break;
		case "Exit":

            Debug.Log("+++exit");

			
			// Save is called first because Quit ends the application.
			GameR.Save();
				
			Application.Quit();
			
			break;
		case "More":

            Adunion4Unity.Instance.MoreGame();

			break;
		case "Game1":
			
            U3dCallAndroid.OpenDownload("com.example.gamethree");
			
			break;
		case "Game2":
			
			break;
        case "GetFreeCoins":
            UnityAds.unityads.ShowRewordAds();
            break;
		
		}
	}
}
