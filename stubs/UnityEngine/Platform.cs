// Part of the stand-in for the Unity engine: the device side (Application, Screen, Input, Time, Debug, SystemInfo) and the attributes and enums.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Application
    {
        public static RuntimePlatform platform
        {
            // Always Android in this stub, unlike Unity, which reports the platform the player
            // actually runs on.
            get { return RuntimePlatform.Android; }
        }

        public static string dataPath
        {
            // This stub gives the program's base directory without its trailing separator, unlike
            // Unity, which gives the game's data folder for the platform.
            get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); }
        }

        public static NetworkReachability internetReachability
        {
            // Always the local-network value in this stub, unlike Unity, which reports the
            // device's current connection and can give NotReachable.
            get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        /// <summary>Loads the scene at the end of the frame.</summary>
        public static void LoadLevel(string name)
        {
            Engine.pendingLevel = name;
        }

        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            AsyncOperation op = new AsyncOperation(levelName);
            Engine.pendingAsync = op;
            return op;
        }

        public static void OpenURL(string url)
        {
            // This stub only records the URL in Host.OpenedUrls, unlike Unity, which opens it in
            // the system's browser or handler.
            Host.OpenedUrls.Add(url);
        }

        public static void Quit()
        {
            // This stub only raises Host.QuitRequested, unlike Unity, which closes the running
            // player.
            Host.QuitRequested = true;
        }
    }

    public static class Screen
    {
        public static int width
        {
            // Fixed at 1280 by 720 in this stub, unlike Unity, which reports the actual screen or
            // window size in pixels.
            get { return 1280; }
        }

        public static int height
        {
            get { return 720; }
        }

        public static int sleepTimeout { get; set; }
    }

    public static class SystemInfo
    {
        /// <summary>The device id: the UNITY_DEVICE_ID setting, or a fixed value.</summary>
        public static string deviceUniqueIdentifier
        {
            get { return Environment.GetEnvironmentVariable("UNITY_DEVICE_ID") ?? "0123456789abcdef"; }
        }
    }

    public static class Time
    {
        /// <summary>Host.FrameTime scaled by timeScale, fixed for the frame.</summary>
        public static float deltaTime
        {
            get { return Engine.deltaTime; }
        }

        public static float time
        {
            get { return (float)Engine.time; }
        }

        public static int frameCount
        {
            get { return Engine.frameCount; }
        }

        public static float timeScale
        {
            get { return Engine.timeScale; }
            set { Engine.timeScale = value; }
        }

        /// <summary>Frames times Host.FrameTime, unscaled, so that runs repeat.</summary>
        public static float realtimeSinceStartup
        {
            get { return (float)Engine.realtime; }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Host.Log.WriteLine(message == null ? "Null" : message.ToString());
        }

        public static void LogWarning(object message)
        {
            Host.Log.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Host.Log.WriteLine("Error: " + message);
        }

        /// <summary>
        /// Draws nothing in this stub, unlike Unity, which draws the ray in the editor's Scene
        /// view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir)
        {
        }
    }

    public struct Touch
    {
        public Vector2 position { get; internal set; }
    }

    /// <summary>Keys come from Host.PressKey, each down for one frame; there is no mouse or touch.</summary>
    public static class Input
    {
        private static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        internal static void Press(KeyCode key)
        {
            pressed.Add(key);
        }

        internal static void BeginFrame()
        {
            down.Clear();
            down.UnionWith(pressed);
            pressed.Clear();
        }

        internal static void EndFrame()
        {
            down.Clear();
        }

        /// <summary>
        /// True only on the frame the key was pressed, just as GetKeyDown is, unlike Unity, where
        /// GetKey stays true for every frame the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key)
        {
            return down.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        public static bool GetMouseButton(int button)
        {
            return false;
        }

        public static Vector3 mousePosition
        {
            get { return Vector3.zero; }
        }

        public static Touch[] touches
        {
            get { return new Touch[0]; }
        }

        public static bool multiTouchEnabled { get; set; }
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        Space = 32,
        A = 97,
        D = 100,
        S = 115,
        W = 119,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
    }

    public enum RuntimePlatform
    {
        IPhonePlayer = 8,
        Android = 11,
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2,
    }

    [Flags]
    public enum HideFlags
    {
        None = 0,
        HideInHierarchy = 1,
    }

    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1,
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    /// <summary>AddComponent adds the named component first when the object lacks it.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type m_Type0;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }
}
