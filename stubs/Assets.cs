// Stand-in for the Unity engine's assets and services that the scripts touch: saved preferences
// (a plain text file), JSON, renderers and materials (no drawing), colliders (no physics), audio
// (no sound device: a play is only recorded), sprites, fonts, cameras and the UI's point mapping.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Keys and values in a text file, one "key=value" a line. The file's path comes from the
    /// PLAYERPREFS environment variable, else PlayerPrefs.txt in the working folder. It is read at
    /// first use and written by Save.
    /// </summary>
    public static class PlayerPrefs
    {
        public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt";
        static Dictionary<string, string> s_Keys;

        static Dictionary<string, string> Keys
        {
            get
            {
                if (s_Keys == null)
                {
                    s_Keys = new Dictionary<string, string>();
                    if (File.Exists(path))
                        foreach (string line in File.ReadAllLines(path).Where(l => l.Contains('=')))
                            s_Keys[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
                }
                return s_Keys;
            }
        }

        /// <summary>For the host and tests: forgets unsaved keys; the file is read again at next use.</summary>
        public static void Reset() { s_Keys = null; }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Keys.TryGetValue(key, out string value) && int.TryParse(value, out int i) ? i : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Keys.TryGetValue(key, out string value) ? value : defaultValue;
        }

        public static void SetString(string key, string value) { Keys[key] = value; }

        public static void Save()
        {
            File.WriteAllLines(path, Keys.Select(k => k.Key + "=" + k.Value));
        }
    }

    /// <summary>The public fields of an object as JSON, and back.</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions s_Options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), s_Options); }

        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, s_Options); }
    }

    public class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    /// <summary>A shader and the colour properties that have been given a value.</summary>
    public class Material : Object
    {
        readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
        public Shader shader;

        public Material(Shader shader) { this.shader = shader; }

        public Color color
        {
            get { return m_Colors.TryGetValue("_Color", out Color c) ? c : Color.white; }
            set { m_Colors["_Color"] = value; }
        }

        public bool HasProperty(string name) { return m_Colors.ContainsKey(name); }
    }

    public class Renderer : Component
    {
        public Material[] sharedMaterials = new Material[0];
    }

    public class Collider : Component { }

    public class Camera : Behaviour { }

    public class AudioClip : Object { }

    public class Sprite : Object { }

    public class Font : Object { }

    /// <summary>Plays nothing aloud: each play is recorded in played.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public readonly List<AudioClip> played = new List<AudioClip>();

        public void Play() { played.Add(clip); }

        public void PlayOneShot(AudioClip clip) { played.Add(clip); }
    }

    public static class RectTransformUtility
    {
        /// <summary>Screen space is the canvas's world space here, so the point maps straight into the rectangle.</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = rect.InverseTransformPoint(screenPoint);
            return true;
        }
    }
}
