/*
 * Plays the engine host's part for the game's code. Open fixes the project and device settings,
 * registers the two scene builders, destroys every object and runs two frames: the requested scene
 * is built at the end of the first frame, and its behaviours get Start and one Update in the
 * second. The Build methods wire components and fields the way scene files would. Run advances
 * time in whole Step frames, and Press, Touch and messages sent by name play the player, the
 * physics and the OS. Main plays one session from menu to level, win, restart, loss and back to a
 * Russian menu, printing what it sees.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: does the Unity host's part. It holds the project's settings, builds the two scenes
/// from the game's components as the scene files would hold them, and plays one session as a
/// player, the physics and the OS would.
/// </summary>
public static class Host
{
    /// <summary>
    /// A power of two, so sums of steps stay exact floats: 32 frames make exactly one second, and
    /// Run(0.5f) gives 16 frames.
    /// </summary>
    public const float Step = 1 / 32f;

    /// <summary>
    /// Starts the game afresh in scene, with the settings of the project and the device.
    /// </summary>
    public static void Open(string scene, SystemLanguage language = SystemLanguage.English)
    {
        LayerMask.layers["Cube"] = 8;
        LayerMask.layers["Obstacle"] = 9;
        Application.bundleIdentifier = "com.example.cube";
        Application.systemLanguage = language;
        Screen.width = 1000;
        Input.mouseHeld = false;
        SceneManager.scenes["menu"] = BuildMenu;
        SceneManager.scenes["level1"] = BuildLevel;
        // Clear(true) also removes objects kept by DontDestroyOnLoad, so no object from an earlier
        // session survives into the new one.
        Engine.Clear(true);
        SceneManager.LoadScene(scene);
        // The second frame is needed because Start is where behaviours first see fields that the
        // builders set after AddComponent.
        Run(2 * Step);
    }

    public static void Run(float seconds)
    {
        // The frame count is rounded, so a duration under half a Step runs no frame at all.
        for (int i = 0; i < Math.Round(seconds / Step); i++) Engine.Frame(Step);
    }

    /// <summary>
    /// Reaches only active objects, judged through the whole parent chain; an unknown name throws
    /// here, and a missing component gives null.
    /// </summary>
    public static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    public static void Press(float x)
    {
        // Only x is set; mouseHeld stays true until the caller clears it.
        Input.mousePosition = new Vector3(x, 0, 0);
        Input.mouseHeld = true;
    }

    /// <summary>
    /// The physics' part when the two touch: each gets OnCollisionEnter with the other.
    /// </summary>
    public static void Touch(string a, string b)
    {
        // Both objects need a Collider, as Solid adds. The Collision constructor reads the other's
        // gameObject, so an object made by New alone fails here. a gets its message before b.
        GameObject x = GameObject.Find(a), y = GameObject.Find(b);
        x.SendMessage("OnCollisionEnter", new Collision(y.GetComponent<Collider>()));
        y.SendMessage("OnCollisionEnter", new Collision(x.GetComponent<Collider>()));
    }

    /// <summary>
    /// What the last share handed to Android: action, type, subject, text and the chooser's title.
    /// </summary>
    public static string[] Shared()
    {
        // Takes the last call made on the activity, whose first argument must be an object made by
        // CallStatic; that object's single recorded call holds the intent and the chooser's title.
        // With no calls, Last throws.
        var chooser = (AndroidJavaObject)AndroidJavaClass.currentActivity.calls.Last().args[0];
        object[] create = chooser.calls[0].args;
        var intent = (AndroidJavaObject)create[0];
        // Gives the last argument of each call on the intent, then the title; the share test
        // expects five strings.
        return intent.calls.Select(c => c.args.Last()).Append(create[1]).Select(a => a.ToString()).ToArray();
    }

    static GameObject New(string name, Transform parent = null, float z = 0)
    {
        var o = new GameObject(name);
        o.transform.parent = parent;
        o.transform.localPosition = new Vector3(0, 0, z);
        return o;
    }

    static GameObject Solid(string name, Transform parent, float z, string layer = "Default")
    {
        GameObject o = New(name, parent, z);
        o.layer = LayerMask.NameToLayer(layer);
        o.AddComponent<Collider>();
        return o;
    }

    static Animator Overlay()
    {
        GameObject overlay = New("Transition");
        overlay.AddComponent<TransitionEnd>();
        return overlay.AddComponent<Animator>();
    }

    public static void BuildMenu()
    {
        New("Menu").AddComponent<Menu>();
        Animator transition = Overlay();
        GameObject play = Solid("PlayButton", null, 0);
        // Added before PlayButton because AddComponent runs Awake and OnEnable at once, and those
        // see only components already present; the Transition field, set afterwards, is still null
        // there.
        play.AddComponent<Animator>();
        play.AddComponent<PlayButton>().Transition = transition;
        New("Tune").AddComponent<TuneScript>();
        // Inactive while its fields are filled in, as a scene file's are before OnEnable.
        GameObject logo = New("Logo");
        logo.SetActive(false);
        logo.AddComponent<SpriteRenderer>();
        // The lang keys are the two values that I18n.GetCurrentLang returns.
        logo.AddComponent<LocalizeSprite>().sprites = new List<LocalizeSprite.SpriteData> {
            new LocalizeSprite.SpriteData { lang = "english", sprite = new Sprite { name = "logo_english" } },
            new LocalizeSprite.SpriteData { lang = "russian", sprite = new Sprite { name = "logo_russian" } }
        };
        logo.SetActive(true);
    }

    public static void BuildLevel()
    {
        // The track runs from Begin at z 0 to End at z 10. Children are placed relative to
        // Platform, so the glass tiles sit at z 5 and 6.
        Transform track = New("Platform").transform;
        New("Begin", track, 0);
        New("End", track, 10);
        Solid("Wall", track, 3, "Obstacle").AddComponent<Renderer>().material = new Material { name = "wall" };
        GameObject glass = New("Glass", track, 5);
        Solid("GlassTile1", glass.transform, 0).AddComponent<BrokenGlassTile>();
        Solid("GlassTile2", glass.transform, 1).AddComponent<BrokenGlassTile>();
        // Added after both tiles exist, so its Awake and OnEnable can already reach them as
        // children.
        glass.AddComponent<BrokenGlassGroup>();
        Solid("JumpTile", track, 6).AddComponent<JumpTile>();
        GameObject hammer = Solid("Hammer", track, 7);
        // Disabling at once calls OnDisable, since the object is active; the Zone lists this
        // object and Swing as its targets.
        hammer.AddComponent<HammerRotate>().enabled = false;
        hammer.AddComponent<Obstacle>();
        GameObject swing = Solid("Swing", track, 8);
        swing.AddComponent<Swing>().enabled = false;
        Solid("Zone", track, 6.5f).AddComponent<EnableWhenNeeded>().targets = new[] { hammer, swing };
        track.gameObject.AddComponent<MovingPlatform>();

        GameObject cube = Solid("Cube", null, 0, "Cube");
        cube.transform.localPosition = new Vector3(0, 0.5f, 0);
        cube.AddComponent<Cube>().hit = new Material { name = "hit" };
        cube.AddComponent<Rigidbody>();
        GameObject canvas = New("InGameCanvas");
        // While inactive, neither it nor the Text under it can be reached by GameObject.Find; the
        // controller gets them through fields.
        canvas.SetActive(false);
        GameObject gameOver = New("GameOverScreen");
        gameOver.SetActive(false);

        GameObject controller = New("GameController");
        TouchControl touch = controller.AddComponent<TouchControl>();
        touch.cube = cube.transform;
        touch.cam = New("Camera", null, -5).transform;
        // Its fields are filled after AddComponent, so its Awake and OnEnable see them unset;
        // Start, a frame later, sees them all.
        GameController game = controller.AddComponent<GameController>();
        game.touchControl = touch;
        game.GameOverScreen = gameOver;
        game.InGameCanvas = canvas;
        game.InGamePercent = New("InGamePercent", canvas.transform).AddComponent<Text>();
        game.GameOverPercent = New("GameOverPercent", gameOver.transform).AddComponent<Text>();
        game.Cube = cube.transform;
        game.Begin = GameObject.Find("Begin").transform;
        game.End = GameObject.Find("End").transform;
        game.audioSource = controller.AddComponent<AudioSource>();
        controller.AddComponent<EnableEnabler>().target = canvas;
        New("MenuButton").AddComponent<MenuButton>();
        Overlay();
    }

    static void Say(string what) => Console.WriteLine(what);

    static void Main()
    {
        Open("menu");
        Say("transition: " + Find<Animator>("Transition").state + ", logo: " + Find<SpriteRenderer>("Logo").sprite.name);
        Find<Menu>("Menu").Rate();
        Find<Menu>("Menu").Share();
        Say("share: " + string.Join(" | ", Shared()));
        GameObject.Find("PlayButton").SendMessage("OnMouseDown");
        Say("play button: " + Find<Animator>("PlayButton").state);
        // The play test expects the transition state Start after 0.5 s and level1 loaded after a
        // further 0.5 s.
        Run(0.5f);
        Say("transition: " + Find<Animator>("Transition").state);
        Run(0.5f);

        GameController game = Find<GameController>("GameController");
        Transform cube = GameObject.Find("Cube").transform, cam = GameObject.Find("Camera").transform;
        Press(500);
        // The first-press test expects the music and the in-game canvas after this one frame.
        Run(Step);
        Say("music playing: " + game.audioSource.isPlaying + ", canvas shown: " + game.InGameCanvas.activeSelf);
        Press(800);
        Run(1);
        Say($"drag right: cube x {cube.position.x:0.00}, camera x {cam.position.x:0.00}");
        Input.mouseHeld = false;
        Run(Step);
        Press(200);
        Run(1);
        Say($"released, pressed again at 200: cube x {cube.position.x:0.00}, camera x {cam.position.x:0.00}");
        Input.mouseHeld = false;
        Run(1);
        Say("progress: " + game.InGamePercent.text);
        Touch("Cube", "GlassTile1");
        Run(0.25f);
        Say("glass falling: " + (Find<Rigidbody>("Glass") != null));
        Run(1);
        Say("glass gone: " + (GameObject.Find("Glass") == null));
        Touch("Cube", "JumpTile");
        // Read at once: AddForce only sums pushes, so nothing moves or decays the value.
        Say("jump force y: " + Find<Rigidbody>("Cube").force.y);
        // The trigger gets the cube's Collider itself, not a Collision.
        GameObject.Find("Zone").SendMessage("OnTriggerEnter", cube.GetComponent<Collider>());
        Run(1);
        Say($"hammer y {GameObject.Find("Hammer").transform.localEulerAngles.y:0.0}, swing z {GameObject.Find("Swing").transform.localEulerAngles.z:0.0}");
        GameObject.Find("Zone").SendMessage("OnTriggerExit", cube.GetComponent<Collider>());
        Say("hammer moving after leaving the zone: " + Find<HammerRotate>("Hammer").enabled);
        Run(4);
        Say("progress: " + game.InGamePercent.text);
        Run(3);
        Say($"won: music playing {game.audioSource.isPlaying}, platform moving {Find<MovingPlatform>("Platform").enabled}, cube x {cube.position.x:0.00}, game over shows {game.GameOverScreen.activeSelf}: {game.GameOverPercent.text}");

        // After 0.5 s the level is rebuilt, so the old controller compares equal to null and is
        // looked up again below.
        game.Play();
        Say("transition: " + Find<Animator>("Transition").state);
        Run(0.5f);
        game = Find<GameController>("GameController");
        Press(500);
        Run(2.5f);
        Touch("Cube", "Wall");
        Say($"lost: game over shows {game.GameOverPercent.text}, wall material {Find<Renderer>("Wall").material.name}, music playing {game.audioSource.isPlaying}, platform moving {Find<MovingPlatform>("Platform").enabled}, canvas shown {game.InGameCanvas.activeSelf}");
        // Keys down are cleared at the end of the frame, so P counts for this frame only.
        Input.keysDown.Add(KeyCode.P);
        Run(Step);
        Input.mouseHeld = false;

        // Set before the menu loads, so the rebuilt logo and texts take the Russian side.
        Application.systemLanguage = SystemLanguage.Russian;
        Find<MenuButton>("MenuButton").Click();
        Run(0.5f);
        Say("logo: " + Find<SpriteRenderer>("Logo").sprite.name);
        Find<Menu>("Menu").Share();
        Say("share: " + string.Join(" | ", Shared()));
        Say("app paused, then resumed");
        GameObject.Find("Tune").SendMessage("OnApplicationPause", true);
        GameObject.Find("Tune").SendMessage("OnApplicationPause", false);
    }
}
