/*
 * Main menu controller that sets the MENU state on start and routes button clicks, by the clicked
 * object's name, to store screens, Android calls or ads, hiding the menu when another screen
 * opens.
 */
using UnityEngine;
using ChartboostSDK;

 public class MenuFps1 : MonoBehaviour
{
	public GameObject menuFps1;
	public static MenuFps1 menuScript = null;

	public static bool bStarted;

	// Use this for initialization
	void Start ()
	{
		PlayerRManager.player.blood = 100;
		menuScript = this;		
		ShowMenu();
		// bStarted is static, so it keeps its value across scene reloads. Ads are shown one second
		// later only on the second and later menu starts, never on the first.
		if(bStarted && Ads.ads != null) {
			Invoke("ShowAdsDelay",1);
		}		
		bStarted = true;
	}
	public void ShowAdsDelay() {
		Ads.ads.showAllAds();
	}
	// Update is called once per frame
	void Update ()
	{

	}
	
	public void OnClick() {
		string go = UIButton.current.gameObject.name;
		Debug.Log(go);
		switch(go) {
			case "PlayBtn":
					StoreFps1.storeScript.ShowLevel(false);
					menuFps1.SetActive(false);
				break;
			case "ShopBtn":
					StoreFps1.storeScript.ShowShop();
					menuFps1.SetActive(false);
				break;
			case "SettingBtn":
					StoreFps1.storeScript.ShowSetting();
					menuFps1.SetActive(false);
			break;
		case "MoreBtn":
			if(Chartboost.hasMoreApps(CBLocation.Default)) {
				Chartboost.showMoreApps(CBLocation.Default);
			} else {
				U3dCallAndroid.ShowMoreGames();
			}
			break;
		case "ExitBtn":
				Ads.ads.showAllAds();
				// The exit dialog opens one second after the ads call, not at once.
				Invoke("DelayOpenExitDialog",1);
			break;
		case "ShareBtn":
				U3dCallAndroid.ShareOther();
			break;
		case "RateBtn":
				U3dCallAndroid.rateGame();
			break;	
		}
		GameSoundResR.gameSoundRes.ButtonClick();
	}
	public void DelayOpenExitDialog() {
		U3dCallAndroid.OpenExitDialog();
	}
	public void ShowMenu() {
		GameR.gameState = GameState.MENU;
		menuFps1.SetActive(true);
	}
}
