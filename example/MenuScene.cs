// Unity's part for the menu scene "UI2": the objects its scripts' fields and lookups need (scenes are not written;
// this builder puts them in place when the scene loads). Buttons carry BtnClick and a UIButton wired to their handler.
using UnityEngine;

/// <summary>
/// Builds scene UI2's object tree in one static pass. Start and Update are sent only from the
/// engine's frame loop, so every field these builders assign is in place before any of the scripts'
/// Start runs.
/// </summary>
public static class MenuScene
{
	/// <summary>
	/// Button names on the store panel, all wired to StoreBtnResponse. BtnClick records a pressed
	/// object's name, so these names are what tell the tabs apart.
	/// </summary>
	public static readonly string[] StoreTabs = { "TabMap", "Weapon", "Shop", "Defense", "Set", "Back", "Play", "Task", "ACHV", "Rate", "Game1", "GetFreeCoins" };
	/// <summary>
	/// Sets the length of store.wps and the button names LW1 to LW8.
	/// </summary>
	public const int WeaponCount = 8;
	/// <summary>
	/// Number of level buttons, named Level1 to Level12.
	/// </summary>
	public const int LevelCount = 12;

	/// <summary>
	/// A null parent makes a root object; passing active false creates the object hidden.
	/// </summary>
	public static GameObject Obj(string name, Transform parent, bool active = true)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.SetActive(active);
		return go;
	}

	public static T Add<T>(string name, Transform parent) where T : Component
	{
		return Obj(name, parent).AddComponent<T>();
	}

	/// <summary>
	/// BtnClick records this object's name when it is pressed, and the UIButton's EventDelegate
	/// calls the named no-argument method on target, so several buttons can share one handler.
	/// </summary>
	public static GameObject Button(string name, Transform parent, MonoBehaviour target, string method)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<BtnClick>();
		go.AddComponent<UIButton>().onClick.Add(new EventDelegate(target, method));
		return go;
	}

	public static UILabel Label(string name, Transform parent, string text = "")
	{
		UILabel label = Add<UILabel>(name, parent);
		label.text = text;
		return label;
	}

	// What each screen scene holds: the "Games"-tagged GameR with its sounds, purchases and ads; the UI root with ShowMessage.
	public static Transform Common()
	{
		GameObject games = Obj("GameR", null);
		games.tag = "Games";
		// Each clip is named after its field and gets AudioClip's default length.
		GameSoundResR sounds = games.AddComponent<GameSoundResR>();
		sounds.button = new AudioClip("button");
		sounds.equip = new AudioClip("equip");
		sounds.buyBullet = new AudioClip("buyBullet");
		sounds.upgrade = new AudioClip("upgrade");
		sounds.upgrading = new AudioClip("upgrading");
		games.AddComponent<GameR>();
		games.AddComponent<Purchase>();
		games.AddComponent<Ads>();

		Transform root = Obj("UI Root", null).transform;
		ShowMessage message = Add<ShowMessage>("ShowMessage", root);
		message.label = Label("MessageLabel", message.transform);
		message.label.gameObject.SetActive(false);
		return root;
	}

	public static void Build()
	{
		// Common must come first, because it creates the UI root that every other builder parents
		// to.
		Transform root = Common();
		Loading loading = Add<Loading>("Loading", root);
		// Created inactive inside Loading, so it stays hidden until something activates it.
		loading.loadObj = Obj("LoadingPanel", loading.transform, false);

		// BuildStore runs before BuildLevels, which needs the StoreLoading object that BuildStore
		// makes.
		BuildStore(root);
		BuildLevels(root);

		Menu menu = Add<Menu>("Menu", root);
		menu.menuObj = Obj("MenuPanel", menu.transform);
		// All eight menu buttons share MenuBtnResponse.
		foreach (string name in new[] { "Play", "Rate", "Share", "Set", "Exit", "More", "Game1", "GetFreeCoins" })
			Button(name, menu.menuObj.transform, menu, "MenuBtnResponse");

		Exit exit = Add<Exit>("Exit", root);
		exit.exitObj = Obj("ExitPanel", exit.transform);
		exit.ts = exit.exitObj.AddComponent<TweenScale>();
		exit.rate = Obj("Rate", exit.exitObj.transform);
		exit.exit = Obj("Exit", exit.exitObj.transform);
	}

	static void BuildStore(Transform root)
	{
		Store store = Add<Store>("Store", root);
		store.storeObj = Obj("StorePanel", store.transform);
		Transform panel = store.storeObj.transform;
		foreach (string name in StoreTabs) Button(name, panel, store, "StoreBtnResponse");
		store.medical = Label("Medical", panel);
		store.coins = Label("Coins", panel);
		// Placed under root rather than the store panel, and inactive, so BuildLevels can find it
		// there by name.
		store.loading = Obj("StoreLoading", root, false);

		store.map = Obj("MapPanel", panel);
		store.rankScores = new UILabel[4];
		// i runs from 1 to 4 for the names, while the array uses i-1. For example, i=1 gives
		// RankScore1 at rankScores[0] plus buttons Map1 and Rank1, both handled by MapBtnResponse.
		for (int i = 1; i <= 4; i++)
		{
			store.rankScores[i - 1] = Label("RankScore" + i, store.map.transform);
			Button("Map" + i, store.map.transform, store, "MapBtnResponse");
			Button("Rank" + i, store.map.transform, store, "MapBtnResponse");
		}

		store.weapon = Obj("WeaponPanel", panel);
		Transform wp = store.weapon.transform;
		store.wps = new UISprite[WeaponCount];
		for (int i = 0; i < WeaponCount; i++)
		{
			// LW1 maps to wps[0]; the sprite and the child Label sit on the button itself.
			GameObject lw = Button("LW" + (i + 1), wp, store, "WeaponBtnResponse");
			store.wps[i] = lw.AddComponent<UISprite>();
			Label("Label", lw.transform);
		}
		store.selectWpBg = Obj("SelectBg", wp).transform;
		store.selectedWp = Add<UISprite>("SelectedWp", wp);
		store.force = Label("Force", wp);
		store.frate = Label("Frate", wp);
		store.reload = Label("Reload", wp);
		store.clips = Label("Clips", wp);
		store.capacity = Label("Capacity", wp);
		store.wpName = Label("WpName", wp);
		Transform priceBox = Obj("PriceBox", wp).transform;
		store.wpPrice = Label("WpPrice", priceBox);
		// Unlike EquipButton and BuyClipsButton, UnlockButton is not kept in a field, but it still
		// routes to WeaponBtnResponse.
		Button("UnlockButton", priceBox, store, "WeaponBtnResponse");
		store.clipPrice = Label("ClipPrice", wp);
		store.equipBtn = Button("EquipButton", wp, store, "WeaponBtnResponse");
		store.equip = Obj("Equiped", wp);
		store.buyClips = Button("BuyClipsButton", wp, store, "WeaponBtnResponse");

		store.shop = Obj("ShopPanel", panel);
		store.inputCoins = Label("InputCoins", store.shop.transform);
		store.watchAds = Obj("WatchAds", store.shop.transform);
		Button("CoinsButton", store.shop.transform, store, "ShopBtnResponse");
		Button("WatchAdButton", store.shop.transform, store, "ShopBtnResponse");

		store.defense = Obj("DefensePanel", panel);
		Transform def = store.defense.transform;
		store.medicalCount = Label("MedicalCount", def, "1");
		store.medicalPrice = Label("MedicalPrice", def);
		store.defensePoint = Label("DefensePoint", def);
		store.updateToNeed = Label("UpdateToNeed", def);
		foreach (string name in new[] { "Add", "Reduce", "BuyM", "Upgrade" }) Button(name, def, store, "DefenseBtnResponse");

		store.set = Obj("SetPanel", panel);
		store.sensitivity = Add<UISlider>("Sensitivity", store.set.transform);
		store.sensitivityV = Label("SensitivityV", store.set.transform);
		store.smoothSpeedSlider = Add<UISlider>("SmoothSpeed", store.set.transform);
		store.smoothSpeedLabel = Label("SmoothSpeedLabel", store.set.transform);
	}

	static void BuildLevels(Transform root)
	{
		LevelS levels = Add<LevelS>("LevelS", root);
		levels.levelObj = Obj("LevelPanel", levels.transform);
		Transform panel = levels.levelObj.transform;
		levels.map = Add<UISprite>("MapSprite", panel);
		levels.mapName = Label("MapName", panel);
		// Takes Store.storeScript.loading when that static is set, else finds StoreLoading among
		// root's direct children; that lookup works only after BuildStore has run.
		levels.loading = Store.storeScript == null ? root.FindChild("StoreLoading").gameObject : Store.storeScript.loading;
		levels.level = Obj("Levels", panel).transform;
		for (int i = 1; i <= LevelCount; i++)
		{
			// Level1 to Level12 each get a sprite and a child Label, like the weapon buttons.
			GameObject level = Button("Level" + i, levels.level, levels, "LevelBtnResponse");
			level.AddComponent<UISprite>();
			Label("Label", level.transform);
		}
		// Names such as Play, Back and TabMap repeat the store's tab names but route here to
		// LevelBtnResponse.
		foreach (string name in new[] { "Pre", "Next", "Back", "Play", "TabMap", "Weapon", "Shop", "Defense", "Set" })
			Button(name, panel, levels, "LevelBtnResponse");
	}
}
