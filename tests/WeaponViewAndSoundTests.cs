// The weapon view (WeaponAnimR), the sounds, and the small parts (Move, BBFull, ToolsR).
using System;
using System.Linq;
using UnityEngine;
using UnityHost;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Tests the gun's view animations, the per-gun sound controllers, the gangster reload sounds, the
/// gameplay ambience and a few helpers, each test starting from the game scene that LoadGame builds
/// in the constructor. The constructor puts a WeaponAnimR with its Animation under an Actor named
/// "Gun", and the Actor keeps in got what reaches it, which Shots counts. Sounds builds a bare
/// object with one controller and its clips, and Playing reports which clip sounds. Many tests
/// switch GameR.bSound, which GameTest restores before the next test.
/// </summary>
public class WeaponViewAndSoundTests : GameSceneTest
{
	readonly Actor holder;
	readonly WeaponAnimR view;

	public WeaponViewAndSoundTests()
	{
		LoadGame();
		holder = new GameObject("Gun").AddComponent<Actor>();
		GameObject go = MenuScene.Obj("View", holder.transform);
		go.AddComponent<Animation>();
		view = go.AddComponent<WeaponAnimR>();
	}

	/// <summary>
	/// Each "setShoot" the view sends marks one shot, draw or reload handed back to the gun.
	/// </summary>
	int Shots() { return holder.got.Count(s => s == "setShoot"); }

	static string Playing(GameObject go)
	{
		// Searches the object and its children, so null means nothing at all is playing there.
		AudioSource a = go.GetComponentsInChildren<AudioSource>().FirstOrDefault(s => s.isPlaying);
		return a == null ? null : a.clip.name;
	}

	static GameObject Sounds(Type type)
	{
		GameObject go = new GameObject(type.Name);
		// The controller is added by its type name, and GameScene.Clips fills in its clips.
		GameScene.Clips(go.AddComponent(type.Name));
		return go;
	}

	[Fact]
	public void DrawShootReloadHandTheShotBackAtTheEnd()
	{
		view.draw();
		Assert.True(view.animation.IsPlaying("draw"));
		// Draw takes about one second: nothing is handed back at 0.9 s, but three have been by the
		// end of draw, shoot1 and reload.
		World.Run(0.9f);
		Assert.Equal(0, Shots());
		World.Run(0.2f);
		view.shoot1();
		World.Run(1.1f);
		view.reload();
		World.Run(1.1f);
		Assert.Equal(3, Shots());
		// Shootfast runs at speed 2.5 and is still playing after 2 s without sending another
		// setShoot.
		view.shootFast();
		World.Run(2);
		Assert.True(view.animation.IsPlaying("shootfast"));
		Assert.Equal(2.5f, view.animation["shootfast"].speed);
		Assert.Equal(3, Shots());
	}

	[Fact]
	public void GrenadeAndM3Shells()
	{
		// The bomb plays pullpin, then throw at 0.65 s, then deploy at 1.15 s, and hands back one
		// shot by 2.25 s.
		player.curSelectedGun = (int)GUNS.BOMB;
		view.shoot1();
		Assert.True(view.animation.IsPlaying("pullpin"));
		World.Run(0.65f);
		Assert.True(view.animation.IsPlaying("throw"));
		World.Run(0.5f);
		Assert.True(view.animation.IsPlaying("deploy"));
		World.Run(1.1f);
		Assert.Equal(1, Shots());

		player.curSelectedGun = (int)GUNS.M3;
		view.reload();
		World.Run(0.7f);
		// The M3 reloads shell by shell: two shells within 0.7 s, then bolt and setShoot by 1.6 s,
		// after the bomb's earlier setShoot.
		Assert.Equal(new[] { "setShoot", "shell", "shell" }, holder.got);
		World.Run(0.9f);
		Assert.Equal(new[] { "setShoot", "shell", "shell", "bolt", "setShoot" }, holder.got);
	}

	[Fact]
	public void TheTenGunsPlayTheirShotOnlyWithTheSoundOn()
	{
		Type[] guns = { typeof(AK47SoundController1), typeof(AnacondaSoundController), typeof(Awp1BLTSoundController), typeof(Hk23SoundController), typeof(An94SoundController),
			typeof(As50gSoundController), typeof(Balrog1SoundController), typeof(KnifeSoundController), typeof(M249SoundController), typeof(M4SoundController) };
		foreach (Type t in guns)
		{
			GameObject go = Sounds(t);
			// With the sound off nothing plays; with it on the clip named shoot plays, in any
			// letter case.
			GameR.bSound = false;
			go.SendMessage("ShootSound");
			Assert.Null(Playing(go));
			GameR.bSound = true;
			go.SendMessage("ShootSound");
			Assert.Equal("shoot", Playing(go).ToLower());
		}
	}

	[Fact]
	public void ReloadSoundsChainUnlessSoundGoesOffM249SpinsDown()
	{
		GameObject m4 = Sounds(typeof(M4SoundController)), hk = Sounds(typeof(Hk23SoundController));
		m4.SendMessage("ClipSound");
		hk.SendMessage("ClipSound");
		Assert.Equal("clipout", Playing(m4));
		World.Run(0.3f);
		Assert.Equal("clipin", Playing(m4));
		World.Run(0.6f);
		Assert.Equal("boltpull", Playing(m4));
		// Turning the sound off mid-chain means the hk's later reload clips never start.
		GameR.bSound = false;
		World.Run(2);
		Assert.Null(Playing(hk));

		GameR.bSound = true;
		M249SoundController m249 = Sounds(typeof(M249SoundController)).GetComponent<M249SoundController>();
		// The clip named "m134-2" sets bSpinDown, so SpinUpDown plays spindown; after it ends a
		// second call plays nothing and clears the flag.
		m249.Shoot = new AudioClip("m134-2");
		m249.ShootSound();
		Assert.True(M249SoundController.bSpinDown);
		m249.SpinUpDown();
		Assert.Equal("spindown", Playing(m249.gameObject));
		World.Run(1.7f);
		m249.SpinUpDown();
		Assert.Null(Playing(m249.gameObject));
		Assert.False(M249SoundController.bSpinDown);
	}

	[Fact]
	public void GangsterReloadSoundsFollowTheirGun()
	{
		GameObject g = Gangsters()[0].gameObject;
		g.SendMessage("M4a1ClipSound");
		// The M4 clip-out waits 0.55 s, while the AK47 one plays at once.
		World.Run(0.55f);
		Assert.Equal("m4clipout", Playing(g));
		World.Run(1.3f);
		Assert.Equal("m4clipin", Playing(g));
		g.SendMessage("AK47ClipSound");
		Assert.Equal("ak37Clipout", Playing(g));
		World.Run(1.65f);
		Assert.Equal("ak47Clipin", Playing(g));
		World.Run(1);
		GameR.bSound = false;
		g.SendMessage("AK47ShootSound");
		Assert.Null(Playing(g));
	}

	[Fact]
	public void AmbienceOnlyInGameWithSoundOn()
	{
		GameObject play = GamePlayR.gameRes.gameObject;
		Assert.Equal("surroundings2", Playing(play));
		// Pausing silences the ambience, and with the sound off even PlayWin stays silent.
		GameR.SetGameState(GameState.PAUSE);
		World.Frame();
		Assert.Null(Playing(play));
		GameR.SetGameState(GameState.GAMEPLAY);
		GameR.bSound = false;
		World.Frame();
		GamePlayR.gameSoundResPlay.PlayWin();
		Assert.Null(Playing(play));
	}

	[Fact]
	public void TheTracerFliesForwardAndRicochets()
	{
		// Turned 90° about y, forward is +x; reaching x ≈ 5 after 0.5 s means about 10 units a
		// second.
		Transform tracer = Object.Instantiate(GamePlayR.gameRes.lineEf, Vector3.zero, Quaternion.Euler(0, 90, 0)) as Transform;
		World.Run(0.5f);
		Assert.Equal(5, tracer.position.x, 1);
		World.Run(1.1f);
		Assert.Equal("ricochet", GameSound);
	}

	[Fact]
	public void TheBillboardFacesTheMainCameraAndSpins()
	{
		MenuScene.Add<Camera>("MainCamera", null).transform.position = new Vector3(10, 0, 0);
		BBFull bb = MenuScene.Add<BBFull>("Billboard", null);
		bb._RotSpeed = 30;
		World.Run(1);
		// Facing the camera at (10,0,0) points forward along +x; 30 degrees a second for 1 s gives
		// z = 30. Distance2Pos leaves out y: from (0,7,0) to (3,-2,4) it is √(9+16) = 5.
		Assert.Equal(1, (bb.transform.rotation * Vector3.forward).x, 3);
		Assert.Equal(30, bb.transform.rotation.eulerAngles.z, 0);
		Assert.Equal(5, ToolsR.Distance2Pos(new Vector3(0, 7, 0), new Vector3(3, -2, 4)));
	}
}
