// Stand-in for the Unity engine: the player loop that runs the scripts, frame by frame, on a fixed
// step. It calls Awake, Start, Update and OnMouseDown by name, runs Invoke and coroutines on scaled
// time, and at the end of a frame destroys what was destroyed and loads the level that was asked for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    /// <summary>
    /// Unlike Unity, Awake is not called when a script is added: it waits for the start of the next
    /// Frame call, and a script added during Update also starts and updates only then.
    /// </summary>
    public static class PlayerLoop {
        public static float FrameStep = 0.02f;
        /// <summary>Every object of the loaded scenes, in the order made.</summary>
        public static readonly List<GameObject> Objects = new List<GameObject>();
        /// <summary>Told the name of each scene as it loads.</summary>
        public static Action<string> SceneLoaded;
        internal static string pendingLevel;
        internal static readonly List<Object> doomed = new List<Object>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        class Routine {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float wait;
        }

        /// <summary>Registers the code that builds a scene; Application.LoadLevel builds it.</summary>
        public static void RegisterScene(string name, Action build) {
            scenes[name] = build;
        }

        /// <summary>Destroys every object and forgets all saved data: a new start.</summary>
        public static void Reset() {
            foreach (GameObject o in Objects.ToList()) {
                Kill(o);
            }
            routines.Clear();
            doomed.Clear();
            pendingLevel = null;
            PlayerPrefs.DeleteAll();
            Time.timeScale = 1;
            AudioListener.volume = 1;
            Input.held.Clear();
            Input.EndFrame();
        }

        public static void Frame() {
            // deltaTime is always FrameStep times timeScale here, where Unity measures the real
            // time of each frame.
            Time.deltaTime = FrameStep * Time.timeScale;
            for (bool woke = true; woke; ) {
                woke = false;
                foreach (MonoBehaviour b in Behaviours()) {
                    if (b && !b.awoken && b.gameObject.activeInHierarchy) {
                        b.awoken = woke = true;
                        Call(b, "Awake");
                    }
                }
            }
            List<MonoBehaviour> running = Behaviours();
            foreach (MonoBehaviour b in running) {
                if (Runs(b) && !b.started) {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            foreach (MonoBehaviour b in running) {
                if (Runs(b) && b.started) {
                    Call(b, "Update");
                }
            }
            foreach (Routine r in routines.ToList()) {
                r.wait -= Time.deltaTime;
                if (!r.owner) {
                    routines.Remove(r);
                } else if (r.wait <= 1e-4f) {
                    Resume(r);
                }
            }
            Input.EndFrame();
            foreach (Object o in doomed.ToList()) {
                Kill(o);
            }
            doomed.Clear();
            if (pendingLevel != null) {
                string name = pendingLevel;
                pendingLevel = null;
                foreach (GameObject o in Objects.ToList()) {
                    if (o && !o.kept && o.transform.parent == null) {
                        Kill(o);
                    }
                }
                Application.loadedLevelName = name;
                SceneLoaded?.Invoke(name);
                if (scenes.TryGetValue(name, out Action build)) {
                    build();
                }
            }
        }

        static List<MonoBehaviour> Behaviours() {
            return Objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
        }

        static bool Runs(MonoBehaviour b) {
            return b && b.awoken && b.enabled && b.gameObject.activeInHierarchy;
        }

        /// <summary>Calls a script's method by name, private or not; an IEnumerator it returns runs as a coroutine.</summary>
        internal static void Call(MonoBehaviour b, string name) {
            (Type, string) key = (b.GetType(), name);
            if (!methods.TryGetValue(key, out MethodInfo m)) {
                m = methods[key] = key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            }
            try {
                if (m?.Invoke(b, null) is IEnumerator routine) {
                    StartRoutine(b, routine);
                }
            } catch (TargetInvocationException e) {
                Console.WriteLine("Exception in " + key.Item1.Name + "." + name + ": " + e.InnerException);
            }
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body) {
            Routine r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Resume(r);
        }

        static void Resume(Routine r) {
            try {
                if (r.body.MoveNext()) {
                    r.wait = r.body.Current is WaitForSeconds w ? w.seconds : 0;
                    return;
                }
            } catch (Exception e) {
                Console.WriteLine("Exception in " + r.owner.GetType().Name + ": " + e);
            }
            routines.Remove(r);
        }

        internal static void Kill(Object o) {
            o.destroyed = true;
            if (o is Component c) {
                c.gameObject.components.Remove(c);
                return;
            }
            GameObject g = (GameObject)o;
            foreach (Transform child in g.transform.children.ToList()) {
                Kill(child.gameObject);
            }
            foreach (Component c2 in g.components) {
                c2.destroyed = true;
            }
            g.transform.parent?.children.Remove(g.transform);
            Objects.Remove(g);
        }
    }

    public static class Time {
        public static float timeScale = 1;
        public static float deltaTime;
    }

    public static class Application {
        public static string loadedLevelName = "";

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadLevel(string name) {
            PlayerLoop.pendingLevel = name;
        }

        /// <summary>
        /// Only prints the URL, where Unity opens it in the browser or the app that handles it.
        /// </summary>
        public static void OpenURL(string url) {
            Console.WriteLine("OpenURL " + url);
        }
    }

    public enum KeyCode { A, Escape, LeftControl }

    /// <summary>Answers what the host set for the current frame.</summary>
    public static class Input {
        public static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        public static bool mouseDown;
        public static Vector3 mousePosition;

        public static bool GetKey(KeyCode key) {
            return held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key) {
            return down.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key) {
            return up.Contains(key);
        }

        /// <summary>
        /// Only the left button, 0, can report a press here, where Unity also reports the right and
        /// middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) {
            return button == 0 && mouseDown;
        }

        internal static void EndFrame() {
            down.Clear();
            up.Clear();
            mouseDown = false;
        }
    }
}
