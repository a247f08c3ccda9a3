// Stand-in for the Unity engine: PlayerPrefs kept in a file, Debug, Application, and plain holders
// for renderers, sprites, materials, texts and sound, with only the members that src/ and the start
// call. Nothing is drawn and no sound device is used: AudioSource.Play prints the clip's name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Integer settings kept in a file: by default .playerprefs in the user's home folder, or the
    /// file named by the PLAYERPREFS_PATH environment variable. Save writes them.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;

        static string Path
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH");
                return string.IsNullOrEmpty(path) ? System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".playerprefs") : path;
            }
        }

        static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, int>();
                    if (File.Exists(Path))
                        foreach (string[] line in File.ReadAllLines(Path).Select(l => l.Split('\t')).Where(l => l.Length == 2))
                            values[line[0]] = int.Parse(line[1]);
                }
                return values;
            }
        }

        /// <summary>Forgets what was loaded, so the next call reads the file again.</summary>
        internal static void Reload()
        {
            values = null;
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            return Values.TryGetValue(key, out int value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        public static void Save()
        {
            File.WriteAllLines(Path, Values.Select(p => p.Key + "\t" + p.Value));
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static int targetFrameRate;

        /// <summary>Raised by Quit; the start ends the run.</summary>
        public static event Action quitting;

        public static void OpenURL(string url)
        {
            Console.WriteLine("[open] " + url);
        }

        public static void Quit()
        {
            Console.WriteLine("[quit]");
            if (quitting != null)
                quitting();
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditModeAttribute : Attribute
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class Material : Object
    {
        public Color color = new Color(1, 1, 1);
    }

    public class Renderer : Component
    {
        internal Material sharedMaterial = new Material();
        [NonSerialized] bool ownMaterial;
        public string sortingLayerName = "Default";
        public int sortingOrder;

        /// <summary>This renderer's own material, copied from the shared one on first use.</summary>
        public Material material
        {
            get
            {
                if (!ownMaterial)
                {
                    sharedMaterial = new Material { color = sharedMaterial.color };
                    ownMaterial = true;
                }
                return sharedMaterial;
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float pitch = 1;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("[sound] " + (clip ? clip.name : "(no clip)"));
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}
