// Stands in for Unity's engine API: PlayerPrefs, Resources, assets, audio, animator, renderers and canvas components.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// A typed key-value store kept in a JSON file (env var GAME_PREFS, default playerprefs.json beside the game).
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store;

        static string FilePath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("GAME_PREFS");
                return string.IsNullOrEmpty(p) ? Path.Combine(AppContext.BaseDirectory, "playerprefs.json") : p;
            }
        }

        static Store S
        {
            get
            {
                if (store == null)
                {
                    try { store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : null; }
                    catch (Exception e) { Debug.LogError(e.Message); }
                    if (store == null) store = new Store();
                }
                return store;
            }
        }

        internal static void Forget() { store = null; }

        static void Put<T>(Dictionary<string, T> d, string key, T value)
        {
            T old;
            bool same = d.TryGetValue(key, out old) && Equals(old, value);
            if ((object)d != S.ints) same &= !S.ints.Remove(key);
            if ((object)d != S.strings) same &= !S.strings.Remove(key);
            d[key] = value;
            // Every Set that changes a value, or moves a key from one type to the other, writes
            // the JSON file at once. Unity writes PlayerPrefs to disk only on Save or when the
            // application quits.
            if (!same) Save();
        }

        static T Get<T>(Dictionary<string, T> d, string key, T def)
        {
            T v;
            return d.TryGetValue(key, out v) ? v : def;
        }

        public static void SetInt(string key, int value) { Put(S.ints, key, value); }
        public static void SetString(string key, string value) { Put(S.strings, key, value); }
        public static int GetInt(string key, int defaultValue = 0) { return Get(S.ints, key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(S.strings, key, defaultValue); }
        public static bool HasKey(string key) { return S.ints.ContainsKey(key) || S.strings.ContainsKey(key); }

        public static void DeleteKey(string key)
        {
            S.ints.Remove(key);
            S.strings.Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            store = new Store();
            Save();
        }

        public static void Save()
        {
            try
            {
                string dir = Path.GetDirectoryName(FilePath);
                if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
                File.WriteAllText(FilePath, JsonSerializer.Serialize(S));
            }
            catch (Exception e) { Debug.LogError(e.Message); }
        }
    }

    /// Loads from the Resources folder beside the game: text files as TextAsset, .png as Sprite, else null.
    public static class Resources
    {
        public static Object Load(string path)
        {
            string b = Path.Combine(AppContext.BaseDirectory, "Resources", path), name = Path.GetFileName(path);
            foreach (string ext in new[] { ".json", ".xml", ".txt" })
                if (File.Exists(b + ext)) return new TextAsset(File.ReadAllText(b + ext)) { name = name };
            return File.Exists(b + ".png") ? new Sprite { name = name } : null;
        }
        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
        public override string ToString() { return text; }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Rect rect;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Both methods are empty here, so no sound ever plays, unlike Unity.
        /// </summary>
        public void Play() { }
        public void PlayOneShot(AudioClip clip) { }
    }

    /// States given by the host (AddState) send their event method when they end.
    public class Animator : Behaviour
    {
        static readonly List<Animator> playing = new List<Animator>();
        Dictionary<string, KeyValuePair<float, string>> states = new Dictionary<string, KeyValuePair<float, string>>();
        [NonSerialized] string pending;
        [NonSerialized] double due;

        public void AddState(string state, float length, string eventMethod) { states[state] = new KeyValuePair<float, string>(length, eventMethod); }

        public void Play(string stateName)
        {
            KeyValuePair<float, string> s;
            pending = states.TryGetValue(stateName, out s) ? s.Value : null;
            due = PlayerLoop.time + s.Key;
            if (!string.IsNullOrEmpty(pending) && !playing.Contains(this)) playing.Add(this);
        }

        internal static void Tick()
        {
            foreach (Animator a in playing.ToArray())
            {
                if (!a.dead && !string.IsNullOrEmpty(a.pending) && PlayerLoop.time + 1e-6 < a.due) continue;
                playing.Remove(a);
                string m = a.pending;
                a.pending = null;
                if (!a.dead && !string.IsNullOrEmpty(m) && a.go.activeInHierarchy) PlayerLoop.Send(a.go, m);
            }
        }

        internal static void Clear() { playing.Clear(); }
    }

    public class AnimationState { }

    public class Renderer : Behaviour
    {
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer { }

    public class TrailRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        List<Vector3> points = new List<Vector3> { Vector3.zero, Vector3.forward };
        public float endWidth = 1f;
        public void SetPosition(int index, Vector3 position)
        {
            while (points.Count <= index) points.Add(Vector3.zero);
            points[index] = position;
        }
        public Vector3 GetPosition(int index) { return index < points.Count ? points[index] : Vector3.zero; }
        /// <summary>
        /// Keeps only the end width here; Unity's SetWidth sets both the start and end widths.
        /// </summary>
        public void SetWidth(float start, float end) { endWidth = end; }
    }

    public class Canvas : Behaviour { }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool blocksRaycasts = true;
    }
}
