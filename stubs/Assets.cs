// Stand-in for the Unity engine's audio, sprites, assets, attributes and PlayerPrefs (UnityEngine),
// with only what the game's scripts and the start call. It is not the engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        float level = 1f;

        /// <summary>
        /// Clamped to 0..1, as Unity does.
        /// </summary>
        public float volume
        {
            get => level;
            set => level = Math.Clamp(value, 0f, 1f);
        }

        /// <summary>
        /// The stand-in for the speaker: prints the source and the clip.
        /// </summary>
        public void PlayOneShot(AudioClip clip) => Console.WriteLine($"{name} plays {clip.name}");
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class ScriptableObject : Object
    {
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName, menuName;
    }

    public class SerializeFieldAttribute : Attribute
    {
    }

    /// <summary>
    /// The stand-in for the player's prefs store: whole numbers kept as key=value lines in a file.
    /// </summary>
    public static class PlayerPrefs
    {
        public static string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

        public static int GetInt(string key) => Read().TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> prefs = Read();
            prefs[key] = value;
            File.WriteAllLines(path, prefs.Select(pref => $"{pref.Key}={pref.Value}"));
        }

        static Dictionary<string, int> Read() => File.Exists(path)
            ? File.ReadAllLines(path).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
            : new Dictionary<string, int>();
    }
}
