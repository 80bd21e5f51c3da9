// The start: does Unity's part for the menu scene "UI2" (registers and loads it, runs its frames) and prints what it saw.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityHost;

public static class Program
{
	public static void Main()
	{
		World.Reset(Path.Combine(Path.GetTempPath(), "sniper-example-" + Guid.NewGuid().ToString("N")));
		World.RegisterScene(0, "UI2", MenuScene.Build);
		World.LoadScene("UI2");
		for (int second = 1; second <= 6; second++)
		{
			World.Run(1);
			Console.WriteLine("t=" + second + "s panels shown: " + string.Join(", ", Shown()) + "; game state: " + GameR.gameState);
		}
		Console.WriteLine("managers created by GameR.Awake: " + (GameR.mapManager != null) + " (the package check refuses on the stand-in device)");
		Console.WriteLine("--- log ---");
		foreach (string line in World.Log) Console.WriteLine(line);
	}

	static List<string> Shown()
	{
		List<string> names = new List<string>();
		foreach (Transform t in GameObject.FindObjectsOfType(typeof(Transform)))
			if (t.name.EndsWith("Panel")) names.Add(t.name);
		return names;
	}
}
