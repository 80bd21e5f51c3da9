// The Fps1 screens' scene: the objects the fields and FindChild lookups of MenuFps1, StoreFps1, LevelInfoFps1, ExitFps1
// and PlayRateFps1 need. A button's UIButton runs its script's handler; the script sits on another object.
using UnityEngine;
using UnityHost;
using static MenuScene;

public static class Fps1Scene
{
	/// <summary>
	/// gameSoundRes is set from the Games object by hand before World.Frame, as NextScene does for
	/// game scenes.
	/// </summary>
	public static void Load()
	{
		World.RegisterScene(1, "Fps1", Build);
		World.LoadScene("Fps1");
		GameR.gameSoundRes = GameObject.FindGameObjectWithTag("Games").GetComponent<GameSoundResR>();
		World.Frame();
	}

	/// <summary>
	/// Each name becomes a child button of panel, and every one of them calls target's OnClick.
	/// </summary>
	static void Buttons(GameObject panel, MonoBehaviour target, params string[] names)
	{
		foreach (string name in names) Button(name, panel.transform, target, "OnClick");
	}

	/// <summary>
	/// Makes n children named name0 to name(n-1) and returns their transforms in index order.
	/// </summary>
	static Transform[] Marks(string name, Transform parent, int n)
	{
		Transform[] marks = new Transform[n];
		for (int i = 0; i < n; i++) marks[i] = Obj(name + i, parent).transform;
		return marks;
	}

	/// <summary>
	/// Always makes four labels, name0 to name3, in order.
	/// </summary>
	static UILabel[] Labels(string name, Transform parent)
	{
		UILabel[] labels = new UILabel[4];
		for (int i = 0; i < 4; i++) labels[i] = Label(name + i, parent);
		return labels;
	}

	public static void Build()
	{
		// Every screen below hangs under the transform that Common returns.
		Transform root = Common();

		MenuFps1 menu = Add<MenuFps1>("MenuFps1", root);
		menu.menuFps1 = Obj("Menu", menu.transform);
		Buttons(menu.menuFps1, menu, "PlayBtn", "ShopBtn", "SettingBtn", "MoreBtn", "ExitBtn", "ShareBtn", "RateBtn");

		StoreFps1 store = Add<StoreFps1>("StoreFps1", root);
		store.storeFps1 = Obj("Store", store.transform);
		Transform p = store.storeFps1.transform;
		Buttons(store.storeFps1, store, "ExitBtn", "weaponBtn", "ShopBtn", "LevelBtn", "SettingBtn", "rankBtn", "CoinsBtn", "ACBtn", "PlayBtn");
		// The five tab marks sit on the Store panel beside its buttons.
		store.selectedTab = Marks("Tab", p, 5);
		store.coins = Label("Coins", p);
		store.slider = Add<UISlider>("Progress", p);
		// The progress slider starts hidden.
		store.slider.gameObject.SetActive(false);

		store.mapFps1 = Obj("Maps", p);
		Transform m = store.mapFps1.transform;
		store.maps = new Transform[5];
		// Makes mission01 to mission05. Each one gets a Chosen child, kept in maps[i], and a lock
		// COIN child that holds a Result label.
		for (int i = 0; i < 5; i++)
		{
			Transform mission = Button("mission0" + (i + 1), m, store, "OnClick").transform;
			store.maps[i] = Obj("Chosen", mission).transform;
			Label("Result", Obj("lock COIN", mission).transform);
		}
		Buttons(store.mapFps1, store, "01CompetitiveBtn", "02BreakBombBtn", "03RescueHostageBtn");
		store.selectModes = Marks("Mode", m, 3);
		store.modeDesc = Label("ModeDesc", m);
		store.level = Obj("Levels", m).transform;
		// Makes nine level slots, Level1 to Level9, each with a Num1 label, a Background sprite
		// and the children Stars1 to Stars3.
		for (int i = 1; i <= 9; i++)
		{
			Transform level = Button("Level" + i, store.level, store, "OnClick").transform;
			Label("Num1", level);
			Add<UISprite>("Background", level);
			for (int k = 1; k <= 3; k++) Obj("Stars" + k, level);
		}
		store.lr = Obj("LR", m).transform;
		Buttons(store.lr.gameObject, store, "PreBtn", "NextBtn");
		store.gangsterAndAiSet = Obj("AiSet", m).transform;
		Buttons(store.gangsterAndAiSet.gameObject, store, "Add", "Reduce");
		store.eCount = Label("ECount", store.gangsterAndAiSet);
		store.eAiSlider = Add<UISlider>("AiSlider", store.gangsterAndAiSet);

		store.wpFps1 = Obj("Weapons", p);
		Transform w = store.wpFps1.transform;
		store.weapon = Add<UISprite>("Gun", w);
		// The gun sprite's atlas is a separate object under root, not under the weapon panel.
		store.weapon.atlas = Add<UIAtlas>("Atlas", root);
		store.wpName = Label("Name", w);
		store.power = Label("Power", w);
		store.frate = Label("Frate", w);
		store.clips = Label("Clips", w);
		store.price = Label("Price", w);
		store.clipPrice = Label("ClipPrice", w);
		store.buyBtn = Button("BuyBtn", w, store, "OnClick");
		store.buyClipBtn = Button("BuyClipBtn", w, store, "OnClick");
		store.equipBtn = Button("EquipBtn", w, store, "OnClick");
		store.equip = Obj("Equiped", w);
		// Makes eight entries, WeaponW1 to WeaponW8, each a button with a Name label, a Price
		// label nested in a Price object, a Sprite and a lock child.
		store.wpList = new Transform[8];
		for (int i = 0; i < 8; i++)
		{
			Transform wp = store.wpList[i] = Button("WeaponW" + (i + 1), w, store, "OnClick").transform;
			Label("Name", wp);
			Label("Price", Obj("Price", wp).transform);
			Add<UISprite>("Sprite", wp);
			Obj("lock", wp);
		}

		store.shopFps1 = Obj("Shop", p);
		Buttons(store.shopFps1, store, "FreeCoinsBtn");
		store.wVFreeCoinsBtn = Button("WVFreeCoinsBtn", store.shopFps1.transform, store, "OnClick");

		store.setFps1 = Obj("Setting", p);
		Transform s = store.setFps1.transform;
		store.sensitivity = Add<UISlider>("Sensitivity", s);
		store.sensitivityValue = Label("SensitivityValue", s);
		store.smoothSpeedSlider = Add<UISlider>("SmoothSpeed", s);
		store.smoothSpeedLabel = Label("SmoothSpeedLabel", s);
		store.defense = Label("Defense", s);
		store.input = Label("Input", s);
		Buttons(store.setFps1, store, "Upgrade");

		store.rankFps1 = Obj("Rank", p);
		Transform r = store.rankFps1.transform;
		// Makes three rows of four labels each, one row per mode.
		store.levelModes = Labels("Bomb", r);
		store.customModes = Labels("Competitive", r);
		store.hostageModes = Labels("Hostage", r);
		// Map1 to Map4 each get buttons named Map1Mode1 to Map1Mode3, the same names under every
		// map, so a button can be told apart only by its parent.
		for (int i = 1; i <= 4; i++) Buttons(Obj("Map" + i, r), store, "Map1Mode1", "Map1Mode2", "Map1Mode3");

		LevelInfoFps1 info = Add<LevelInfoFps1>("LevelInfoFps1", root);
		info.levelInfo = Obj("LevelInfo", info.transform);
		info.task = Label("Task", info.levelInfo.transform);
		info.task2 = Label("Task2", info.levelInfo.transform);
		info.slider = Add<UISlider>("Progress", info.levelInfo.transform);
		Buttons(info.levelInfo, info, "PlayBtn", "CloseBtn");

		ExitFps1 exit = Add<ExitFps1>("ExitFps1", root);
		// The exit and play-rate panels are created inactive, unlike the other panels.
		exit.exitFps1 = Obj("Exit", exit.transform, false);
		Buttons(exit.exitFps1, exit, "Exit", "Rate", "Close");

		PlayRateFps1 rate = Add<PlayRateFps1>("PlayRateFps1", root);
		rate.playRateFps1 = Obj("PlayRate", rate.transform, false);
		// Both play-rate buttons call PlayRateBtnResponse instead of OnClick.
		foreach (string name in new[] { "Close", "Rate" }) Button(name, rate.playRateFps1.transform, rate, "PlayRateBtnResponse");
	}
}
