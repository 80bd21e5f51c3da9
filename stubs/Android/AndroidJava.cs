// Stand-in for Unity's AndroidJavaObject/AndroidJavaClass (the device): calls are logged with their arguments and answer default values; this device knows no package name (getPackageName answers null), so the game's package check refuses here.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        // What this object stands for, e.g. "com.unity3d.player.UnityPlayer.currentActivity".
        private readonly string path;

        internal AndroidJavaObject(string path)
        {
            this.path = path;
        }

        public T GetStatic<T>(string field)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(path + "." + field);
            return default(T);
        }

        // An object[] that is really a string[] comes in as args itself, so its strings are logged one by one.
        public void Call(string method, params object[] args)
        {
            Log(method, args);
        }

        public T Call<T>(string method, params object[] args)
        {
            Log(method, args);
            return default(T);
        }

        private void Log(string method, object[] args)
        {
            List<string> texts = new List<string>();
            if (args != null)
            {
                foreach (object arg in args) texts.Add(arg == null ? "null" : arg.ToString());
            }
            Debug.Log("Android: " + path + "." + method + "(" + string.Join(", ", texts) + ")");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
