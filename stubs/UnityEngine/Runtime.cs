// Stand-in for the Unity engine: time, application, logging, input, resources and services.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        static float _timeScale = 1f;

        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// Unity makes unscaledTime and frameCount public; here only the host can read them.
        /// </summary>
        internal static float unscaledTime { get; set; }
        internal static int frameCount { get; set; }

        public static float timeScale
        {
            get { return _timeScale; }
            set
            {
                if (value < 0f || value > 100f)
                {
                    Debug.LogError("Time.timeScale is out of range. Needs to be between 0 and 100.");
                    return;
                }
                _timeScale = value;
            }
        }

        internal static void Reset()
        {
            time = deltaTime = unscaledTime = 0f;
            frameCount = 0;
            _timeScale = 1f;
        }
    }

    public static class Application
    {
        public static string version { get; internal set; } = string.Empty;
        public static string persistentDataPath { get; internal set; } = string.Empty;
        public static int loadedLevel { get; internal set; } = -1;
        public static string loadedLevelName { get; internal set; } = string.Empty;

        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        internal static void Log(string condition, LogType type)
        {
            Console.WriteLine(type == LogType.Log ? condition : type + ": " + condition);
            // The stack trace is always passed empty here, where Unity passes the message's stack
            // trace.
            logMessageReceived?.Invoke(condition, string.Empty, type);
        }

        public static void LoadLevel(string name)
        {
            // A scene that is not known is dropped without a message, unlike Unity, which logs an
            // error.
            if (Engine.SceneKnown(name)) Engine.pendingScene = name;
        }

        public static void LoadLevel(int index)
        {
            var scene = Engine.scenes.FirstOrDefault(s => s.Value.index == index).Key;
            if (scene == null) Debug.LogError(string.Format("Scene with build index: {0} couldn't be loaded because it has not been added to the build settings.", index));
            else LoadLevel(scene);
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            if (!Engine.SceneKnown(name)) return null;
            var op = new AsyncOperation { sceneName = name };
            Engine.asyncLoads.Add(op);
            return op;
        }

        public static void OpenURL(string url) { Console.WriteLine("open url: " + url); }

        public static void Quit() { Engine.Quit(); }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;

        public bool allowSceneActivation { get; set; } = true;
    }

    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception,
    }

    public static class Debug
    {
        public static void Log(object message) { Application.Log(message + string.Empty, LogType.Log); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogWarning(object message) { Application.Log(message + string.Empty, LogType.Warning); }
        public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
        public static void LogError(object message) { Application.Log(message + string.Empty, LogType.Error); }
        public static void LogException(Exception exception) { Application.Log(exception.GetType().Name + ": " + exception.Message, LogType.Exception); }

        /// <summary>Editor only: draws nothing.</summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }

    /// <summary>Editor only: draws nothing.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawSphere(Vector3 center, float radius) { }
    }

    public enum KeyCode
    {
        None,
        Return,
        Escape,
        Space,
        UpArrow,
        DownArrow,
        RightArrow,
        LeftArrow,
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> wasHeld = new HashSet<KeyCode>();
        static bool mouseHeld;
        static bool mouseWasHeld;
        static bool mouseDown;
        static bool mouseUp;
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; private set; }
        public static bool anyKey { get { return held.Count > 0 || mouseHeld; } }
        public static bool anyKeyDown { get { return down.Count > 0 || mouseDown; } }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

        /// <summary>Names as Unity's input manager gives them: "space", "escape", "left", "up" ...</summary>
        public static bool GetKey(string name)
        {
            return held.Any(k => string.Equals(k.ToString(), name, StringComparison.OrdinalIgnoreCase)
                || string.Equals(k.ToString().Replace("Arrow", string.Empty), name, StringComparison.OrdinalIgnoreCase));
        }

        public static float GetAxis(string axisName)
        {
            // Only the Horizontal axis exists, and it jumps straight to -1, 0 or 1; Unity's
            // default keyboard axes ease toward their value instead.
            if (axisName != "Horizontal") return 0f;
            return (GetKey(KeyCode.RightArrow) ? 1f : 0f) - (GetKey(KeyCode.LeftArrow) ? 1f : 0f);
        }

        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

        internal static void SetMouse(Vector3 position, bool isHeld)
        {
            mousePosition = position;
            mouseHeld = isHeld;
        }

        internal static void SetKey(KeyCode key, bool isHeld)
        {
            if (isHeld) held.Add(key);
            else held.Remove(key);
        }

        internal static void BeginFrame()
        {
            down.Clear();
            up.Clear();
            down.UnionWith(held.Except(wasHeld));
            up.UnionWith(wasHeld.Except(held));
            mouseDown = mouseHeld && !mouseWasHeld;
            mouseUp = !mouseHeld && mouseWasHeld;
        }

        internal static void EndFrame()
        {
            wasHeld.Clear();
            wasHeld.UnionWith(held);
            mouseWasHeld = mouseHeld;
        }

        internal static void Reset()
        {
            held.Clear();
            wasHeld.Clear();
            down.Clear();
            up.Clear();
            mouseHeld = mouseWasHeld = mouseDown = mouseUp = false;
            mousePosition = Vector3.zero;
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            return assets.TryGetValue(path, out var asset) && asset ? asset : null;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Scenes are loaded through Application; nothing of this class is used.</summary>
    public static class SceneManager { }
}

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult
    {
        Ok,
    }

    public static class Analytics
    {
        /// <summary>Prints the event and its values.</summary>
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Console.WriteLine("analytics: " + customEventName + " " + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value)));
            // Nothing is sent to the analytics service; the event is printed and Ok comes back
            // every time.
            return AnalyticsResult.Ok;
        }
    }
}
