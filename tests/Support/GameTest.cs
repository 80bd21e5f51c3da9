// Each test begins from a fresh world, a fresh prefs folder and the game's statics as they were at its start,
// behind the package check: it creates what GameR.Awake creates after the check, then the objects of the test's scene.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityHost;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	/// <summary>
	/// Taken once, in the static constructor, before any test has changed a static.
	/// </summary>
	static readonly List<KeyValuePair<FieldInfo, object>> initialStatics = new List<KeyValuePair<FieldInfo, object>>();
	// Set by a test that expects the game to log an error.
	protected bool errorsExpected;

	static GameTest()
	{
		// Constants and readonly fields are skipped because they can't be written back. Open
		// generic types are skipped because their statics have no value to read.
		foreach (Type type in typeof(GameR).Assembly.GetTypes())
			foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral && !f.IsInitOnly && !type.IsGenericTypeDefinition)
					initialStatics.Add(new KeyValuePair<FieldInfo, object>(f, f.GetValue(null)));
	}

	protected GameTest(string prefsFolder = null)
	{
		// The world is reset first, then the statics. The restored values are the references
		// captured at start, so an object a test mutated comes back mutated.
		World.Reset(prefsFolder);
		foreach (var pair in initialStatics) pair.Key.SetValue(null, pair.Value);
	}

	// What GameR.Awake creates once the package check passes, in its order.
	protected static PlayerR StartManagers()
	{
		GameR.mapManager = new MapManagerR();
		GameR.weaponManager = new WeaponManagerR();
		GameR.propManager = new PropManagerR();
		GameR.modeManager = new ModeManagerR();
		GameR.gameManager = new GameManagerR();
		// Falls back to 0.5 when the pref is missing, so a fresh prefs folder reads 0.5.
		GameR.sensitivityValue = PreviewLabs.PlayerPrefs.GetFloat(GameR.sensitivityStr, 0.5f);
		GameR.smoothSpeed = PreviewLabs.PlayerPrefs.GetFloat(GameR.smoothSpeedStr, 0.5f);
		PlayerRManager.player = new PlayerR();
		return PlayerRManager.player;
	}

	// The menu scene "UI2" as the start loads it, with the managers behind the check and its first frame run.
	protected static PlayerR LoadMenuScene()
	{
		PlayerR player = StartManagers();
		World.RegisterScene(0, "UI2", MenuScene.Build);
		World.LoadScene("UI2");
		GameR.gameSoundRes = GameObject.FindGameObjectWithTag("Games").GetComponent<GameSoundResR>();
		World.Frame();
		return player;
	}

	protected static GameObject Find(Component parent, string path)
	{
		Transform t = parent.transform;
		// FindChild returns null for a missing name, so a wrong path throws at the next step
		// instead of returning null.
		foreach (string name in path.Split('/')) t = t.FindChild(name);
		return t.gameObject;
	}

	protected static GameObject Find(GameObject parent, string path) { return Find(parent.transform, path); }

	protected static void Tap(Component parent, string path) { Assert.True(World.Tap(Find(parent, path)), path + " is not shown"); }

	protected static void Tap(GameObject parent, string path) { Tap(parent.transform, path); }

	/// <summary>
	/// Null while the message label is hidden, so a test can tell "no message" from an empty one.
	/// </summary>
	protected static string Message { get { return ShowMessage.msg.label.gameObject.activeSelf ? ShowMessage.msg.label.text : null; } }

	public virtual void Dispose()
	{
		// Any error the game logged fails the test here, after its body has passed, unless
		// errorsExpected is set.
		if (!errorsExpected) Assert.Empty(World.Errors);
	}
}
