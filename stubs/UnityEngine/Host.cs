// Part of the stand-in for the Unity engine: the host hooks that the player (stubs/UnityPlayer) and the tests drive it with.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// What the Unity player does around the scripts: scenes and prefabs registered as builders,
    /// the frame loop, key presses, and what the scripts asked of the device.
    /// </summary>
    public static class Host
    {
        /// <summary>Game seconds per frame before Time.timeScale.</summary>
        public static float FrameTime = 0.02f;
        public static string PlayerPrefsPath = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") ?? "PlayerPrefs.txt";
        public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
        /// <summary>Where Debug.Log* and script exceptions are written.</summary>
        public static TextWriter Log = Console.Error;
        /// <summary>Exceptions thrown by scripts (logged and swallowed, as Unity does).</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();
        /// <summary>Application.Quit was called.</summary>
        public static bool QuitRequested;
        /// <summary>The pages Application.OpenURL opened.</summary>
        public static readonly List<string> OpenedUrls = new List<string>();

        /// <summary>A scene: build makes its objects; Awake and OnEnable run when it returns.</summary>
        public static void RegisterScene(string name, Action build)
        {
            Engine.scenes[name] = build;
        }

        /// <summary>A prefab for Resources.Load(path): built once, kept as an asset.</summary>
        public static void RegisterPrefab(string path, Func<GameObject> build)
        {
            Engine.prefabs[path] = build;
        }

        /// <summary>Loads the scene now (the player's first scene).</summary>
        public static void LoadScene(string name)
        {
            Engine.LoadNow(name);
        }

        public static void Frame()
        {
            Engine.Frame();
        }

        public static void Frames(int n)
        {
            for (int i = 0; i < n; i++)
                Engine.Frame();
        }

        /// <summary>Calls a script method as the engine does: an exception is logged and kept in Exceptions.</summary>
        public static void Call(object target, System.Reflection.MethodInfo method, object[] args)
        {
            Engine.Run(target, method, args);
        }

        /// <summary>Input.GetKeyDown and GetKey are true for the key during the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            Input.Press(key);
        }

        /// <summary>The root objects of the scene in creation order (DontDestroyOnLoad ones too).</summary>
        public static IList<GameObject> SceneRoots()
        {
            return Engine.roots.FindAll(go => !go.destroyed);
        }

        /// <summary>Seeds UnityEngine.Random.</summary>
        public static void Seed(int seed)
        {
            Random.Seed(seed);
        }
    }
}
