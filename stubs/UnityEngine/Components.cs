// Stand-in for the Unity engine: the components, assets and services that the game's scripts call.
// Nothing is drawn or heard: GUI elements only keep their texts, places and sizes, and sound is
// silent.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
    public class Texture : Object { }

    public class AudioClip : Object { }

    public class Sprite : Object { }

    public class SpriteRenderer : Component {
        public Sprite sprite;
    }

    public class GUITexture : Behaviour {
        public Rect pixelInset;
        public Texture texture;

        /// <summary>The transform's position as a fraction of the screen, plus pixelInset.</summary>
        public Rect GetScreenRect() {
            Vector3 p = transform.position;
            return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
        }
    }

    public class GUIText : Behaviour {
        public string text = "";
        public int fontSize;
        public Color color;
    }

    public class Camera : Behaviour {
        public float fieldOfView = 60;

        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c);
    }

    public class AudioSource : Behaviour {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
    }

    public static class AudioListener {
        public static float volume = 1;
    }

    public class Animator : Behaviour {
        readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public void SetTrigger(string name) {
            parameters[name] = true;
        }

        public void SetBool(string name, bool value) {
            parameters[name] = value;
        }

        public bool GetBool(string name) {
            return parameters.TryGetValue(name, out bool value) && value;
        }
    }

    public class WaitForSeconds {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    public static class Screen {
        public static int width = 1280, height = 800;
    }

    /// <summary>Kept in memory.</summary>
    public static class PlayerPrefs {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static string GetString(string key) => values.TryGetValue(key, out object v) && v is string s ? s : "";
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Resources {
        /// <summary>The file of that name in the Resources folder beside the program: a Texture for an image, an AudioClip for a sound, else null.</summary>
        public static Object Load(string name) {
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            string file = Directory.Exists(folder) ? Directory.GetFiles(folder, name + ".*").FirstOrDefault() : null;
            Object asset = Path.GetExtension(file) switch {
                ".png" or ".jpg" => new Texture(),
                ".wav" or ".ogg" => new AudioClip(),
                _ => null
            };
            if (asset) {
                asset.name = name;
            }
            return asset;
        }
    }

    public static class Debug {
        public static void Log(object message) {
            Console.WriteLine(message);
        }
    }
}
