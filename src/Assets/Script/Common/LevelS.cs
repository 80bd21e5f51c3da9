/*
 * Runs the level-select panel for the current map: it shows the map's levels twelve to a page,
 * lets the player pick any level up to the highest one reached on that map, and loads that map's
 * scene. LevelBtnResponse reads the pressed button's name from the static BtnClick.btnname, so
 * that name must be set before the call, as Store.Update does for Escape. ShowLevelS(true) has to
 * run before the page buttons are used, because it resets the page and saves the game state to
 * return to. The chosen level is copied to GangsterManagerS.curSelectLevel before the scene load
 * starts.
 */
using UnityEngine;
using System.Collections;

public class LevelS : MonoBehaviour {
	
	/// <summary>
	/// Static handle set in Start so the store and the Escape handling can reach this panel; it is
	/// null until Start has run.
	/// </summary>
	public static LevelS levelScript;
	
	public GameObject levelObj;
	
	/// <summary>
	/// Game state current when the panel opened; Back passes it to Store.ShowStore to reopen that
	/// tab.
	/// </summary>
	public GameState preState;
	
	public UISprite map;

	/// <summary>
	/// Level highlighted by the last ShowLevel call: the highest level reached, unless the player
	/// picked one; -1 until ShowLevel has run.
	/// </summary>
	public static int curSelectLevel = -1;
	
	public  GameObject loading;
	
    /// <summary>
    /// Scene name built by loadScene as "map" plus the map index, so map index 2 loads "map2".
    /// </summary>
    public static string LScene = "map";

	public UILabel mapName;
	
	public Transform level;
	
	/// <summary>
	/// Zero-based page; page p shows levels p*12+1 through p*12+12, so page 1 shows 13 to 24.
	/// </summary>
	private int curPage = 0;
	
	private int levelCount = 12;
	 
	private int selectedLevel=1;
	
	// Use this for initialization
	void Start () {
		levelScript = this;

		// The panel starts hidden and is opened later with ShowLevelS(true).
		ShowLevelS(false);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void ShowLevelS(bool bShow)
	{
		if(bShow)
		{
			loading.SetActive(false);
			
			Store.storeScript.ShowWeapon(false);
			
			Store.storeScript.ShowMap(false);
			
			Store.storeScript.ShowShop(false);
			
			Store.storeScript.ShowDefense(false);
			
			Store.storeScript.ShowSet(false);

			// Saved before SetGameState overwrites it, so Back can return to the earlier tab.
			preState = GameR.gameState;
			
			GameR.SetGameState(GameState.LEVEL);

            // GetMapByIndex and getSniperModeLevel get the map index minus one, while the sprite
            // and scene names use the index unchanged.
            mapName.text=string.Empty+GameR.mapManager.GetMapByIndex(GameR.mapManager.curMapIndex-1).name;

            curPage = 0;

			map.spriteName="map"+GameR.mapManager.curMapIndex;
			
            // Passing false highlights the highest level reached instead of a level the player
            // picked.
            ShowLevel(false);
			
			levelObj.SetActive(true);	
		}else{

			levelObj.SetActive(false);
		}	
	}
	
	
	public void LevelBtnResponse()
	{

        UnityEngine.Debug.Log("on press" + BtnClick.btnname);
        if ("Pre".Equals(BtnClick.btnname))
        {
            // On the first page Pre does nothing, so the page never goes below zero.
            if (curPage <= 0)
            {
                return;
            }
            curPage--;
            ShowLevel(false);
        }
        else if ("Next".Equals(BtnClick.btnname))
        {
            curPage++;
            ShowLevel(false);
        }else if(BtnClick.btnname.StartsWith("Level"))
        {
        	// The button number is offset by the page: "Level3" on page 1 gives 3 + 12*1 = 15.
        	int index= int.Parse(BtnClick.btnname.Replace("Level",string.Empty))+levelCount*curPage; 
			

			int maxLevel=GameR.modeManager.getSniperModeLevel(GameR.mapManager.curMapIndex-1);
			UnityEngine.Debug.Log("selectedLevel:"+index);
			// Taps on levels above the highest one reached on this map are ignored.
			if(index<= maxLevel)
			{
				UnityEngine.Debug.Log("selectedLevel:"+selectedLevel);
				selectedLevel=index;
				ShowLevel(true);
			}
        }else if("Back".Equals(BtnClick.btnname)){
			
			ShowLevelS(false);
			Store.storeScript.ShowStore(true,preState);
            Debug.Log("+++ level back");
            Adunion4Unity.Instance.ShowFullScreenAd("10");
		}
		else if(BtnClick.btnname.Equals("Play")){

			
			// The selection is handed over before the scene load, which the loading overlay
			// covers.
			GangsterManagerS.curSelectLevel = curSelectLevel;
            loading.SetActive(true);
            StartCoroutine(loadScene());
            Debug.Log("+++play level");
            Adunion4Unity.Instance.ShowFullScreenAd("10");
        }
		else if(Store.storeScript.StoreBtnResponse())
		{
			ShowLevelS(false);
		}
	}
	
	
	private void ShowLevel(bool bSelectedLevel)
	{
		// Each pass fills one of the twelve button slots with the level number that slot shows on
		// the current page.
		for(int i=0;i<levelCount;i++)
		{
			int index= curPage*levelCount+i+1;
			
			// The buttons must be children named Level1 to Level12, and each must have a child
			// named Label.
			UILabel lab=level.FindChild("Level"+(i+1)).FindChild("Label").GetComponent<UILabel>();
			
			lab.text=""+index;
			
			UISprite sprite=level.FindChild("Level"+(i+1)).GetComponent<UISprite>();
			
			int maxLevel=GameR.modeManager.getSniperModeLevel(GameR.mapManager.curMapIndex-1);
			// Reached levels get one sprite and higher levels another; the highlight below
			// replaces either one.
			if(maxLevel>=index)
			{
				sprite.spriteName="box5";
			}else{
				sprite.spriteName="6";
			}
			
			// When no level was picked, the highlight falls on the highest level reached, e.g.
			// level 7 when getSniperModeLevel returns 7.
			if(!bSelectedLevel)
			{
				curSelectLevel=maxLevel;	
			}else{
				curSelectLevel=selectedLevel;
			}

			if(curSelectLevel==index)
            {
				sprite.spriteName="box6";
			}	
		}
	}
	
	/// <summary>
	/// Loads the current map's scene asynchronously and keeps the operation in GameR.async while
	/// the coroutine waits on it.
	/// </summary>
	private IEnumerator loadScene()
    {

        LScene = "map" + GameR.mapManager.curMapIndex;
        GameR.async = Application.LoadLevelAsync(LScene);
        yield return GameR.async;
        
    }

}
