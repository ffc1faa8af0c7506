// The host's part, as Unity's player and scene files would do it (neither is here): builds the two
// scenes and the prefabs in code, with blank placeholders for art and sound, runs the frames, and
// turns the player's typed input into device input. Scene 1, the game, is the default; scene 0 is
// the walk scene for the Cardboard scripts.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// Keys of the PlayerPrefs integers that show prints, each with its stored value, so scores,
    /// counts and settings can be read back from the console between frames.
    /// </summary>
    static readonly string[] mKeys = { "MusicStatus", "SoundStatus", "BUYFullVersion", "BoostAds", "HighScore",
        "CurrentScore", "PlayedCount", "PlayNow", "RestartGame", "Restart", "TutorialImg" };
    /// <summary>
    /// Game-scene HUD objects; show lists those that GameObject.Find returns, and only while
    /// GameManager.instance is set.
    /// </summary>
    static readonly string[] mHud = { "RunningHUD", "Tutorial", "FullVersionOffer", "Glass" };
    /// <summary>
    /// Objects whose position, facing and any renderer colour show prints; names not present in the
    /// loaded scene are skipped.
    /// </summary>
    static readonly string[] mWalk = { "Target", "Pivot", "MovingCube", "Player", "CardboardMain", "Head" };
    /// <summary>
    /// Input queued by commands since the last wait, held as one multicast delegate; the next wait
    /// hands all of it to its first frame and clears it.
    /// </summary>
    static Action mInput;

    public static void Main(string[] args)
    {
        // The optional first argument is the index into Engine.scenes: 0 for the walk scene, 1
        // (the default) for the game. A non-numeric argument makes int.Parse throw before any
        // frame runs.
        Load(args.Length > 0 ? int.Parse(args[0]) : 1);
        string line;
        while (!Application.QuitRequested && (line = Console.ReadLine()) != null) Command(line);
    }

    public static void Load(int scene)
    {
        // The array's order is the scene numbering, so it must stay WalkScene then GameScene. It
        // is filled before LoadScene because Step builds a pending scene from this array at the
        // end of its frame, after that frame's Start and Update, so the new objects first start in
        // the following frame.
        Engine.scenes = new Action[] { WalkScene, GameScene };
        SceneManager.LoadScene(scene);
        Engine.Step();
    }

    /// <summary>One line of the player's input; all but wait and show take effect in the next frame.</summary>
    public static void Command(string line)
    {
        // Empty entries are dropped so extra spaces do no harm; a blank line leaves w empty,
        // FirstOrDefault gives null and the null case does nothing.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Every word after the command, joined with single spaces, so names that contain a space,
        // such as "Main Camera", work for look and tap.
        string arg = string.Join(" ", w.Skip(1));
        switch (w.FirstOrDefault())
        {
            case "wait":
                // "wait 3" runs three frames. The queued input goes to the first of them, and the
                // other two get none because mInput is swapped out and cleared before each Step. A
                // missing count throws on w[1]; zero or less runs no frame and leaves the input
                // queued.
                for (int i = int.Parse(w[1]); i > 0; i--)
                {
                    Action input = mInput;
                    mInput = null;
                    Engine.Step(input);
                }
                break;
            // The object is looked up when the frame runs, not when the command is typed; "look"
            // with no name passes null to CurserPointerObject.
            case "look": mInput += () => MelvinorCardboard.Instance.CurserPointerObject(arg == "" ? null : Named(arg)); break;
            case "trigger": mInput += () => Cardboard.SDK.PressTrigger(); break;
            // Enum.Parse is case-sensitive, so the name must match a KeyCode member exactly, such
            // as Escape, which ScreenManager reads with Input.GetKeyUp and passes to the shown
            // screen's CustomBackButton.
            case "key": mInput += () => Input.Release(Enum.Parse<KeyCode>(arg)); break;
            // A GUIItem hands this message to its enclosing screen's OnSelectedEvent; when the
            // name is not found, nothing is sent.
            case "tap": mInput += () => Named(arg)?.SendMessage("OnMouseUpAsButton"); break;
            // Only x is set; y and z become 0.
            case "tilt": mInput += () => Input.acceleration = new Vector3(F(w[1]), 0, 0); break;
            case "turn":
                // Replaces, and does not add to, the local rotation of CardboardMain's first
                // child, which both scenes build as Head. The first number is yaw, and the
                // optional second is negated into the x angle so that positive values look up:
                // "turn 30 10" gives Euler(-10, 30, 0), and "turn 30" gives Euler(0, 30, 0).
                mInput += () => GameObject.Find("CardboardMain").transform.GetChild(0).localRotation =
                    Quaternion.Euler(w.Length > 2 ? -F(w[2]) : 0, F(w[1]), 0);
                break;
            // Prints at once, between frames, instead of being queued.
            case "show": Show(); break;
            case null: break;
            default: Console.WriteLine("unknown command: " + line); break;
        }
    }

    /// <summary>
    /// Invariant culture, so "0.5" parses the same whatever the machine's locale.
    /// </summary>
    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static GameObject Named(string name)
    {
        GameObject g = GameObject.Find(name);
        // A miss is reported and null is returned; look passes that null on, and tap's ?. skips
        // the send.
        if (g == null) Console.WriteLine("nothing named " + name + " is shown");
        return g;
    }

    static void Show()
    {
        foreach (GUIItemsManager screen in Object.FindObjectsOfType<GUIItemsManager>())
        {
            // Lists only the direct children whose own active flag is set; the Text labels below
            // come from the whole subtree.
            Console.WriteLine("screen " + screen.name + ": " + string.Join(", ", Enumerable.Range(0, screen.transform.childCount)
                .Select(screen.transform.GetChild).Where(c => c.gameObject.activeSelf).Select(c => c.name)));
            foreach (Text text in screen.GetComponentsInChildren<Text>()) Console.WriteLine("  " + text.name + ": " + text.text);
        }
        // A set GameManager.instance serves as the sign that the game scene is loaded.
        if (GameManager.instance != null) Console.WriteLine("hud: " + string.Join(", ", mHud.Where(n => GameObject.Find(n) != null)));
        foreach (GameObject g in mWalk.Select(GameObject.Find).Where(g => g != null))
            Console.WriteLine(g.name + " at " + g.transform.position + " facing " + g.transform.forward
                + (g.GetComponent<Renderer>() is Renderer r ? ", colour " + r.material.color : ""));
        // The roll's first child is the Ball that GameScene places three units below it.
        foreach (Roll roll in Object.FindObjectsOfType<Roll>())
            Console.WriteLine($"roll: z {roll.transform.position.z:0.0}, speed {roll.Speed:0.00}, ball at {roll.transform.GetChild(0).position}");
        Console.WriteLine("prefs: " + string.Join(", ", mKeys.Select(k => k + " " + PlayerPrefs.GetInt(k))));
    }

    /// <summary>
    /// The parent is set before the local position, so x, y and z are relative to the parent, or to
    /// the world when parent is null.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject g = new GameObject(name);
        g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    /// <summary>
    /// Makes a new object with one component T and returns the component, not the object.
    /// </summary>
    static T Add<T>(string name, Transform parent = null) where T : Component, new() => Obj(name, parent).AddComponent<T>();

    /// <summary>Sets a serialized field, private ones too, as the inspector does.</summary>
    public static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

    /// <summary>A gaze button whose click, and second of steady gaze, call the action; a tap item too.</summary>
    static GameObject Button(string name, Transform parent, UnityAction action, bool dwell = true, bool tap = true)
    {
        UIButtonScript button = Add<UIButtonScript>(name, parent);
        button._OnClick.AddListener(action);
        // With dwell, a steady gaze that raises _OnPointerTimeSucces calls the same action as a
        // click.
        if (dwell) button._OnPointerTimeSucces.AddListener(action);
        // A tap does not call the action itself: GUIItem hands the item to the enclosing screen's
        // OnSelectedEvent, which has to recognise the button by its name.
        if (tap) button.gameObject.AddComponent<GUIItem>();
        return button.gameObject;
    }

    static GameObject Slide(GameObject item, float x, float y)
    {
        // The item starts one unit left of where it should end; MenuItemEntryAnim then moves it at
        // 0.05 per frame, and the screen's entry animation waits until it arrives.
        item.transform.localPosition = new Vector3(x - 1, y, 0);
        item.AddComponent<MenuItemEntryAnim>()._EndPos = new Vector3(x, y, 0);
        return item;
    }

    static void Countdown(GUIItemsManager screen)
    {
        // Set looks fields up by name, so the screen's type must declare _Img321GO, _Txtr3,
        // _Txtr2, _Txtr1 and _TxtrGO; GetField gives null for a missing one, and the SetValue call
        // on it then throws.
        Set(screen, "_Img321GO", Add<RawImage>("321GO", screen.transform));
        foreach (string n in new[] { "3", "2", "1", "GO" }) Set(screen, "_Txtr" + n, new Texture { name = n });
    }

    static void WalkScene()
    {
        GameObject main = Obj("CardboardMain");
        main.AddComponent<CardBoardInitialize>();
        GameObject head = Obj("Head", main.transform);
        head.AddComponent<CardboardHead>();
        GameObject pivot = Obj("Pivot");
        pivot.AddComponent<CameraRotationPoint>()._GoHead = head;
        Add<CubeMove>("MovingCube", null)._GoRotationalPoint = pivot;
        Add<PlayerMoving>("Player")._GoRotationalPoint = pivot;
        Teleport target = Add<Teleport>("Target");
        // Five units ahead on z. The Collider and Renderer added below let the gaze hit it and let
        // show print its colour.
        target.transform.localPosition = new Vector3(0, 0, 5);
        target.gameObject.AddComponent<Collider>();
        target.gameObject.AddComponent<Renderer>();
        Obj("TargetFace", target.transform);
        UIButtonScript gaze = target.gameObject.AddComponent<UIButtonScript>();
        // Gaze enter and exit toggle SetGazedAt, and a click calls TeleportRandomly.
        gaze._OnPointerEnter.AddListener(() => target.SetGazedAt(true));
        gaze._OnPointerExit.AddListener(() => target.SetGazedAt(false));
        gaze._OnClick.AddListener(target.TeleportRandomly);
        Add<UnityEventScript>("EventCube").transform.localPosition = new Vector3(3, 0, 5);
    }

    static void GameScene()
    {
        // Each builder is registered under the name that ScreenManager.LoadScreen passes to
        // Resources.Load, so the names, including the space in "VR_RunningScreen 1", must match
        // exactly.
        Resources.Add("VR_MainMenuScreen", () => Menu("VR_MainMenuScreen"));
        Resources.Add("MainmenuScreen", () => Menu("MainmenuScreen"));
        Resources.Add("VR_HowToPlayScreen", () => HowTo("VR_HowToPlayScreen"));
        Resources.Add("HowToPlayScreen", () => HowTo("HowToPlayScreen"));
        Resources.Add("VR_RunningScreen 1", Running);
        Resources.Add("VR_PauseScreen", Pause);
        Resources.Add("VR_EndScreen", End);

        // The main camera sits two units behind the roll, which starts at z -48.
        GameObject camera = Obj("Main Camera", null, 0, 0, -50);
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        GameObject uiCamera = Obj("UICamera");
        uiCamera.AddComponent<Camera>();
        // CameraActivation switches this UI camera's culling mask between the menu view and the
        // run view.
        Add<CameraActivation>("CameraActivation")._GoUICamera = uiCamera;
        Add<CurveControl>("CurveController");
        Add<FogColorAnimator>("FogColorAnimator");
        GlassEffect glass = Add<GlassEffect>("Glass");
        // The glass overlay starts fully transparent, and the object starts inactive.
        glass.gameObject.AddComponent<GUITexture>().color = new Color(1, 1, 1, 0);
        Set(glass, "_Speed", 2f);
        glass.gameObject.SetActive(false);

        Roll roll = Add<Roll>("Roll");
        roll.transform.localPosition = new Vector3(0, 0, -48);
        roll.gameObject.AddComponent<Rigidbody>();
        roll.gameObject.AddComponent<AudioSource>();
        // The Ball hangs three units below the roll, the same radius at which Obstacle places its
        // parts, so its unit collider can meet a part at the matching angle. Because the roll has
        // a Rigidbody, Engine.Physics tests the roll's colliders against every other collider.
        Obj("Ball", roll.transform, 0, -3, 0).AddComponent<Collider>();
        roll._CameraShake = camera.AddComponent<CameraShake>();
        roll._TurnSpeed = 90;
        roll._MinimumSpeed = 7;
        roll._MaximumSpeed = 18;
        // Private fields are reached through Set. The forward speed starts at 12, between the 7
        // and 18 given as minimum and maximum.
        Set(roll, "_ForwardSpeed", 12f);
        Set(roll, "_GlassEffect", glass);

        PlatformHandler handler = Add<PlatformHandler>("PlatformHandler");
        Set(roll, "_PlatformHandler", handler);
        handler._GoDummyplatForm = Obj("DummyPlatform");
        // Six platforms are laid end to end from the roll's z. Platform i is centred at -48 + i ×
        // _ZDiff, using the handler's _ZDiff as it stands now, and its collider is _ZDiff deep, so
        // neighbours touch without gaps; with a _ZDiff of 20 the centres are -48, -28, -8, 12, 32
        // and 52.
        handler._Platform = new Transform[6];
        for (int i = 0; i < handler._Platform.Length; i++)
        {
            GameObject platform = Obj("Platform" + i, null, 0, 0, -48 + i * handler._ZDiff);
            platform.tag = "Platform";
            platform.AddComponent<Platform>()._Ids = i;
            platform.AddComponent<Collider>().size = new Vector3(10, 10, handler._ZDiff);
            handler._Platform[i] = platform.transform;
        }
        handler._MtrlCube = new Material { name = "Cube" };
        handler._Mat_Hex = new Material { name = "Hex" };
        handler._Mat_Obstacles = new Material { name = "Obstacles" };
        handler._Mat_Arrow = new Material { name = "Arrow" };
        // Three hex colours and three obstacle colours.
        handler.HexColor = new[] { new Color(0.2f, 0.4f, 1), new Color(1, 0.3f, 0.6f), new Color(0.3f, 1, 0.4f) };
        handler.ObstacleColor = new[] { new Color(1, 0.5f, 0), new Color(0.9f, 0.9f, 0.1f), new Color(0.6f, 0.1f, 1) };
        // Obstacle prefabs grouped by difficulty: easy ones have two or three parts, medium four
        // and hard five, and each includes a Booster part. The lists can be added to because
        // Engine.Added fills null list fields when the component is added.
        handler._EasyPrefabs.Add(Obstacle("Easy1", "Cube 0", "Booster 180"));
        handler._EasyPrefabs.Add(Obstacle("Easy2", "Cube 0", "Cube 90", "Booster 180"));
        handler._MediumPrefabs.Add(Obstacle("Medium1", "Cube 0", "Cube 90", "Cube 270", "Booster 180"));
        handler._HardPrefabs.Add(Obstacle("Hard1", "Cube 0", "Cube 90", "Cube 180", "Cube 270", "Booster 135"));

        // The game scene has its own CardboardMain with Head as its first child, which the turn
        // command relies on.
        GameObject main = Obj("CardboardMain");
        main.AddComponent<CardBoardInitialize>();
        Obj("Head", main.transform).AddComponent<CardboardHead>();
        GameObject screen = Obj("Screen");
        screen.tag = "Screen";
        Obj("Logo", screen.transform);

        GameManager manager = Add<GameManager>("GameManager");
        manager._MainCamera = camera.GetComponent<Camera>();
        // Every public AudioClip field of GameManager gets a blank clip named after the field
        // without its leading underscores, so the audio log shows which sound played.
        foreach (FieldInfo clip in typeof(GameManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
            clip.SetValue(manager, new AudioClip { name = clip.Name.TrimStart('_') });
        manager._ROll = roll.gameObject;
        manager._runningScreen = Obj("RunningHUD");
        manager._GoVRRunningScreen = Obj("VRRunningHUD", manager._runningScreen.transform);
        manager._GoVRRunningScreen.AddComponent<VRRunningScreenScript>()._GoTutorialImage = Obj("Tutorial", manager._GoVRRunningScreen.transform);
        // Buy reacts only to a click: it has no dwell and no tap item.
        Button("Buy", manager._GoVRRunningScreen.transform, manager.FullVersionPopUp, false, false);
        manager._runningScreen.SetActive(false);
        manager._321GoScreen = Obj("321GoHUD");
        manager._321GoScreen.SetActive(false);
        manager._GoBuyFullVersion = Obj("FullVersionOffer");
        // Close reacts to a click and to dwell, but not to a tap.
        Button("Close", manager._GoBuyFullVersion.transform, manager.CloseFullVersionPopUp, tap: false);
        manager._GoBuyFullVersion.SetActive(false);
        manager._GoTrailTimer = Obj("TrailTimer");
        // ScreenManager loads VR_MainMenuScreen in its Start, in the first frame after the scene
        // is built.
        Add<ScreenManager>("ScreenManager")._FirstScreen = "VR_MainMenuScreen";
    }

    /// <summary>An obstacle prefab: parts such as "Cube 90", tagged, round the tunnel at that angle.</summary>
    static GameObject Obstacle(string name, params string[] parts) => Resources.Add(name, () =>
    {
        GameObject obstacle = Obj(name);
        foreach (string[] part in parts.Select(p => p.Split(' ')))
        {
            GameObject g = Obj(part[0], obstacle.transform);
            // The part's first word gives both its name and its tag.
            g.tag = part[0];
            // The angle turns (0, -3, 0) about z: "Cube 0" sits at (0, -3, 0), "Cube 90" at (3, 0,
            // 0) and "Cube 180" at (0, 3, 0).
            g.transform.localPosition = Quaternion.Euler(0, 0, F(part[1])) * new Vector3(0, -3, 0);
            g.AddComponent<Collider>().size = new Vector3(1.5f, 1.5f, 1.5f);
        }
        return obstacle;
    });

    static GameObject Menu(string name)
    {
        StartScreen s = Add<StartScreen>(name);
        Transform t = s.transform;
        Countdown(s);
        s._GoPanel = Add<Image>("SplashPanel", t).gameObject;
        s._GoBuyFullVersion = Obj("BuyFullVersion", t);
        Button("BuyNow", s._GoBuyFullVersion.transform, s.BuyNow, tap: false);
        s._GoBuyFullVersionTitle = Obj("BuyFullVersionTitle", t);
        Button("StartGameButton", t, s.GameStart);
        // Slides from (-0.5, 0.25) to (0.5, 0.25).
        s._HowToPlayButton = Slide(Button("HowToPlayButton", t, s.HowToPlay), 0.5f, 0.25f);
        // The sound container slides in, and the On and Off buttons inside it move with it.
        s._SoundButton = Slide(Obj("SoundButton", t), 0.3f, 0.4f);
        s._GoSoundOFF = Button("Sound_Off", s._SoundButton.transform, s.SoundOFF);
        s._GoSoundON = Button("Sound_On", s._SoundButton.transform, s.SoundON);
        s._GOMusicOFF = Button("Music_Off", t, s.MusicOFF);
        s._GoMusicON = Button("Music_On", t, s.MusicON);
        // RemoveAds has only a tap item, so it reaches the screen only through OnSelectedEvent.
        s._AdsButton = Add<GUIItem>("RemoveAds", t).gameObject;
        return s.gameObject;
    }

    static GameObject HowTo(string name)
    {
        HowToPlayScreen s = Add<HowToPlayScreen>(name);
        Button("Back", s.transform, s.BackButton, tap: false);
        // QuitButton has no action of its own; a tap reaches HowToPlayScreen only through
        // OnSelectedEvent.
        Add<GUIItem>("QuitButton", s.transform);
        return s.gameObject;
    }

    static GameObject Running()
    {
        RunningScreen s = Add<RunningScreen>("VR_RunningScreen 1");
        s._TxtScore = Add<Text>("Score", s.transform);
        s._TxtMinutes = Add<Text>("BoostMinutes", s.transform);
        s._TxtSeconds = Add<Text>("BoostSeconds", s.transform);
        return s.gameObject;
    }

    static GameObject Pause()
    {
        PauseScreen s = Add<PauseScreen>("VR_PauseScreen");
        Countdown(s);
        // The pause buttons answer clicks and dwell, not taps.
        Button("Resume", s.transform, s.Resume, tap: false);
        Button("Restart", s.transform, s.RestartGame, tap: false);
        Button("Quit", s.transform, s.QuitGame, tap: false);
        return s.gameObject;
    }

    static GameObject End()
    {
        EndScreen s = Add<EndScreen>("VR_EndScreen");
        Transform t = s.transform;
        Countdown(s);
        s._TextYourScore = Add<Text>("YourScore", t);
        s._TextHighScore = Add<Text>("HighScore", t);
        s._TextFinalMinutes = Add<Text>("BestBoostMinutes", t);
        s._TextFinalSeconds = Add<Text>("BestBoostSeconds", t);
        s._GoPanel = Add<Image>("SplashPanel", t).gameObject;
        s._GoLeaderBoard = Button("LeaderBoard", t, s.LeaderBoardButton);
        Button("HomeButton", t, s.HomeButton);
        Button("RestartButton", t, s.RestartButton);
        return s.gameObject;
    }
}
