// Unity's part for a game scene "map1".."map5": the objects its scripts' fields and lookups need. Prefabs are parked,
// active, under an inactive holder: they don't run, their clones do (as a prefab asset's would).
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityHost;
using Xunit;
using static MenuScene;

// Stands in for the scripts of the scene's art that src/ lacks (the gangster model's animations, the player, a bomb,
// a hostage, the gun's holder): it keeps the messages they get.
public class Actor : MonoBehaviour
{
	/// <summary>
	/// Keeps the messages in the order they arrive, so tests can read what the object was sent.
	/// </summary>
	public List<string> got = new List<string>();
	void playAnimByName(string anim) { got.Add(anim); }
	void PlayerdDie() { got.Add("die"); }
	/// <summary>
	/// The force value is dropped, and a hit is recorded only as hurt.
	/// </summary>
	void ApplyDamage(float force) { got.Add("hurt"); }
	void Breaked() { got.Add("Breaked"); }
	void Rescued() { got.Add("Rescued"); }
	void setShoot(bool b) { got.Add("setShoot"); }
	void InsertshellSound() { got.Add("shell"); }
	void BoltpullSound() { got.Add("bolt"); }
}

public static class GameScene
{
	/// <summary>
	/// Each spawn position also gets two hide points, so P0 to P2 go under FreePoint and P3 and P4
	/// go under HidePoint.
	/// </summary>
	public const int FreePoints = 3;

	// Every AudioClip (or AudioClip[]) field gets a clip named after it.
	public static void Clips(Object o)
	{
		// GetFields with no flags returns only public fields. An array field gets a one-element
		// array.
		foreach (FieldInfo f in o.GetType().GetFields())
			if (f.FieldType == typeof(AudioClip)) f.SetValue(o, new AudioClip(f.Name));
			else if (f.FieldType == typeof(AudioClip[])) f.SetValue(o, new[] { new AudioClip(f.Name) });
	}

	static Transform Tagged(string tag, Transform parent = null)
	{
		GameObject go = Obj(tag, parent);
		go.tag = tag;
		return go.transform;
	}

	public static void Build()
	{
		// The Games object carries GameSoundResR, which NextScene and Fps1Scene.Load look up by
		// this tag.
		Clips(Tagged("Games").gameObject.AddComponent<GameSoundResR>());

		// This inactive holder keeps the prefabs from running, while GamePlay is built active at
		// the scene root.
		Transform prefabs = Obj("Prefabs", null, false).transform;
		GameObject play = Obj("GamePlay", null);
		GameResR res = play.AddComponent<GameResR>();
		res.skybox1 = new Material();
		res.lineEf = Add<Move>("Tracer", prefabs).transform;
		res.maps = new GameObject[5];
		for (int m = 0; m < 5; m++) (res.maps[m] = Obj("Map" + (m + 1), prefabs)).tag = "MAP";
		// The weapons array is left empty.
		res.weapons = new GameObject[0];
		Clips(play.AddComponent<GameSoundResPlayR>());
		play.AddComponent<GamePlayR>();
		play.AddComponent<GameSoundManagerPlay>();

		// For map m and position k, point i sits at x = 100m + 10k, z = 20 + 5i, and the player's
		// spot uses the same x at height 5, turned 10k degrees. For example, map 2, position 3,
		// point 4 (a hide point) is at (230, 0, 40).
		Transform points = Tagged("GenerateGangstersPoints"), playerPos = Tagged("PlayerPosition");
		for (int m = 1; m <= 5; m++)
		{
			Transform gm = Obj("Map" + m, points).transform, pm = Obj("Map" + m, playerPos).transform;
			for (int k = 0; k < 5; k++)
			{
				Transform pos = Obj("Pos" + k, gm).transform, free = Obj("FreePoint", pos).transform, hide = Obj("HidePoint", pos).transform;
				for (int i = 0; i < FreePoints + 2; i++)
					Obj("P" + i, i < FreePoints ? free : hide).transform.position = new Vector3(100 * m + 10 * k, 0, 20 + 5 * i);
				Transform pp = Obj("PlayerPos" + k, pm).transform;
				pp.position = new Vector3(100 * m + 10 * k, 5, 0);
				pp.rotation = Quaternion.Euler(0, 10 * k, 0);
			}
		}
		// The player's Actor records messages such as PlayerdDie. FPSCamera and TowardTo are child
		// objects found by their tags.
		Transform player = Tagged("Player");
		player.gameObject.AddComponent<Actor>();
		Tagged("FPSCamera", player);
		Tagged("TowardTo", player);

		GameObject g = Obj("Gangster", prefabs);
		g.AddComponent<CharacterController>();
		g.AddComponent<NavMeshAgent>();
		g.AddComponent<GangsterSoundControllerNew>();
		g.AddComponent<Actor>();
		GangsterS gs = g.AddComponent<GangsterS>();
		gs.fireEffect = Add<ParticleSystem>("Fire", g.transform).gameObject;
		// Each expression assigns a gun object and its ShootPos child together. Both guns have a
		// shoot point named ShootPos, under different parents.
		gs.ak47ShootPos = Obj("ShootPos", (gs.ak47Obj = Obj("AK47", g.transform)).transform).transform;
		gs.shotGunShootPos = Obj("ShootPos", (gs.shotGunObj = Obj("ShotGun", g.transform)).transform).transform;
		gs.bfObj = Add<Renderer>("Body", g.transform).gameObject;
		// GangsterManagerS is given the parked gangster as its gangsterPrefab.
		Add<GangsterManagerS>("GangsterManager", null).gangsterPrefab = g;
		Add<ZombieQModeManager>("ZombieManager", null).zombiePrefab = Tagged("Zombie", prefabs).gameObject;

		Transform ui = Obj("UI Root", null).transform;
		UIAtlas atlas = Add<UIAtlas>("Atlas", ui);
		// The false argument makes ShowMessage's widgets inactive.
		Widgets(Add<ShowMessage>("ShowMessage", ui), false);
		Widgets(Add<CommonUI>("CommonUI", ui));
		Obj("3Nature", Add<AESWComm>("AESWComm", ui).transform, false);
		Widgets(Add<ProgressUI>("ProgressUI", ui), false);
		QDT qdt = Add<QDT>("QDT", ui);
		Widgets(qdt, false);
		// A TweenAlpha is added to the object that Widgets made for qdt.wave.
		qdt.wave.gameObject.AddComponent<TweenAlpha>();

		PlayUI playUI = Add<PlayUI>("PlayUI", ui);
		playUI.playUI = Obj("PlayPanel", playUI.transform, false);
		PauseUI pause = Add<PauseUI>("PauseUI", ui);
		// The pause panel is assigned inside the call, so its transform becomes the parent for
		// PauseUI's widgets.
		Widgets(pause, (pause.qPause = Obj("PausePanel", pause.transform)).transform);
		foreach (string name in new[] { "Resume", "Exit", "More", "GetFreeCoins" }) Button(name, pause.qPause.transform, pause, "PauseBtnResponse");
		// The Pause button lives on the play panel but calls ShowQPause on PauseUI.
		Button("Pause", playUI.playUI.transform, pause, "ShowQPause");

		OverUI over = Add<OverUI>("OverUI", ui);
		Transform o = (over.qOver = Obj("OverPanel", over.transform)).transform;
		over.levelObj = Obj("LevelObj", o);
		over.stars = new GameObject[3];
		// All three stars are created inactive.
		for (int i = 0; i < 3; i++) over.stars[i] = Obj("Star" + i, o, false);
		over.starBg = Obj("StarBg", o);
		foreach (string name in new[] { "RestartBtn", "MenuBtn", "NextLevelBtn", "RateBtn", "ShareBtn", "RankBtn", "MoreBtn", "GetFreeCoins" })
			Button(name, o, over, "ResponseQOverBtn");
		// nextLevelBtn is the button made by the loop above, found by its name.
		over.nextLevelBtn = o.FindChild("NextLevelBtn").gameObject;
		// Widgets runs after the fields above are set, and it creates only what is still null.
		Widgets(over, o);

		UpgradeUI up = Add<UpgradeUI>("UpgradeUI", ui);
		Widgets(up, (up.upgradeUI = Obj("UpgradePanel", up.transform)).transform);
		Button("OK", up.upgradeUI.transform, up, "QUpgradeDefenseBtnResponse");
		// The Upgrade object carries UpgradeBtnClick instead of a UIButton, and SavedProgressTests
		// holds and releases it.
		Obj("Upgrade", up.upgradeUI.transform).AddComponent<UpgradeBtnClick>();

		UpgradeTjUI tj = Add<UpgradeTjUI>("UpgradeTjUI", ui);
		Transform t = (tj.upgradeTjUI = Obj("UpgradeTjPanel", tj.transform)).transform;
		Widgets(tj, (tj.tjObj = Obj("Tj", t)).transform);
		// gunSprite is filled by the Widgets call above, so this line must follow that call. The
		// same holds for wp.gunSprite.
		tj.gunSprite.atlas = atlas;
		tj.upgradeObj = Obj("UpgradeObj", t);
		Button("OK", t, tj, "UpgradeDefenseTjBtnResponse");
		Obj("Upgrade", tj.upgradeObj.transform).AddComponent<UpgradeBtnClick>();

		TJWpUI wp = Add<TJWpUI>("TJWpUI", ui);
		Widgets(wp, (wp.tJWpUI = Obj("TJWpPanel", wp.transform)).transform);
		wp.gunSprite.atlas = atlas;
		Button("OK", wp.tJWpUI.transform, wp, "TJWpBtnResponse");
		// OK and Unlock both call TJWpBtnResponse.
		Button("Unlock", wp.tJWpUI.transform, wp, "TJWpBtnResponse");
	}

	// Each widget, slider or tween field the script leaves empty gets an object of that name under `panel` (or its own).
	static void Widgets(MonoBehaviour script, Transform panel = null, bool shown = true)
	{
		// A field counts only while it is null and its type is UISlider or derives from UIWidget
		// or UITweener. IsSubclassOf skips UIWidget and UITweener themselves. The new object is
		// named after the field, and its component is added by type name.
		foreach (FieldInfo f in script.GetType().GetFields())
			if (f.GetValue(script) == null && (f.FieldType.IsSubclassOf(typeof(UIWidget)) || f.FieldType.IsSubclassOf(typeof(UITweener)) || f.FieldType == typeof(UISlider)))
				f.SetValue(script, Obj(f.Name, panel ?? script.transform, shown).AddComponent(f.FieldType.Name));
	}

	/// <summary>
	/// Places the widgets under the script's own object, in the chosen active state.
	/// </summary>
	static void Widgets(MonoBehaviour script, bool shown) { Widgets(script, null, shown); }
}

public abstract class GameSceneTest : GameTest
{
	/// <summary>
	/// LoadGame sets this field to the player from LoadMenuScene, and tests may replace it after a
	/// restart.
	/// </summary>
	protected PlayerR player;

	// The menu scene, then the store's Play on map `map` at `level`, up to the gangsters' first frame.
	protected void LoadGame(int map = 1, int level = 1)
	{
		player = LoadMenuScene();
		// All five map scenes get GameScene.Build, so Play can load any of them.
		for (int i = 1; i <= 5; i++) World.RegisterScene(i, "map" + i, GameScene.Build);
		// The map index and chosen level are set before Play is tapped.
		GameR.mapManager.SetCurMapIndex(map);
		GangsterManagerS.curSelectLevel = level;
		Store.storeScript.ShowStore(true, GameState.MAP);
		Tap(Store.storeScript.storeObj, "Play");
		NextScene("map" + map);
		World.Frame();
	}

	// Runs frames until the next scene is loaded, then its first frame, with GameR's sounds as GameR.Awake finds them.
	protected static void NextScene(string name)
	{
		GameObject old = GameObject.FindGameObjectWithTag("Games");
		// A destroyed UnityEngine.Object tests as false, so !old turns true once the scene change
		// has removed the old Games object.
		Assert.True(World.RunUntil(() => !old, 3));
		Assert.Equal(name, World.LoadedScene);
		// The Games object is looked up again in the new scene, because the old one is gone.
		GameR.gameSoundRes = GameObject.FindGameObjectWithTag("Games").GetComponent<GameSoundResR>();
		World.Frame();
	}

	protected static GangsterS[] Gangsters()
	{
		// Maps each object tagged Gangsters to its GangsterS, which is null for an object that has
		// none.
		return System.Array.ConvertAll(GameObject.FindGameObjectsWithTag("Gangsters"), go => go.GetComponent<GangsterS>());
	}

	// The player's shot, as its message arrives.
	protected static void Shoot(Component target, bool head) { target.SendMessage("ApplyDamage", head); }

	/// <summary>
	/// Uses activeInHierarchy, so a component counts as hidden when any of its parents is inactive.
	/// </summary>
	protected static bool Shown(Component c) { return c.gameObject.activeInHierarchy; }

	// The clip GameSoundResPlayR played last.
	protected static string GameSound { get { return GamePlayR.gameSoundResPlay.GetComponent<AudioSource>().clip.name; } }
}
