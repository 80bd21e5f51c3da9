// The small host API that does Unity's part for the example and the tests: reset the world, register and load scenes,
// run frames, tap / hold / release NGUI buttons, press a key for a frame, read the log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;

namespace UnityHost
{
    public static class World
    {
        public const float FrameTime = 1f / 30;

        public static IReadOnlyList<string> Log { get { lock (Engine.log) return Engine.log.ToArray(); } }
        public static IReadOnlyList<string> Errors { get { lock (Engine.log) return Engine.errors.ToArray(); } }
        public static bool QuitRequested { get { return Application.quitRequested; } }
        public static string LoadedScene { get { return Application.loadedLevelName; } }

        // A fresh world over the given prefs folder (a new temporary one when none is given); the saved prefs are read
        // again from that folder, as after a restart of the game.
        public static void Reset(string prefsFolder = null, int seed = 1)
        {
            Engine.Reset();
            if (prefsFolder == null)
            {
                prefsFolder = Path.Combine(Path.GetTempPath(), "sniper-prefs-" + Guid.NewGuid().ToString("N"));
            }
            Directory.CreateDirectory(prefsFolder);
            Application.persistentDataPath = prefsFolder;
            PreviewLabs.PlayerPrefs.Unload();
            UnityEngine.Random.generator = new System.Random(seed);
        }

        public static void RegisterScene(int index, string name, Action build)
        {
            Engine.scenes.Add(new Engine.Scene { index = index, name = name, build = build });
        }

        public static void LoadScene(string name)
        {
            Engine.Scene s = Engine.FindScene(x => x.name == name, name);
            if (s != null) Engine.LoadScene(s);
        }

        public static void Frame() { Engine.Frame(FrameTime); }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 1e-4f; t += FrameTime) Frame();
        }

        // Runs frames until the condition holds or the real time runs out (for work done off the main thread, like WWW).
        public static bool RunUntil(Func<bool> condition, float realSeconds = 10)
        {
            DateTime end = DateTime.UtcNow.AddSeconds(realSeconds);
            while (!condition())
            {
                if (DateTime.UtcNow > end) return false;
                Frame();
                Thread.Sleep(1);
            }
            return true;
        }

        public static void Hold(GameObject button) { button.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver); }

        // NGUI's release over the button: OnPress(false), then OnClick.
        public static void Release(GameObject button)
        {
            button.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
            button.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
        }

        // A tap on a shown button: press, then click. A hidden button can't be tapped.
        public static bool Tap(GameObject button)
        {
            if (!button || !button.activeInHierarchy) return false;
            Hold(button);
            Release(button);
            return true;
        }

        public static void PressKey(KeyCode key)
        {
            Engine.keysDown.Add(key);
            Frame();
        }
    }
}
