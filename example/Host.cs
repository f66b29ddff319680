// The start: a console host that does the engine's part. It builds the game's scenes in code
// (Unity's scene files are not here) and feeds the player's input from typed commands, one a line.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host {
    /// <summary>
    /// Fill makes a field with one of these names a child of the pausePage object, and the next two
    /// arrays do the same for levelDatails and upgradeGunPage; Level hides those pages, and a
    /// hidden parent hides its children.
    /// </summary>
    static readonly string[] PausePieces = { "pauseHome", "pauseMoreBtn", "pauseReset", "pauseBg", "PauseRetry" };
    static readonly string[] DetailsPieces = { "leveldetaisBG", "crossBtn", "okBtn", "levelDText", "levelTextDetails", "continueText", "LDTargetText1", "LDTargetText2", "LDTargetTime1", "LDTargetTime2" };
    static readonly string[] UpgradePieces = { "upgradeGunBG", "upgradeOKBtn", "upgradeCloseBtn", "buyGunText", "RiskText", "upgradeTitle", "upgradeGunText" };
    // The buttons' places, as fractions of the screen, so that no two overlap.
    static readonly Dictionary<string, Vector3> Places = new Dictionary<string, Vector3> {
        ["ZoomScopeNew"] = new Vector3(0.85f, 0.3f, 0), ["pauseBtn"] = new Vector3(0.95f, 0.9f, 0),
        ["pauseHome"] = new Vector3(0.05f, 0.1f, 0), ["PauseRetry"] = new Vector3(0.05f, 0.2f, 0),
        ["pauseMoreBtn"] = new Vector3(0.05f, 0.3f, 0), ["pauseReset"] = new Vector3(0.05f, 0.4f, 0),
        ["crossBtn"] = new Vector3(0.4f, 0.1f, 0), ["upgradeOKBtn"] = new Vector3(0.4f, 0.3f, 0),
        ["upgradeCloseBtn"] = new Vector3(0.4f, 0.4f, 0), ["Shoot"] = new Vector3(0.6f, 0.6f, 0),
    };

    /// <summary>
    /// Start runs once, then each input line is one command, until ReadLine gives null at the end
    /// of the input.
    /// </summary>
    static void Main() {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null) {
            Run(line);
        }
    }

    /// <summary>A new start: no objects, no saved data, the scenes registered.</summary>
    public static void Start() {
        PlayerLoop.Reset();
        PlayerLoop.SceneLoaded = name => Console.WriteLine("scene " + name);
        PlayerLoop.RegisterScene("LevelselectionNew", LevelSelection);
        PlayerLoop.RegisterScene("Loading", Loading);
        foreach (string theme in new[] { "Theme1", "Theme2", "Theme3" }) {
            PlayerLoop.RegisterScene(theme, Level);
        }
    }

    public static void Run(string line) {
        // An empty or all-space line leaves no words, so FirstOrDefault gives null and the default
        // case prints the help text; a one-word command gets an empty arg.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string arg = words.Length > 1 ? words[1] : "";
        switch (words.FirstOrDefault()) {
            case "load":
                Application.LoadLevel(arg);
                PlayerLoop.Frame();
                PlayerLoop.Frame();
                break;
            case "click":
                Click(arg);
                break;
            case "key":
            case "hold":
            case "release":
                // An unknown key name prints a note and runs no frame.
                if (!Enum.TryParse(arg, out KeyCode key)) {
                    Console.WriteLine("no key " + arg);
                    break;
                }
                // The three commands share these steps. key presses, runs a frame with the key
                // down and held, then lifts it and runs a second frame. hold only presses and runs
                // one frame, leaving the key held. release only lifts the key and runs one frame.
                if (words[0] != "release") {
                    Input.down.Add(key);
                    Input.held.Add(key);
                }
                if (words[0] == "key") {
                    PlayerLoop.Frame();
                }
                if (words[0] != "hold") {
                    Input.held.Remove(key);
                    Input.up.Add(key);
                }
                PlayerLoop.Frame();
                break;
            case "fire":
                GameManagerScript.instance.ShootAction();
                PlayerLoop.Frame();
                break;
            case "cease":
                GameManagerScript.instance.StopShoot();
                PlayerLoop.Frame();
                break;
            case "aim":
                Transform eye = Camera.main.transform;
                // The camera turns straight at the nearest active object tagged Target, putting it
                // at an angle of 0 from the view's forward direction; with no target the view
                // stays as it was, and no frame runs either way.
                GameObject nearest = GameObject.FindGameObjectsWithTag("Target").OrderBy(t => Vector3.Distance(t.transform.position, eye.position)).FirstOrDefault();
                if (nearest) {
                    eye.rotation = Quaternion.LookRotation(nearest.transform.position - eye.position);
                }
                break;
            case "wait":
                // Seconds become whole frames by Math.Round, which rounds halves to even: with a
                // step of 0.5, wait 1.25 gives 2.5 and so 2 frames; a result of 0 or less runs
                // none.
                for (int frames = (int)Math.Round(float.Parse(arg) / PlayerLoop.FrameStep); frames > 0; frames--) {
                    PlayerLoop.Frame();
                }
                break;
            case "pref":
                // The value is the third word, so pref needs both KEY and VALUE; no frame runs.
                PlayerPrefs.SetInt(arg, int.Parse(words[2]));
                break;
            case "show":
                // Only texts that are enabled and whose object is active in the hierarchy are
                // listed, so the pieces of a hidden page stay out.
                Console.WriteLine(Application.loadedLevelName + " timeScale " + Time.timeScale);
                foreach (GameObject o in PlayerLoop.Objects) {
                    GUIText text = o.GetComponent<GUIText>();
                    if (text && text.enabled && o.activeInHierarchy) {
                        Console.WriteLine(o.name + ": " + text.text);
                    }
                }
                break;
            default:
                Console.WriteLine("commands: load SCENE, click NAME, key KEY, hold KEY, release KEY, fire, cease, aim, wait SECONDS, pref KEY VALUE, show");
                break;
        }
    }

    /// <summary>A GUI texture is tapped at the centre of its screen rect; any other object gets OnMouseDown.</summary>
    static void Click(string name) {
        // GameObject.Find sees active objects only, so a button on a hidden page cannot be clicked
        // until its page is shown.
        GameObject target = GameObject.Find(name);
        if (!target) {
            Console.WriteLine("no " + name);
            return;
        }
        GUITexture button = target.GetComponent<GUITexture>();
        if (button) {
            // The tap lands at the rect's centre: ZoomScopeNew, placed at (0.85, 0.3) on the 1280
            // by 800 screen with a zero pixelInset, gives (1088, 240).
            Rect r = button.GetScreenRect();
            Input.mousePosition = new Vector3(r.x + r.width / 2, r.y + r.height / 2, 0);
            Input.mouseDown = true;
        } else {
            // An object without a GUITexture gets OnMouseDown on each of its MonoBehaviours.
            target.SendMessage("OnMouseDown");
        }
        PlayerLoop.Frame();
    }

    /// <summary>
    /// The parent is set before the position, so position is the world place and the local one is
    /// worked out from the parent's.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, Vector3 position = default) {
        GameObject o = new GameObject(name);
        o.transform.parent = parent;
        o.transform.position = position;
        return o;
    }

    /// <summary>
    /// Ten level buttons sit at x = 1 to 10, each with a LevelLoader for its number, the two
    /// sprites Open and Locked, a SpriteRenderer and a child named Lock.
    /// </summary>
    static void LevelSelection() {
        Make("Main Camera").AddComponent<Camera>().gameObject.tag = "MainCamera";
        GameObject music = Make("BGMusic");
        music.AddComponent<AudioSource>();
        // dontDestroyMusic keeps BGMusic across scenes; coming back to this scene makes another
        // BGMusic, which destroys itself because an instance already exists.
        music.AddComponent<dontDestroyMusic>();
        for (int level = 1; level <= 10; level++) {
            GameObject button = Make("Level" + level, null, new Vector3(level, 0, 0));
            LevelLoader loader = button.AddComponent<LevelLoader>();
            loader.Level = level;
            loader.Button = new[] { new Sprite { name = "Open" }, new Sprite { name = "Locked" } };
            button.AddComponent<SpriteRenderer>();
            Make("Lock", button.transform);
        }
    }

    static void Loading() {
        Fill(Make("Loading").AddComponent<LoadingCode>());
    }

    static void Level() {
        GameManagerScript game = Make("GameManager").AddComponent<GameManagerScript>();
        Dictionary<string, GameObject> made = Fill(game);
        // Each name here must be a field that Fill made, or the lookup throws
        // KeyNotFoundException; hiding a page also hides the pieces Fill put under it.
        foreach (string hidden in new[] { "pausePage", "levelDatails", "upgradeGunPage", "introTextMask", "introText" }) {
            made[hidden].SetActive(false);
        }
        // The tag lets Camera.main find this camera; RadarCamera below is untagged, so Camera.main
        // never gives it.
        made["camera"].tag = "MainCamera";
        made["camera"].AddComponent<Camera>();
        Make("RadarCamera").AddComponent<Camera>();
        GameObject character = Make("MainPlayer");
        character.AddComponent<Animator>();
        character.AddComponent<MainCharActions>();
        GunHandler handler = Make("Player").AddComponent<GunHandler>();
        // The gun's model is its own child, so Gun.HideGun can switch it off without turning off
        // the Gun script.
        Gun gun = Make("Sniper", handler.transform).AddComponent<Gun>();
        gun.GunModel = Make("SniperModel", gun.transform);
        handler.Gun = new[] { gun };

        // Two routes in front of the player, above the line of the view, and two start points.
        Transform[] routes = {
            Route("RouteA", new Vector3(-300, 80, 250), new Vector3(-100, 90, 300), new Vector3(100, 100, 300), new Vector3(300, 80, 250), new Vector3(600, 80, 200)),
            Route("RouteB", new Vector3(300, 120, 350), new Vector3(0, 110, 400), new Vector3(-300, 100, 350), new Vector3(-600, 100, 300)),
        };
        GameObject[] starts = { Make("Start1", null, new Vector3(-400, 80, 280)), Make("Start2", null, new Vector3(400, 110, 330)) };
        game.levels = new GameObject[10];
        // Levels alternate by index: i = 0 makes Level1 with its Enemy at Start1 flying RouteA, i
        // = 1 makes Level2 at Start2 on RouteB, and so on up to Level10.
        for (int i = 0; i < 10; i++) {
            game.levels[i] = Make("Level" + (i + 1));
            waypointscript enemy = Helicopter("Enemy", game.levels[i].transform, starts[i % 2].transform.position);
            enemy.wayPoints = Waypoints(routes[i % 2]);
            enemy.Patrolspeed = 40;
        }
        // Prefabs is inactive, so the template Plane under it is not found by
        // FindGameObjectsWithTag and is neither aimed at nor hit.
        GameObject prefabs = Make("Prefabs");
        prefabs.SetActive(false);
        LevelManager spawner = Make("LevelManager").AddComponent<LevelManager>();
        spawner.planes = new[] { Helicopter("Plane", prefabs.transform, Vector3.zero).gameObject };
        spawner.initPos = starts;
        spawner.WaypointGroups = routes;
        spawner.minDelayTime = 1;
        spawner.maxDelayTime = 4;
        spawner.minPatrolSpeed = 30;
        spawner.MaxPatrolSpeed = 50;
        spawner.instantiatePlane = true;
    }

    /// <summary>An enemy tagged "Target" that flies by waypointscript, with a rotor on top.</summary>
    static waypointscript Helicopter(string name, Transform parent, Vector3 position) {
        // The Target tag is what the aim command and Gun.Shoot look for.
        GameObject plane = Make(name, parent, position);
        plane.tag = "Target";
        // The rotor is a child one unit above the body, so it moves and turns with the plane.
        Make("Rotor", plane.transform, position + Vector3.up).AddComponent<RotateHelicopterFan>().axis = RotateHelicopterFan.Axis.up;
        return plane.AddComponent<waypointscript>();
    }

    static Transform Route(string name, params Vector3[] points) {
        Transform route = Make(name).transform;
        // Points become children named name_0, name_1 and so on, in the order given, which is the
        // order Waypoints returns them.
        for (int i = 0; i < points.Length; i++) {
            Make(name + "_" + i, route, points[i]);
        }
        return route;
    }

    static Transform[] Waypoints(Transform route) {
        // An empty route gives an empty array, and waypointscript then destroys the plane on its
        // first Update.
        return Enumerable.Range(0, route.childCount).Select(route.GetChild).ToArray();
    }

    /// <summary>Fills each GUITexture, GUIText and GameObject field of a script with an object of the field's name; a page's pieces go under the page.</summary>
    static Dictionary<string, GameObject> Fill(MonoBehaviour script) {
        Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();
        // Ordering by FieldType != GameObject puts false first, so GameObject fields, the pages
        // among them, are made before GUITexture and GUIText fields; OrderBy is stable, so each
        // group keeps the order GetFields gives.
        foreach (FieldInfo field in script.GetType().GetFields().OrderBy(f => f.FieldType != typeof(GameObject))) {
            Type type = field.FieldType;
            if (type != typeof(GameObject) && type != typeof(GUITexture) && type != typeof(GUIText)) {
                continue;
            }
            // pauseHome, for one, goes under pausePage; a piece that is itself a GameObject field
            // needs its page's field earlier in the order, or the lookup in made throws.
            string page = PausePieces.Contains(field.Name) ? "pausePage" : DetailsPieces.Contains(field.Name) ? "levelDatails" : UpgradePieces.Contains(field.Name) ? "upgradeGunPage" : null;
            // Names not in Places get GetValueOrDefault's zero vector, so their objects sit at the
            // origin.
            GameObject o = made[field.Name] = Make(field.Name, page == null ? null : made[page].transform, Places.GetValueOrDefault(field.Name));
            // GetFields without flags lists public instance fields only, so private fields stay
            // unset.
            field.SetValue(script, type == typeof(GUITexture) ? o.AddComponent<GUITexture>() : type == typeof(GUIText) ? o.AddComponent<GUIText>() : o);
        }
        return made;
    }
}
