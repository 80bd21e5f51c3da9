/*
 * Runs the store screen and its five tabs (map, weapon, shop, defense, settings), each a child
 * object toggled by a ShowX method that also records the tab through GameR.SetGameState. The
 * button handlers read the pressed name from the static BtnClick.btnname; StoreBtnResponse covers
 * the tab bar and shared buttons and returns true only when it opened a tab, which LevelS uses to
 * close itself. Purchases go through Shop.Buy, and a result above zero counts as success before
 * the weapon, clips, medical kits or defense level change and UpdateStore refreshes the coin
 * labels. Update turns the Escape key into Exit on the menu or Back on a store tab or the level
 * panel.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

public class Store : MonoBehaviour {
	
	/// <summary>
	/// Static handle set in Start; LevelS and the Escape handling reach the store through it.
	/// </summary>
	public static Store storeScript;
	
	public GameObject storeObj;
	
	public GameObject map;
	
	public GameObject weapon;
	
	public GameObject shop;
	
	public GameObject defense;
	
	public GameObject set;

    public UILabel medical;

    public UILabel coins;

    public GameObject loading;

    public static string LScene = "map";

	/// <summary>
	/// Four labels, filled by ShowMap with the highest level reached on maps 0 to 3.
	/// </summary>
	public UILabel[] rankScores;
	
	/// <summary>
	/// Weapon buttons; slot i is labelled with the name of GameR.weaponManager.GetWeapon(i).
	/// </summary>
	public UISprite[] wps;
	
	public UILabel force;
	
	public UILabel frate;
	
	public UILabel reload;
	
	public UILabel clips;
	
	public UILabel capacity;
	
	public UILabel wpName;
	
	public UILabel wpPrice;
	
	public UILabel clipPrice;
	
	/// <summary>
	/// ShowWeapon shows equip when the selected weapon is equipped and equipBtn when it is not.
	/// </summary>
	public GameObject equipBtn;
	
	public GameObject equip;
	
	public GameObject buyClips;
	
	public UISprite selectedWp;
	
	// defense start
	public UILabel medicalCount;
	
	public UILabel medicalPrice;
	
	public UILabel defensePoint;	
	// defense end
	
	//shop start
	
	public UILabel inputCoins;

    public UILabel updateToNeed;

    public GameObject watchAds;

    /// <summary>
    /// Zero-based index of the weapon shown in the weapon tab; the LW buttons are one-based, so
    /// "LW3" selects index 2.
    /// </summary>
    int curSWp = 0;
	
	//shop end
	
	// setting start
	
	public UISlider sensitivity;
	
	public UILabel sensitivityV;
	
	public UISlider smoothSpeedSlider;
	
	public UILabel smoothSpeedLabel;

    /// <summary>
    /// Highlight frame that ShowWeapon moves under the selected weapon's button.
    /// </summary>
    public Transform selectWpBg;
	
	// Use this for initialization
	void Start () {
		Debug.Log("+++ store start");
		storeScript = this;

		// The store starts hidden; the state argument is ignored when bShow is false.
		ShowStore(false,GameState.NATURE);
	}
	
	// Update is called once per frame
	void Update () {

        // The name is set before each handler runs because the handlers take the pressed button
        // from BtnClick.btnname.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            switch (GameR.gameState)
            {
                case GameState.MENU:
                    BtnClick.btnname = "Exit";
                    Menu.menuScript.MenuBtnResponse();
                    break;
                case GameState.SHOP:
                case GameState.SET:
                case GameState.MAP:
                case GameState.WEAPON:
                case GameState.DEFENSE:
                    BtnClick.btnname = "Back";
                    StoreBtnResponse();
                    break;
                case GameState.LEVEL:
                    BtnClick.btnname = "Back";
                    LevelS.levelScript.LevelBtnResponse();
                    break;
            }
        }
	}

    /// <summary>
    /// Refreshes the medical kit count and the coin total; called after purchases so the labels
    /// match the new amounts.
    /// </summary>
    public void UpdateStore()
    {
        medical.text = "" + GameR.propManager.getMedical().getCount();

        coins.text = "" + PlayerRManager.player.coins;
    }
	
	public void ShowStore(bool bShow,GameState gameState)
	{
		if(bShow)
		{
            // Every tab is hidden first so that only the requested one is active; a state the
            // switch does not list leaves all tabs hidden with only the store frame showing.
            map.SetActive(false);

            weapon.SetActive(false);

            shop.SetActive(false);

            defense.SetActive(false);

            set.SetActive(false);

            UpdateStore();

            switch (gameState)
            {
                case GameState.MAP:
                    ShowMap(true);
                    break;
                case GameState.WEAPON:
                    ShowWeapon(true);
                    break;
                case GameState.SHOP:
                    ShowShop(true);
                    break;
                case GameState.DEFENSE:
                    ShowDefense(true);
                    break;
                case GameState.SET:
                    ShowSet(true);
                    break;
            }

			storeObj.SetActive(true);
		}else{

			map.SetActive(false);
			
			weapon.SetActive(false);
			
			shop.SetActive(false);
			
			defense.SetActive(false);

			set.SetActive(false);

			storeObj.SetActive(false);
		}
	}
	
	public bool StoreBtnResponse()
	{		
		switch(BtnClick.btnname){

		case "GetFreeCoins":

            // GetFreeCoins shows a rewarded ad and falls through to return false.
            UnityAds.unityads.ShowRewordAds();

			break;
			
		case "TabMap":
             
			ShowStore(true,GameState.MAP);
			
			return true;
		case "Weapon":
			
			ShowStore(true,GameState.WEAPON);
			
			return true;
		case "Shop":
			
			
			ShowStore(true,GameState.SHOP);
			
			return true;
		case "Defense":
			
			ShowStore(true,GameState.DEFENSE);
			
			return true;
		case "Set":
			
			ShowStore(true,GameState.SET);
			
			return true;
		        
		case "Play":
            
			// -1 means no level was picked on the level panel, so the highest level reached on the
			// current map is used.
			if(GangsterManagerS.curSelectLevel==-1)
            {
               GangsterManagerS.curSelectLevel=GameR.modeManager.getSniperModeLevel(GameR.mapManager.curMapIndex - 1);
                
            }
			
			loading.SetActive(true);

            StartCoroutine(loadScene());

            Debug.Log("+++play store");
			
			// Returns false although a scene load begins, so LevelS does not close itself for
			// Play.
			return false;
		case "Back":

			// MENU is ignored here because bShow is false; the menu is shown by the next call.
			ShowStore(false,GameState.MENU);

            Menu.menuScript.ShowMenu(true);

            Adunion4Unity.Instance.ShowFullScreenAd("10");

            return false;
		
		case "Rate":

            U3dCallAndroid.rateGame();

			break;
		case "Task":

		
            // The player's kill count is passed as text.
            U3dCallAndroid.showQuests("" + PlayerRManager.player.killCount);
			
			break;
		case "ACHV":
			// Takes the highest level reached over maps 0 to 3; levels 3, 7, 2 and 5 report 7.
			int maxLevel = 0;
			for(int i = 0;i<4;i++){
				
				int level = GameR.modeManager.getSniperModeLevel(i);
				if(maxLevel < level){
					maxLevel = level;
				}
			}
			U3dCallAndroid.ShowAchievementsRequested(maxLevel);
			break;
        
		case "Game1":

            U3dCallAndroid.OpenDownload("com.example.gamethree");

			break;
        
		
		}

		return false;
	}
    /// <summary>
    /// Same load as LevelS.loadScene: it builds "map" plus the current map index and keeps the
    /// operation in GameR.async.
    /// </summary>
    private IEnumerator loadScene()
    {
        LScene = "map" + GameR.mapManager.curMapIndex;
        GameR.async = Application.LoadLevelAsync(LScene);
        yield return GameR.async;
    }

	
	public void ShowMap(bool bShow)
	{
		if(bShow)
		{
			GameR.SetGameState(GameState.MAP);

			// Each rank label shows the highest level reached on its map.
			rankScores[0].text=""+GameR.modeManager.getSniperModeLevel(0);
			rankScores[1].text=""+GameR.modeManager.getSniperModeLevel(1);
			rankScores[2].text=""+GameR.modeManager.getSniperModeLevel(2);
			rankScores[3].text=""+GameR.modeManager.getSniperModeLevel(3);
			map.SetActive(true);
		}else{
			
			map.SetActive(false);
		}
		
	}
	
	public void MapBtnResponse()
	{
		
		// "Map2" sets the current map index to 2 before the level panel opens, since ShowLevelS
		// reads curMapIndex.
		if(BtnClick.btnname.StartsWith("Map"))
		{
			int mapIndex=int.Parse(BtnClick.btnname.Replace("Map",string.Empty));

            GameR.mapManager.SetCurMapIndex(mapIndex);
			LevelS.levelScript.ShowLevelS(true);
            Debug.Log("+++ click level");
            Adunion4Unity.Instance.ShowFullScreenAd("10");
			return;
		}else if(BtnClick.btnname.StartsWith("Rank")){
			
			// Rank buttons are one-based: "Rank1" sends map 0's highest level together with the
			// number 1.
			int index=int.Parse(BtnClick.btnname.Replace("Rank",string.Empty));
			
			
			U3dCallAndroid.ShowLeaderboardsRequested(GameR.modeManager.getSniperModeLevel(index-1),index);
		}
	}
	
	
	public void ShowWeapon(bool bShow)
	{
		if(bShow)
		{
			GameR.SetGameState(GameState.WEAPON);

			for(int i=0;i<wps.Length;i++)
			{
				wps[i].transform.FindChild("Label").GetComponent<UILabel>().text=GameR.weaponManager.GetWeapon(i).name;

                // The highlight frame is reparented under the selected button and centred on it.
                if (i == curSWp)
                {
                    selectWpBg.parent = wps[i].transform;
                    selectWpBg.localPosition = Vector3.zero;
                }
 
			}
			
			WeaponR wp=GameR.weaponManager.GetWeapon(curSWp);

			selectedWp.spriteName=wp.spriteName;
			
			force.text = ""+wp.attackPower;
			
			frate.text=""+wp.FRATES;
			
			reload.text=""+wp.RELOAD+"S";
			
			clips.text=""+wp.clips;
			
			capacity.text=""+wp.bulletsPerClip;
			
			wpName.text=""+wp.name;
			
			wpPrice.text=""+wp.price;
			
			// Shows the cost of five clips, the amount BuyClipsButton buys; a clip price of 20
			// shows 100.
			clipPrice.text=""+(5*wp.clipPrice);
			
			// Exactly one of equip and equipBtn is shown, depending on whether this weapon is
			// equipped.
			if(GameR.weaponManager.CheckCurGunEquiped(curSWp))
			{
				equip.SetActive(true);
				
				equipBtn.SetActive(false);
			}else{
				equip.SetActive(false);
				
				equipBtn.SetActive(true);	
			}
			
			// An active weapon hides its price and offers clips; an inactive one shows its price
			// and hides both the equip button and the clip purchase.
			if(wp.active)
			{
				wpPrice.transform.parent.gameObject.SetActive(false);

				buyClips.SetActive(true);
			}else{
				
				wpPrice.transform.parent.gameObject.SetActive(true);
				
				equipBtn.SetActive(false);
				
				buyClips.SetActive(false);
			}
			
			weapon.SetActive(true);
		}else{
			
			weapon.SetActive(false);
		}
		
		
	}
	
	
	public void WeaponBtnResponse()
	{
		if(BtnClick.btnname.StartsWith("LW"))
		{
			int index=int.Parse(BtnClick.btnname.Replace("LW",string.Empty));
			
			curSWp=index-1;
			
			ShowWeapon(true);

         
		}
		else if("UnlockButton".Equals(BtnClick.btnname))
		{
			WeaponR wp=GameR.weaponManager.GetWeapon(curSWp);
			
			// One unit at the weapon's price; on success the weapon is made active and equipped at
			// once.
			int bought=Shop.Buy(1,wp.price);
			
			if(bought>0)
			{
				wp.setActive(true,false);
				
				GameR.weaponManager.EquipeGun(curSWp);
				
				ShowWeapon(true);
			}


            // The labels refresh whether or not the purchase went through.
            UpdateStore();
		}
		else if("EquipButton".Equals(BtnClick.btnname))
		{

            GameR.weaponManager.EquipeGun(curSWp);

            ShowWeapon(true);

            GameSoundResR.gameSoundRes.PlayEquip();
		}
		else if("BuyClipsButton".Equals(BtnClick.btnname))
		{
			WeaponR wp=GameR.weaponManager.GetWeapon(curSWp);
			
			// Clips cannot be bought for an inactive weapon; a message is shown instead.
			if(!wp.active)
			{
				ShowMessage.msg.showMsg(GameStringR.cantBuyBullet);
				return;
			}
			
			int price=wp.getClipPrice();
			
			// Asks for five clips at the clip price and adds whatever count Shop.Buy returns to
			// the weapon's clips.
			int bought=Shop.Buy(5,price);
			
			if(bought>0)
			{
				
				wp.setClips(wp.clips+bought,false);

                GameR.gameSoundRes.PlayBuyBullet();
                
				ShowWeapon(true);
			}


            UpdateStore();
		}
	}
	
	
	public void ShowShop(bool bShow)
	{
		if(bShow)
		{
			GameR.SetGameState(GameState.SHOP);
					
			shop.SetActive(true);
		
		}else{
			
			shop.SetActive(false);	
		}
	}
	
	public void ShopBtnResponse()
	{
		
		// Both buttons show a rewarded ad.
		if("CoinsButton".Equals(BtnClick.btnname))
		{

            UnityAds.unityads.ShowRewordAds();
			
		}else if("WatchAdButton".Equals(BtnClick.btnname))
		{

            UnityAds.unityads.ShowRewordAds();

		}
	}
	
	public void ShowDefense(bool bShow)
	{
		if(bShow)
		{
			GameR.SetGameState(GameState.DEFENSE);
						
            // Total price is quantity times unit price, e.g. 3 kits at 50 coins gives 150.
            medicalPrice.text=""+int.Parse(medicalCount.text)*GameR.propManager.getMedical().price;

		    defensePoint.text="Defense:"+PlayerRManager.player.deflevel;

            // The upgrade cost shown is for the next defense level, the same value the Upgrade
            // button charges.
            updateToNeed.text = "Upgrade To Defense " + (PlayerRManager.player.deflevel + 1) + "\r\nNeed " + NumericalZombieModeManager.needCoinsUpgrade(PlayerRManager.player.deflevel + 1) + " Coins.";


			defense.SetActive(true);
		}else{
			
			defense.SetActive(false);
		}
	}
	
	public void DefenseBtnResponse()
	{
		switch(BtnClick.btnname){
		
            case "Add":

                medicalCount.text = "" + (int.Parse(medicalCount.text) + 1);
			
			    ShowDefense(true);

                break;
            case "Reduce":
                int i = int.Parse(medicalCount.text);
                // Reduce stops at 1, so the quantity never falls below one kit.
                if (i <= 1)
                {
                    return;
                }
                medicalCount.text = "" + (i - 1);

                ShowDefense(true);
                break;
            case "BuyM":
                PropR prop = GameR.propManager.getMedical();

                // Buys the quantity in the label at the kit price and adds the returned count to
                // the kits held.
                int bought = Shop.Buy(int.Parse(medicalCount.text), prop.price);

                if (bought > 0)
                {
                    prop.setCount(prop.count + bought, false);

                    ShowDefense(true);
                    UpdateStore();
                }
                
			
			    break;
		    case "Upgrade":

                // The cost of level deflevel+1 is charged as a single unit; the level rises only
                // if Shop.Buy returns more than zero.
                int upgradeCoins = NumericalZombieModeManager.needCoinsUpgrade(PlayerRManager.player.deflevel + 1);

                int upgraded = Shop.Buy(1, upgradeCoins);

                if (upgraded > 0)
                {
                    PlayerRManager.player.setDefLevel(PlayerRManager.player.deflevel + 1);
                    ShowDefense(true);
                    UpdateStore();
                }
                break;
		}
	}
	
	public void ShowSet(bool bShow)
	{
		if(bShow)
		{
			GameR.SetGameState(GameState.SET);

            // Converts the stored value to a slider position: a sensitivity of 1.0 gives 1.0 * 0.5
            // - 0.1 = 0.4.
            sensitivity.value = GameR.sensitivityValue * 0.5f - 0.1f;
			
			sensitivityV.text=""+GameR.sensitivityValue;

            smoothSpeedSlider.value = GameR.smoothSpeed * 0.5f - 0.1f;

			smoothSpeedLabel.text=""+GameR.smoothSpeed;
			
			set.SetActive(true);
		}else{
			
			set.SetActive(false);
		}
	}
	
	public void SetBtnResponse()
	{
		
	}
	
	public void OnSSliderChange()
	{
		
		// Inverse of the mapping in ShowSet: slider 0.4 gives (0.4 + 0.1) * 2 = 1.0, so the slider
		// covers 0.2 to 2.2.
		GameR.sensitivityValue = (sensitivity.value+0.1f)*2;
			
		sensitivityV.text = ""+GameR.sensitivityValue.ToString("0.00");
		
	}
	
	public void OnSSliderChange2()
	{
		// Same mapping as sensitivity, applied to GameR.smoothSpeed.
		GameR.smoothSpeed = (smoothSpeedSlider.value+0.1f)*2;
	
		smoothSpeedLabel.text = ""+GameR.smoothSpeed.ToString("0.00");

	}
	
}
