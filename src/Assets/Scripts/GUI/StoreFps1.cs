/*
 * Runs the menu's store screen. It switches among five panels (level and map selection, weapons,
 * shop, ranking and settings) and routes every button press through OnClick by the name of the
 * clicked object. It also starts the async load of the chosen map scene. Each Show method sets
 * GameR.gameState, turns on one panel and its tab marker, and rebuilds the panel's labels from the
 * shared GameR managers and PlayerRManager.player, so a click that changes state calls the
 * matching Show method again to redraw. Playing a map sets the state to PROGRESS, so OnGUI starts
 * polling the load and OnClick ignores input until the scene is activated.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using ChartboostSDK;

public class StoreFps1 : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so other scripts can call this instance only after this component has
    /// started.
    /// </summary>
    public static StoreFps1 storeScript;
    /// <summary>
    /// Name of the scene to load, built in loadScene as "map" plus the current map index, so map
    /// index 3 gives "map3".
    /// </summary>
    public static string LScene = "map";

    public GameObject storeFps1;
    public GameObject wpFps1;
    public GameObject shopFps1;
    public GameObject setFps1;
    public GameObject mapFps1;
    public GameObject rankFps1;
    public Transform wpBtn;
    public Transform shopBtn;
    public Transform setBtn;
    public Transform mapBtn;
    public Transform rankBtn;
    /// <summary>
    /// Tab markers indexed by panel: 0 level/map, 1 weapons, 2 shop, 3 rank, 4 settings;
    /// ShowSelectedTab turns on exactly one of them.
    /// </summary>
    public Transform[] selectedTab;
    public UILabel coins;

    /// <summary>
    /// One entry per map, in the same order as GameR.mapManager.GetMapByIndex; each entry's parent
    /// must have a "lock COIN" child with a "Result" label.
    /// </summary>
    public Transform[] maps;

    /// <summary>
    /// Mode highlight objects chosen by ShowMode: index 0 competitive, 1 bomb, 2 hostage.
    /// </summary>
    public Transform[] selectModes;

    public Transform[] modes;

    public UILabel wpName;
    public UISprite weapon;
    public UILabel power;
    public UILabel frate;
    public UILabel price;
    public GameObject buyBtn;
    public GameObject buyClipBtn;
    public UILabel clipPrice;
    public GameObject equipBtn;
    public GameObject equip;
    public UILabel clips;
    /// <summary>
    /// Weapon list rows, where row i shows weapon i; each row needs "Name", "Price" (holding a
    /// "Price" label) and "lock" children.
    /// </summary>
    public Transform[] wpList;
    /// <summary>
    /// Ratio of the weapon widget's size to the "1AK47" sprite's pixel size, used by ShowWp to draw
    /// every weapon sprite at the same scale.
    /// </summary>
    private float wpScaleX;
    private float wpScaleY;

    public UISlider smoothSpeedSlider;
    public UILabel smoothSpeedLabel;
    public UISlider sensitivity;
    public UILabel sensitivityValue;
    public UILabel defense;
    public UILabel input;
    /// <summary>
    /// ShowRank writes four entries into this array and into customModes and hostageModes, so each
    /// must hold at least four labels.
    /// </summary>
    public UILabel[] levelModes;
    public UILabel[] customModes;
    public UILabel[] hostageModes;
    public GameObject wVFreeCoinsBtn;
    /// <summary>
    /// Zero-based index of the weapon shown in the detail area, set from the number in a "WeaponW"
    /// button name minus one.
    /// </summary>
    private int curWp;

    public Transform level;
    public Transform lr;
    public Transform gangsterAndAiSet;
    public UILabel modeDesc;
    /// <summary>
    /// Zero-based page of the level grid; a level button's number is offset by levelCount times
    /// this value.
    /// </summary>
    private int curPage;
    public UILabel eCount;
    public UISlider eAiSlider;
    public UISlider slider;

    private static Dictionary<string, int> lw;
    /// <summary>
    /// Number of level buttons on one page ("Level1" to "Level9"), also used as the page stride.
    /// </summary>
    private int levelCount = 9;
    /// <summary>
    /// Level highlighted in the grid; in ShowMapsInfo it comes either from the highest unlocked
    /// level or from the mode manager's stored selection.
    /// </summary>
    private int curSelectLevel = 1;

    void Start()
    {
        // Computed from a fixed reference sprite before any weapon is shown; ShowWp depends on
        // these ratios, so Start must run before the first ShowWp.
        wpScaleX = weapon.localSize.x / weapon.atlas.GetSprite("1AK47").width;
        wpScaleY = weapon.localSize.y / weapon.atlas.GetSprite("1AK47").height;
        storeScript = this;
        // The store starts hidden and is opened by one of the Show methods.
        HideAll();
    }


    void Update()
    {

    }

    /// <summary>
    /// Refreshes only the coin label, for callers that change the coin count from outside this
    /// screen.
    /// </summary>
    public void updateStoreFps1()
    {
        coins.text = "" + PlayerRManager.player.coins;
    }
    /// <summary>
    /// Handles every store button, using the clicked object's name to decide the action. Most
    /// branches end by redrawing the affected panel. The click sound plays at the end unless a
    /// branch returns early or turns soundOn off because it plays its own sound.
    /// </summary>
    public void OnClick()
    {

        // While a scene is loading, all store input is ignored.
        if (GameR.gameState == GameState.PROGRESS)
        {
            return;
        }

        bool soundOn = true;

        string name = UIButton.current.gameObject.name;

        // Takes the highest of three values across five maps: 30 percent of the CWin value left by
        // getCTJ (truncated), the bomb mode level and the hostage mode level. For example, a CWin
        // of 10 gives 3, which loses to a bomb level of 5.
        if (name == "ACBtn")
        {
            int wins = 0;
            for(int i=0;i<5;i++)
            {
                // getCTJ takes a one-based map number and updates CWin, which is read right after;
                // the mode level getters take the zero-based i.
                PlayerRManager.player.getCTJ(i + 1);
                if(wins<PlayerRManager.player.CWin*0.3f)
                {
                    wins = (int)(PlayerRManager.player.CWin * 0.3f);
                }
                int breakbomb = GameR.modeManager.getBombBreakModeLevel(i);
                if (wins < breakbomb)
                {
                    wins = breakbomb;

                }
                int rescue = GameR.modeManager.getHostageRescueModeLevel(i);
                if (wins < rescue)
                {
                    wins = rescue;

                }
            }
            U3dCallAndroid.ShowAchievementsRequested(wins);
        }
        else if (name == "DHModeBtn")
        {

        }
        else if (name == "ExitBtn")
        {
            HideAll();
            MenuFps1.menuScript.ShowMenu();
        }
        else if (name == "weaponBtn")
        {
            ShowWp();
        }
        else if (name == "ShopBtn")
        {
            ShowShop();
        }
        else if (name == "LevelBtn")
        {
            ShowLevel(false);
        }
        else if (name == "SettingBtn")
        {
            ShowSetting();
        }
        else if (name == "rankBtn")
        {
            ShowRank();
        }
        else if (name == "CoinsBtn")
        {
            ShowShop();
        }
        else if (name == "FreeCoinsBtn")
        {
            // In the Windows editor this adds 10,000,000 coins and returns before the click sound;
            // on other platforms it shows an offer from the ad SDK.
            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                PlayerRManager.player.setCoins(PlayerRManager.player.coins + 10000000);
                return;
            }
            TapjoyAds.tapJoyAds.ShowOffer();
        }
        else if (name == "WVFreeCoinsBtn")
        {
            Chartboost.showRewardedVideo(CBLocation.Default);

        }
        else if (name == "PlayBtn")
        {
            GameMode curMode = GameR.modeManager.curMode;

            // Hostage rescue first opens the level info panel; other modes start loading the map
            // at once.
            if (curMode == GameMode.HostageRescue)
            {
                LevelInfoFps1.levelInfoFps1.ShowLevelInfo(true);

            }
            else
            {
                // StartCoroutine runs loadScene up to its yield right away, so GameR.async is set
                // before ShowProgressUI switches to PROGRESS and OnGUI starts reading it.
                StartCoroutine(loadScene());
                ShowProgressUI();
            }

   
        }
        else if (name == "mission01")
        {
            // Map indices passed to SetCurMapIndex are one-based, while GetMapByIndex is
            // zero-based; the first two missions open without a lock check.
            GameR.mapManager.SetCurMapIndex(1);
            ShowLevel(false);
        }
        else if (name == "mission02")
        {
            GameR.mapManager.SetCurMapIndex(2);
            ShowLevel(false);
        }
        else if (name == "mission03")
        {
            // Mission 3 checks map at zero-based index 2. If it is locked, it is bought for one
            // unit at map.price, and a positive return from Shop.Buy unlocks it and selects it.
            MapR map = GameR.mapManager.GetMapByIndex(2);
            if (map.active)
            {
                GameR.mapManager.SetCurMapIndex(3);
                ShowLevel(false);
            }
            else
            {
                if (Shop.Buy(1, map.price) > 0)
                {
                    GameR.mapManager.SetCurMapIndex(3);
                    map.setActive(true);
                    ShowLevel(false);
                }
            }
        }
        else if (name == "mission04")
        {
            // Same lock-or-buy flow as mission 3, for zero-based map 3 and one-based index 4.
            MapR map = GameR.mapManager.GetMapByIndex(3);
            if (map.active)
            {
                GameR.mapManager.SetCurMapIndex(4);
                ShowLevel(false);
            }
            else
            {
                if (Shop.Buy(1, map.price) > 0)
                {
                    GameR.mapManager.SetCurMapIndex(4);
                    map.setActive(true);
                    ShowLevel(false);
                }
            }
        }
        else if (name == "mission05")
        {
            // Same lock-or-buy flow, for zero-based map 4 and one-based index 5.
            MapR map = GameR.mapManager.GetMapByIndex(4);
            if (map.active)
            {
                GameR.mapManager.SetCurMapIndex(5);
                ShowLevel(false);
            }
            else
            {
                if (Shop.Buy(1, map.price) > 0)
                {
                    GameR.mapManager.SetCurMapIndex(5);
                    map.setActive(true);
                    ShowLevel(false);
                }
            }
        }
        else if (name == "PreBtn")
        {
            // Page 0 is the first page, so Previous does nothing there; Next has no matching check
            // here.
            if(curPage<=0)
            {
                return;
            }
            curPage--;
            ShowLevel(false);
        }
        else if (name == "NextBtn")
        {
            curPage++;
            ShowLevel(false);
        }
        else if (name == "BuyBtn")
        {
            // The buy sound plays on every press, even when the purchase fails, so the generic
            // click sound is turned off.
            soundOn = false;
            GameSoundResR.gameSoundRes.PlayBuyBullet();
            WeaponR weapon = GameR.weaponManager.GetWeapon(curWp);
            // A successful buy unlocks the weapon and equips it at once, then redraws the weapon
            // panel.
            if (Shop.Buy(1, weapon.price) > 0)
            {
                weapon.setActive(true, false);
                GameR.weaponManager.EquipeGun(curWp);
                ShowWp();
            }
        }
        else if (name == "BuyClipBtn")
        {
            WeaponR weapon = GameR.weaponManager.GetWeapon(curWp);
            // Clips can be bought only for an owned weapon; otherwise a message is shown and the
            // method returns without the click sound.
            if (!weapon.active)
            {
                ShowMessage.msg.showMsg(GameStringR.cantBuyBullet);
                return;
            }
            int clipPrice = weapon.getClipPrice();
            // Asks for five clips at getClipPrice each and adds whatever positive count Shop.Buy
            // returns to the weapon's clips.
            int num = Shop.Buy(5, clipPrice);
            if (num > 0)
            {
                weapon.setClips(weapon.clips + num, false);
                ShowWp();
                GameR.gameSoundRes.PlayBuyBullet();
            }
        }
        else if (name == "EquipBtn")
        {
            soundOn = false;
            GameSoundResR.gameSoundRes.PlayEquip();
            GameR.weaponManager.EquipeGun(curWp);
            ShowWp();
        }
        else if (name == "Upgrade")
        {
            // input.text must hold an integer; int.Parse throws on any other text. The amount is
            // bought at a unit price of 1 and the count returned is added to defense.
            int amount = int.Parse(input.text);
            if (amount > 0)
            {

                int num = Shop.Buy(amount, 1);
                if (num > 0)
                {
                    PlayerRManager.player.setDefense(PlayerRManager.player.defense + num);
                    ShowSetting();
                }
            }
        }
        else if (name == "02BreakBombBtn")
        {
            GameR.modeManager.setCurMode(GameMode.BreakBomb);
            ShowLevel(false);
        }
        else if (name == "03RescueHostageBtn")
        {
            GameR.modeManager.setCurMode(GameMode.HostageRescue);
            ShowLevel(false);
        }
        else if (name == "01CompetitiveBtn")
        {
            GameR.modeManager.setCurMode(GameMode.CompetitiveMode);
            ShowLevel(false);
        }
        else if (name == "Add")
        {
            // Adjusts the static enemy count used by the competitive mode; the label is rewritten
            // directly rather than by redrawing the panel.
            GangsterQModeManager.eCount++;
            eCount.text = "" + GangsterQModeManager.eCount;


        }
        else if (name == "Reduce")
        {
            // Keeps the count at 2 or more: at 2 the check returns early, so 3 is the lowest value
            // that can be reduced.
            if (GangsterQModeManager.eCount < 2 + 1)
            {
                return;
            }
            GangsterQModeManager.eCount--;
            eCount.text = "" + GangsterQModeManager.eCount;
        }
        else if (name == "Map1Mode1")
        {
            // The map number comes from the parent object's name: a parent named "Map3" gives 3.
            // The bomb leaderboard uses mapIndex as its second argument, with the mode level read
            // at mapIndex minus one.
            int mapIndex = int.Parse(UIButton.current.transform.parent.name.Replace("Map", ""));
            U3dCallAndroid.ShowLeaderboardsRequested(GameR.modeManager.getBombBreakModeLevel(mapIndex - 1), mapIndex);

        }
        else if (name == "Map1Mode2")
        {
            int mapIndex = int.Parse(UIButton.current.transform.parent.name.Replace("Map", ""));
            PlayerRManager.player.getCTJ(mapIndex);
            // The second argument is offset by 4 here and by 8 in the next branch, so parent
            // "Map3" gives 3, 7 and 11 for the three modes.
            U3dCallAndroid.ShowLeaderboardsRequested(PlayerRManager.player.CWin, 4 + mapIndex);
        }
        else if (name == "Map1Mode3")
        {
            int mapIndex = int.Parse(UIButton.current.transform.parent.name.Replace("Map", ""));
            U3dCallAndroid.ShowLeaderboardsRequested(GameR.modeManager.getHostageRescueModeLevel(mapIndex - 1), 8 + mapIndex);
        }
        else
        {
            if (name.StartsWith("Level"))
            {
                // Turns a slot button into an absolute level number: "Level4" on page 2 gives 4 +
                // 9 * 2 = 22.
                int level = int.Parse(name.Replace("Level", "")) + levelCount * curPage;
                Debug.Log("level:" + level);

                int modelevel = 1;

                // modelevel is the highest unlocked level for the current map in bomb and hostage
                // modes; competitive mode keeps the default of 1.
                switch (GameR.modeManager.curMode)
                {
                    case GameMode.BreakBomb:
                        modelevel = GameR.modeManager.getBombBreakModeLevel(GameR.mapManager.curMapIndex - 1);
                        break;
                    case GameMode.HostageRescue:
                        modelevel = GameR.modeManager.getHostageRescueModeLevel(GameR.mapManager.curMapIndex - 1);
                        break;
                    case GameMode.CompetitiveMode:
                        break;
                }

                // Locked levels are ignored. An unlocked level is stored as the mode's selection
                // and the grid is redrawn with true, so that selection is kept and not reset.
                if (level <= modelevel)
                {
                    switch (GameR.modeManager.curMode)
                    {
                        case GameMode.BreakBomb:
                            BreakBombModeManager.curSelectLevel = level;
                            break;
                        case GameMode.HostageRescue:
                            HostageRescueModeManager.curSelectLevel = level;
                            break;
                        case GameMode.CompetitiveMode:
                            break;
                    }
                    ShowLevel(true);
                }

            }
            else if (name.StartsWith("WeaponW"))
            {
                // Button "WeaponW1" selects weapon index 0.
                curWp = int.Parse(name.Replace("WeaponW", "")) - 1;
                ShowWp();
            }
        }

        if (soundOn)
        {
            GameSoundResR.gameSoundRes.ButtonClick();
        }
    }

    /// <summary>
    /// Turns on the marker whose index matches tabIndex and turns off the others; an index out of
    /// range leaves every marker off.
    /// </summary>
    void ShowSelectedTab(int tabIndex)
    {

        for (var i = 0; i < selectedTab.Length; i++)
        {
            if (i == tabIndex)
            {
                selectedTab[i].gameObject.SetActive(true);
            }
            else
            {
                selectedTab[i].gameObject.SetActive(false);
            }
        }

    }
    /// <summary>
    /// Shows the weapon panel for curWp. Owned weapons get the clip purchase and equip controls,
    /// locked ones get the price and buy button. Then every list row is refreshed with its name,
    /// its price if locked, and a marker on the selected row.
    /// </summary>
    public void ShowWp()
    {

        GameR.gameState = GameState.STORE1;
        storeFps1.SetActive(true);
        wpFps1.SetActive(true);
        shopFps1.SetActive(false);
        setFps1.SetActive(false);
        mapFps1.SetActive(false);
        rankFps1.SetActive(false);

        ShowSelectedTab(1);

        WeaponR weapon = GameR.weaponManager.GetWeapon(curWp);
        wpName.text = "" + weapon.name;
        this.weapon.spriteName = weapon.spriteName;
        power.text = "" + weapon.attackPower;
        frate.text = "" + weapon.FRATES;
        clips.text = "" + weapon.clips;
        // Scales the sprite's own pixel size by the ratios from Start, so weapon images of
        // different sizes keep the same proportions.
        this.weapon.width = (int)(wpScaleX * this.weapon.atlas.GetSprite(this.weapon.spriteName).width);
        this.weapon.height = (int)(wpScaleY * this.weapon.atlas.GetSprite(this.weapon.spriteName).height);

        if (weapon.active)
        {
            buyBtn.gameObject.SetActive(false);
            price.gameObject.SetActive(false);
            buyClipBtn.SetActive(true);
            // The label shows the price of five clips from the clipPrice field, matching the five
            // clips requested in the BuyClipBtn branch.
            clipPrice.text = "" + (weapon.clipPrice * 5);

            if (GameR.weaponManager.CheckCurGunEquiped(curWp))
            {
                equip.SetActive(true);
                equipBtn.SetActive(false);
            }
            else
            {
                equip.SetActive(false);
                equipBtn.SetActive(true);
            }
        }
        else
        {
            buyClipBtn.SetActive(false);
            buyBtn.SetActive(true);
            price.text = "" + weapon.price;
            price.gameObject.SetActive(true);
            equip.SetActive(false);
            equipBtn.SetActive(false);
        }


        for (var i = 0; i < wpList.Length; i++)
        {
            // The local weapon variable is reused for each row, so the detail fields above must be
            // filled before this loop.
            weapon = GameR.weaponManager.GetWeapon(i);

            UILabel wpName = wpList[i].FindChild("Name").GetComponent<UILabel>();
            wpName.text = weapon.name;

            Transform wpPrice = wpList[i].FindChild("Price");
            UILabel wpPrce = wpPrice.FindChild("Price").GetComponent<UILabel>();
            if (weapon.active)
            {
                wpPrice.gameObject.SetActive(false);
            }
            else
            {
                wpPrce.text = "" + weapon.price;
                wpPrice.gameObject.SetActive(true);
            }


            Transform wpLock = wpList[i].FindChild("lock");
  

            // The "lock" child is shown only on the row of the currently selected weapon.
            if (curWp == i)
            {
                wpLock.gameObject.SetActive(true);
            }
            else
            {
                wpLock.gameObject.SetActive(false);
            }
        }


        coins.text = "" + PlayerRManager.player.coins;
    }

  
    /// <summary>
    /// Shows the rank panel with the bomb level, hostage level and CWin for the first four maps;
    /// getCTJ takes the one-based map number.
    /// </summary>
    public void ShowRank()
    {
        GameR.gameState = GameState.STORE1;
        storeFps1.SetActive(true);
        wpFps1.SetActive(false);
        shopFps1.SetActive(false);
        setFps1.SetActive(false);
        mapFps1.SetActive(false);
        rankFps1.SetActive(true);

        ShowSelectedTab(3);
        for(int i=0;i<4;i++)
        {
            levelModes[i].text =""+ GameR.modeManager.getBombBreakModeLevel(i);
            hostageModes[i].text =""+ GameR.modeManager.getHostageRescueModeLevel(i);
            PlayerRManager.player.getCTJ(i + 1);
            customModes[i].text = ""+PlayerRManager.player.CWin;
        }
    }
    /// <summary>
    /// Shows the shop panel, with the rewarded-video coins button visible only when the SDK reports
    /// a video ready.
    /// </summary>
    public void ShowShop()
    {
        GameR.gameState = GameState.SHOP;
        storeFps1.SetActive(true);
        wpFps1.SetActive(false);
        shopFps1.SetActive(true);
        setFps1.SetActive(false);
        mapFps1.SetActive(false);
        rankFps1.SetActive(false);

        ShowSelectedTab(2);

        if (Chartboost.hasRewardedVideo(CBLocation.Default))
        {
            wVFreeCoinsBtn.SetActive(true);
        }
        else
        {
            wVFreeCoinsBtn.SetActive(false);
        }


        coins.text = "" + PlayerRManager.player.coins;
    }

    /// <summary>
    /// Same one-of-many toggle as ShowSelectedTab, over the mode highlights.
    /// </summary>
    void ShowSelectedMode(int modeIndex)
    {
        for(var i=0;i<selectModes.Length;i++)
        {
            if(i==modeIndex)
            {
                selectModes[i].gameObject.SetActive(true);
            }
            else
            {
                selectModes[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Picks the mode highlight and the caption; bomb and hostage modes choose a level, while
    /// competitive mode sets the enemy count and AI.
    /// </summary>
    public void ShowMode()
    {
        switch (GameR.modeManager.curMode)
        {
            case GameMode.BreakBomb:
                ShowSelectedMode(1);
                modeDesc.text = "CHOOSE LEVEL";
                break;
            case GameMode.HostageRescue:
                modeDesc.text = "CHOOSE LEVEL";
                ShowSelectedMode(2);
                break;
            case GameMode.CompetitiveMode:
                modeDesc.text = "SET COUNT AND AI";
                ShowSelectedMode(0);
                break;
        }
    }
    /// <summary>
    /// Shows the level/map panel. bSelectedLevel tells ShowMapsInfo whether to keep the mode's
    /// stored level selection (true) or reset it to the highest unlocked level (false).
    /// </summary>
    public void ShowLevel(bool bSelectedLevel)
    {
        ShowMode();
        GameR.gameState = GameState.STORE2;
        storeFps1.SetActive(true);
        wpFps1.SetActive(false);
        shopFps1.SetActive(false);
        setFps1.SetActive(false);
        mapFps1.SetActive(true);
        rankFps1.SetActive(false);



        ShowSelectedTab(0);

        for (int i = 0; i < maps.Length; i++)
        {
            // curMapIndex is one-based, so map entry i is shown when the index equals i + 1.
            if (GameR.mapManager.curMapIndex == i + 1)
            {
                maps[i].gameObject.SetActive(true);
            }
            else
            {
                maps[i].gameObject.SetActive(false);
            }

            MapR map = GameR.mapManager.GetMapByIndex(i);
            // Locked maps show their price on the "lock COIN" overlay.
            Transform wpLock = maps[i].parent.FindChild("lock COIN");
            if (!map.active)
            {
                wpLock.gameObject.SetActive(true);
                UILabel price = wpLock.FindChild("Result").GetComponent<UILabel>();
                price.text = "" + map.price;
            }
            else
            {
                wpLock.gameObject.SetActive(false);
            }
        }

        // Bomb and hostage modes show the paged level grid; competitive mode hides it and shows
        // the enemy count and AI controls.
        switch (GameR.modeManager.curMode)
        {
            case GameMode.HostageRescue:
            case GameMode.BreakBomb:
                gangsterAndAiSet.gameObject.SetActive(false);
                lr.gameObject.SetActive(true);
                level.gameObject.SetActive(true);
                ShowMapsInfo(bSelectedLevel);
                break;
            case GameMode.CompetitiveMode:
                gangsterAndAiSet.gameObject.SetActive(true);
                level.gameObject.SetActive(false);
                lr.gameObject.SetActive(false);
                ShowAiAndECount();
                break;
        }

        coins.text = "" + PlayerRManager.player.coins;
    }

    /// <summary>
    /// Fills the nine slots of the current page. A slot's level is curPage * 9 + slot + 1, so slot
    /// index 0 on page 1 is level 10. Unlocked levels are green and show their earned stars, locked
    /// ones are grey with no stars, and the selected level is recolored orange last.
    /// </summary>
    void ShowMapsInfo(bool bSelectedLevel)
    {
        for (int i = 0; i < levelCount; i++)
        {

            int levelNum = curPage * levelCount + i + 1;

            UILabel num = level.FindChild("Level" + (i + 1)).FindChild("Num1").GetComponent<UILabel>();
            num.text = "" + levelNum;
            UISprite bg = level.FindChild("Level" + (i + 1)).FindChild("Background").GetComponent<UISprite>();
            Transform oneStar = level.FindChild("Level" + (i + 1)).FindChild("Stars1");
            Transform twoStar = level.FindChild("Level" + (i + 1)).FindChild("Stars2");
            Transform thrStar = level.FindChild("Level" + (i + 1)).FindChild("Stars3");

            int modelevel = 1;
            switch (GameR.modeManager.curMode)
            {
                case GameMode.BreakBomb:
                    modelevel = GameR.modeManager.getBombBreakModeLevel(GameR.mapManager.curMapIndex - 1);
                    break;
                case GameMode.HostageRescue:
                    modelevel = GameR.modeManager.getHostageRescueModeLevel(GameR.mapManager.curMapIndex - 1);
                    break;
                case GameMode.CompetitiveMode:
                    break;
            }
            Debug.Log("modelevelmodelevelmodelevelmodelevelmodelevel:" + modelevel);
            if (modelevel >= levelNum)
            {
                //解锁的关卡
                bg.color = new Color(0.2196078f, 1, 0.2196078f, 0.8588235f);

                int starNum = GameR.modeManager.getStars(GameR.modeManager.curMode, GameR.mapManager.curMapIndex - 1, levelNum);
                // Only star counts 0 to 3 are handled; any other value leaves the star objects as
                // they were.
                switch (starNum)
                {
                    case 0:
                        oneStar.gameObject.SetActive(false);
                        twoStar.gameObject.SetActive(false);
                        thrStar.gameObject.SetActive(false);
                        break;
                    case 1:
                        oneStar.gameObject.SetActive(true);
                        twoStar.gameObject.SetActive(false);
                        thrStar.gameObject.SetActive(false);
                        break;
                    case 2:
                        oneStar.gameObject.SetActive(true);
                        twoStar.gameObject.SetActive(true);
                        thrStar.gameObject.SetActive(false);
                        break;
                    case 3:
                        oneStar.gameObject.SetActive(true);
                        twoStar.gameObject.SetActive(true);
                        thrStar.gameObject.SetActive(true);
                        break;
                }
            }
            else
            {
                bg.color = new Color(0.21960784f, 0.21960784f, 0.21960784f, 0.8588235f);
                oneStar.gameObject.SetActive(false);
                twoStar.gameObject.SetActive(false);
                thrStar.gameObject.SetActive(false);

                Debug.Log("LevelLock");
            }
            // With false, the selection becomes the highest unlocked level and is written back to
            // the mode manager. This runs once per slot with the same value, so the result is the
            // same as running it once.
            if (!bSelectedLevel)
            {
                curSelectLevel = modelevel;
                switch (GameR.modeManager.curMode)
                {
                    case GameMode.BreakBomb:
                        BreakBombModeManager.curSelectLevel = curSelectLevel;
                        break;
                    case GameMode.HostageRescue:
                        HostageRescueModeManager.curSelectLevel = curSelectLevel;
                        break;
                    case GameMode.CompetitiveMode:
                        break;
                }
            }
            else
            {

                switch (GameR.modeManager.curMode)
                {
                    case GameMode.BreakBomb:
                        curSelectLevel = BreakBombModeManager.curSelectLevel;
                        break;
                    case GameMode.HostageRescue:
                        curSelectLevel = HostageRescueModeManager.curSelectLevel;
                        break;
                    case GameMode.CompetitiveMode:
                        break;
                }
            }
            Debug.Log("curSelectLevelcurSelectLevelcurSelectLevelcurSelectLevel:" + curSelectLevel);
            // Checked after the unlocked or locked coloring, so the selection color replaces it.
            if (curSelectLevel == levelNum)
            {
                bg.color = new Color(1f, 0.7490196f, 0f, 0.8588235f);
            }


        }
    }
    /// <summary>
    /// Shows the settings panel. Each slider position is derived from its stored value by value *
    /// 0.5 - 0.1, the inverse of the change handlers below: a sensitivity of 1.0 puts the slider at
    /// 0.4.
    /// </summary>
    public  void ShowSetting()
    {
        GameR.gameState = GameState.STORE3;
        storeFps1.SetActive(true);
        wpFps1.SetActive(false);
        shopFps1.SetActive(false);
        mapFps1.SetActive(false);
        rankFps1.SetActive(false);
        sensitivity.value = GameR.sensitivityValue * 0.5f - 0.1f;
        sensitivityValue.text = "Adjust Sensitivity:" + GameR.sensitivityValue;
        defense.text = "Defense:" + PlayerRManager.player.defense;
        smoothSpeedSlider.value = GameR.smoothSpeed * 0.5f - 0.1f;
        smoothSpeedLabel.text = "Smooth Speed:" + GameR.smoothSpeed;
        setFps1.SetActive(true);
        ShowSelectedTab(4);

    }

    public void SensitivityChange()
    {
        // Inverse of the mapping in ShowSetting: slider 0.4 gives (0.4 + 0.1) * 2 = 1.0, and a
        // slider range of 0 to 1 gives 0.2 to 2.2.
        GameR.sensitivityValue = (sensitivity.value + 0.1f) * 2;
        sensitivityValue.text = "Adjust Sensitivity:" + GameR.sensitivityValue.ToString("0.00");
    }

    public void SmoothSpeedChange()
    {
        // Uses the same mapping as sensitivity: slider 0 gives 0.2 and slider 1 gives 2.2.
        GameR.smoothSpeed = (smoothSpeedSlider.value + 0.1f) * 2;
        smoothSpeedLabel.text = "Smooth Speed:" + GameR.smoothSpeed.ToString("0.00");
    }

    void HideAll()
    {
        storeFps1.SetActive(false);
        wpFps1.SetActive(false);
        shopFps1.SetActive(false);
        setFps1.SetActive(false);
        mapFps1.SetActive(false);
        rankFps1.SetActive(false);
    }


    /// <summary>
    /// Builds the scene name from the current map and starts loading it with activation held back.
    /// The scene therefore loads but does not replace the menu until CompleteSlider allows it.
    /// </summary>
    IEnumerator loadScene()
    {
        LScene = "map" + GameR.mapManager.curMapIndex;
        Debug.Log(LScene);
        GameR.async = Application.LoadLevelAsync(LScene);
        GameR.async.allowSceneActivation = false;
        yield return GameR.async;
    }

    public void ShowAiAndECount()
    {
        eCount.text = "" + GangsterQModeManager.eCount;
        // The AI level is stored as 0 to 100 and shown on a slider from 0 to 1, so 45 becomes
        // 0.45.
        eAiSlider.value = GangsterQModeManager.ai / 100f;
    }

    public void AiSliderChange()
    {
        // Truncates back to an integer: a slider at 0.456 stores 45.
        GangsterQModeManager.ai = (int)(eAiSlider.value * 100);
    }


    void OnGUI()
    {

        // Polls the load only in the PROGRESS state. Unity holds progress at 0.9 while activation
        // is disallowed, so reaching 0.9 fills the bar and schedules activation 0.1 seconds later.
        if (GameR.gameState == GameState.PROGRESS)
        {
            slider.value = GameR.async.progress;

            if (GameR.async.progress >= 0.9f || GameR.async.isDone)
            {

                Invoke("CompleteSlider", .1f);
                slider.value = 1f;
            }
        }
    }

    public void CompleteSlider()
    {
        // Lets the scene loaded in loadScene replace the current one.
        GameR.async.allowSceneActivation = true;
    }

    /// <summary>
    /// Pushes the current sensitivity and smooth speed through GameR's setters before leaving the
    /// menu. It then enters PROGRESS, which blocks OnClick and starts the polling in OnGUI, and
    /// shows the progress slider.
    /// </summary>
    public void ShowProgressUI()
    {

        GameR.SetSensitivityValue(GameR.sensitivityValue);
        GameR.SetSmoothSpeed(GameR.smoothSpeed);
        GameR.SetGameState(GameState.PROGRESS);
        slider.gameObject.SetActive(true);


    }
}
