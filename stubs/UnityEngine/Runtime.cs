// Stand-in for Unity's runtime services the scripts call: Time, Debug, Screen, Input, Application (scenes), Resources,
// AsyncOperation and the yields, RenderSettings, Physics (no physics here: nothing is hit), StaticBatchingUtility.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Write("" + message, false); }
        public static void LogError(object message) { Engine.Write("Error: " + message, true); }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 800 by 480, unlike Unity, which reports the real screen or window size.
        /// </summary>
        public static int width { get { return 800; } }
        public static int height { get { return 480; } }
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
    }

    public enum RuntimePlatform { WindowsEditor, Android }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; }
        /// <summary>
        /// Always Android, even when run on a desktop, unlike Unity, which reports the platform
        /// actually running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static string persistentDataPath { get; internal set; } = Path.Combine(Path.GetTempPath(), "sniper-prefs");
        internal static bool quitRequested;

        public static void Quit()
        {
            quitRequested = true;
            Debug.Log("Application.Quit");
        }

        public static void LoadLevel(int index)
        {
            Engine.Scene s = Engine.FindScene(x => x.index == index, index);
            if (s != null) Engine.pendingScene = s;
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            var op = new AsyncOperation { scene = Engine.FindScene(x => x.name == name, name) };
            Engine.loads.Add(op);
            return op;
        }
    }

    public class YieldInstruction { }

    public class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        internal Engine.Scene scene;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation = true;
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Texture : Object { }

    public static class Resources
    {
        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path)) : null;
            if (file == null) return null;
            string ext = Path.GetExtension(file).ToLowerInvariant();
            Object asset = ext == ".png" || ext == ".jpg" ? new Texture() : (Object)new TextAsset { text = File.ReadAllText(file) };
            asset.name = Path.GetFileName(path);
            return systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    public class Collider : Component { }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            return false;
        }
    }

    public static class StaticBatchingUtility
    {
        /// <summary>
        /// Empty body, so nothing is batched, unlike Unity, which merges the static meshes under
        /// the given root.
        /// </summary>
        public static void Combine(GameObject staticBatchRoot) { }
    }
}
