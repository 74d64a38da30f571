// Stand-in for the Unity engine: keys, touches and saved preferences; the host sets the keys and touches.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { X, Z, UpArrow, DownArrow, LeftArrow, RightArrow }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        // the frame each held key went down in; 0 until the next frame begins
        static Dictionary<KeyCode, int> held = new Dictionary<KeyCode, int>();
        static Touch? touch;

        public static void Hold(KeyCode key) { if (!held.ContainsKey(key)) held[key] = 0; }
        public static void Release(KeyCode key) { held.Remove(key); }
        public static void SetTouch(Vector2? position) { touch = position == null ? (Touch?)null : new Touch { position = position.Value }; }

        internal static void NewFrame()
        {
            foreach (var key in new List<KeyCode>(held.Keys))
                if (held[key] == 0) held[key] = Engine.frameCount;
        }

        public static bool GetKey(KeyCode key) => held.ContainsKey(key);
        public static bool GetKeyDown(KeyCode key) => held.TryGetValue(key, out var frame) && frame == Engine.frameCount;
        public static bool GetMouseButton(int button) => button == 0 && touch != null;
        public static int touchCount => touch == null ? 0 : 1;
        /// <summary>
        /// The index is ignored, whereas Unity throws for an index past touchCount.
        /// </summary>
        public static Touch GetTouch(int index) => touch.Value;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory for the run only, whereas Unity saves preferences to disk.
        /// </summary>
        static Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static int GetInt(string key) => prefs.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static string GetString(string key) => prefs.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetString(string key, string value) { prefs[key] = value; }
        public static void DeleteAll() { prefs.Clear(); }
    }
}
