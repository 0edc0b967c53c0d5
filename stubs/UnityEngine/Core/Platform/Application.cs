// Stand-in for UnityEngine.Application: the Android player's paths, identity, URLs, quit and log events.
using System;

namespace UnityEngine
{
    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;
        internal static void Raise(string condition, string stack, LogType type) => logMessageReceived?.Invoke(condition, stack, type);
        internal static void ClearEvents() => logMessageReceived = null;

        public static string persistentDataPath => System.IO.Directory.CreateDirectory(EngineHost.PersistentDataPath).FullName;
        public static string streamingAssetsPath => "jar:file:///data/app/base.apk!/assets";
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static string identifier => "com.example.game";
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }

        /// <summary>
        /// Only prints the URL, where Unity opens it.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);

        /// <summary>
        /// Does not end the process, unlike Unity, which shuts the player down.
        /// </summary>
        public static void Quit()
        {
            if (EngineHost.QuitRequested) return;
            EngineHost.QuitRequested = true;
            Engine.Broadcast("OnApplicationQuit", null);
            PlayerPrefs.Save();
        }
    }
}
