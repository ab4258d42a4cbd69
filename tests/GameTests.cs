/*
 * Each test resets the engine with Host.Open, drives frames, input, messages and collisions
 * through Host, and asserts on component state, the analytics events, the opened URL and the
 * recorded Android calls. Engine, Input, Time, Tune and the analytics list are static and shared
 * by every test. For that reason parallel runs are turned off, and the constructor, which xUnit
 * runs afresh for each test, empties the event list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TuneSDK;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's scenes.
public class GameTests
{
    const string Store = "https://play.google.com/store/apps/details?id=com.example.cube";
    /// <summary>
    /// The same list object as the analytics singleton's, so events logged anywhere show up here.
    /// </summary>
    readonly List<string> events = GoogleAnalytics.instance.events;

    public GameTests() => events.Clear();

    static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>
    /// Looked up on each use, since a reload replaces the controller with a new one.
    /// </summary>
    static GameController Game => Host.Find<GameController>("GameController");

    [Fact]
    public void MenuOpens()
    {
        Host.Open("menu");
        // Open's two frames must log exactly one event.
        Assert.Equal(new[] { "menu start" }, events);
        Assert.Equal("End", Host.Find<Animator>("Transition").state);
    }

    [Fact]
    public void PlayClicksThenStartsTransitionThenLoadsLevel()
    {
        Host.Open("menu");
        GameObject.Find("PlayButton").SendMessage("OnMouseDown");
        Assert.Equal("Click", Host.Find<Animator>("PlayButton").state);
        // 0.375 s is 12 frames, and the overlay still shows End.
        Host.Run(0.375f);
        Assert.Equal("End", Host.Find<Animator>("Transition").state);
        // Four more frames, 0.5 s after the click, the transition has started; 16 frames later the
        // level is loaded.
        Host.Run(0.125f);
        Assert.Equal("Start", Host.Find<Animator>("Transition").state);
        Host.Run(0.5f);
        Assert.Equal("level1", Scene);
    }

    [Fact]
    public void RateOpensStorePage()
    {
        Host.Open("menu");
        Host.Find<Menu>("Menu").Rate();
        Assert.Equal(Store, Application.openedURL);
        Assert.Contains("menu rate", events);
    }

    [Fact]
    public void ShareStartsChooserForTextIntent()
    {
        Host.Open("menu");
        Host.Find<Menu>("Menu").Share();
        // GetStatic answers a constant's own name, so the action appears as ACTION_SEND.
        Assert.Equal(new[] { "ACTION_SEND", "text/plain", "Sliding Cube", "Sliding Cube for Android: " + Store, "Share Via" }, Host.Shared());
        Assert.Contains("menu share", events);
    }

    [Fact]
    public void RussianSystemGetsRussianTextsAndSprite()
    {
        Host.Open("menu", SystemLanguage.Russian);
        Assert.Equal("russian", I18n.GetCurrentLang());
        // "x" fills the {0} of the share text.
        Assert.Equal("Sliding Cube для Android: x", I18n.Get("share_body", "x"));
        Assert.Equal("logo_russian", Host.Find<SpriteRenderer>("Logo").sprite.name);
    }

    [Fact]
    public void TuneMeasuresFirstLaunchAndResumesOnly()
    {
        // Tune's counter is static and outlives each test, so counts are checked relative to its
        // value here.
        int sessions = Tune.sessions;
        Host.Open("menu");
        GameObject tune = GameObject.Find("Tune");
        Assert.Equal(("YOUR_ADVERTISER_ID", sessions + 1), (Tune.advertiserId, Tune.sessions));
        // Reloading the menu must leave the same Tune object alive without measuring another
        // session; only pausing and then resuming adds one.
        SceneManager.LoadScene("menu");
        Host.Run(2 * Host.Step);
        Assert.True(tune != null);
        Assert.Equal(sessions + 1, Tune.sessions);
        tune.SendMessage("OnApplicationPause", true);
        tune.SendMessage("OnApplicationPause", false);
        Assert.Equal(sessions + 2, Tune.sessions);
    }

    [Fact]
    public void DragSteersCubeAndCameraAndResumesAfterRelease()
    {
        Host.Open("level1");
        TouchControl touch = Host.Find<TouchControl>("GameController");
        Host.Press(500);
        Host.Run(Host.Step);
        Host.Press(800);
        Host.Run(2);
        Assert.Equal(0.3f * 2.65f, touch.position, 0.0001);
        // The cube is expected to follow at 1.1 times the control's position, and the camera at
        // 0.7 times.
        Assert.Equal(1.1f * touch.position, touch.cube.position.x, 0.01);
        Assert.Equal(0.7f * touch.position, touch.cam.position.x, 0.01);
        Input.mouseHeld = false;
        Host.Run(Host.Step);
        Host.Press(200);
        Host.Run(Host.Step);
        // A press elsewhere after the release leaves the position where the drag ended, at least
        // for this frame.
        Assert.Equal(0.3f * 2.65f, touch.position, 0.0001);
    }

    [Fact]
    public void FirstPressStartsPlatformMusicAndCanvas()
    {
        Host.Open("level1");
        Transform platform = GameObject.Find("Platform").transform;
        Host.Run(1);
        Host.Press(500);
        Host.Run(Host.Step);
        // After an idle second and a press, the platform is still at z 0 after that frame and at
        // -1 one second (32 frames) later.
        Assert.Equal(0, platform.localPosition.z);
        Host.Run(1);
        Assert.Equal(-1, platform.localPosition.z);
        Assert.True(Game.audioSource.isPlaying && Game.InGameCanvas.activeSelf);
        Assert.Equal(new[] { "started started" }, events);
    }

    [Fact]
    public void ProgressIsCeiledPercentOfTrack()
    {
        Host.Open("level1");
        GameObject.Find("Cube").transform.localPosition = new Vector3(0, 0.5f, 2.51f);
        Host.Run(10 * Host.Step);
        // Cube z 2.51 on the 10-unit track from Begin to End is 25.1%, shown ceiled as 26%.
        Assert.Equal("26%", Game.InGamePercent.text);
    }

    [Fact]
    public void WinStopsMusicThenPlatformCentresCubeAndShowsResult()
    {
        Host.Open("level1");
        Host.Press(500);
        Host.Run(Host.Step);
        Host.Press(900);
        Host.Run(1);
        // Runs at most 400 frames, 12.5 s, until the win event appears.
        for (int i = 0; i < 400 && !events.Contains("win win"); i++) Host.Run(Host.Step);
        float z = GameObject.Find("Platform").transform.localPosition.z;
        Assert.False(Game.audioSource.isPlaying);
        Host.Run(1.5f);
        Assert.False(Game.GameOverScreen.activeSelf);
        Host.Run(0.5f);
        // In the 2 s after the win, the platform moves on by 1.5 to 1.55 units, and the game-over
        // screen is still hidden after the first 1.5 s.
        Assert.InRange(z - GameObject.Find("Platform").transform.localPosition.z, 1.5f, 1.55f);
        Assert.False(Game.touchControl.enabled);
        Assert.Equal(0, Game.Cube.position.x, 0.01);
        Assert.Equal(0, Game.touchControl.cam.position.x, 0.01);
        Assert.Equal(("100%", "100%"), (Game.GameOverPercent.text, Game.InGamePercent.text));
        Assert.Single(events, "win win");
    }

    [Fact]
    public void CubeHittingObstacleLayerLoses()
    {
        Host.Open("level1");
        Host.Press(500);
        // A hit 2.5 s after the press is expected to log 25%.
        Host.Run(2.5f);
        Host.Touch("Cube", "Wall");
        Assert.Equal("hit", Host.Find<Renderer>("Wall").material.name);
        Assert.False(Game.touchControl.enabled || Game.audioSource.isPlaying || Game.InGameCanvas.activeSelf);
        Assert.False(Host.Find<MovingPlatform>("Platform").enabled);
        Assert.True(Game.GameOverScreen.activeSelf);
        Assert.Equal(new[] { "started started", "lose lose", "percent 25%" }, events);
    }

    [Fact]
    public void ObstacleHitOrCubeFallingLoses()
    {
        Host.Open("level1");
        Host.Touch("Cube", "Hammer");
        Assert.Equal(new[] { "lose lose", "percent 0%" }, events);
        // The hammer's loss leaves the Wall's material as built; only the wall itself is expected
        // to turn to hit.
        Assert.Equal("wall", Host.Find<Renderer>("Wall").material.name);
        Host.Open("level1");
        events.Clear();
        // Below the platform, the cube must lose within four frames.
        GameObject.Find("Cube").transform.localPosition = new Vector3(0, -1, 0);
        Host.Run(4 * Host.Step);
        Assert.Equal(new[] { "lose lose", "percent 0%" }, events);
    }

    [Fact]
    public void RestartReloadsLevelWithoutOldListeners()
    {
        Host.Open("level1");
        GameController old = Game;
        old.Play();
        Assert.Equal("Start", Host.Find<Animator>("Transition").state);
        Host.Run(0.5f);
        // The old controller was destroyed with its scene and now compares equal to null.
        Assert.True(old == null);
        Assert.Equal("level1", Scene);
        Host.Press(500);
        Host.Run(Host.Step);
        // A single event shows that the destroyed controller's handlers left the shared
        // dispatcher.
        Assert.Equal(new[] { "started started" }, events);
    }

    [Fact]
    public void MenuButtonReturnsToMenu()
    {
        Host.Open("level1");
        Host.Find<MenuButton>("MenuButton").Click();
        Assert.Equal("Start", Host.Find<Animator>("Transition").state);
        Host.Run(0.5f);
        Assert.Equal("menu", Scene);
    }

    [Fact]
    public void GlassFallsOnceAfterCubeTouch()
    {
        Host.Open("level1");
        GameObject glass = GameObject.Find("Glass");
        Assert.Same(glass.GetComponent<BrokenGlassGroup>(), Host.Find<BrokenGlassTile>("GlassTile2").parent);
        // A touch by anything but the cube, here Swing, must not start the fall.
        Host.Touch("Swing", "GlassTile1");
        Host.Run(0.5f);
        Host.Touch("Cube", "GlassTile1");
        Host.Run(0.125f);
        Assert.Null(glass.GetComponent<Rigidbody>());
        Host.Touch("Cube", "GlassTile2");
        Host.Run(0.125f);
        // 0.25 s after the first cube touch exactly one Rigidbody with frozen rotation is present;
        // Single also fails if the second touch added another.
        Assert.True(glass.GetComponents<Rigidbody>().Single().freezeRotation);
        Host.Run(1);
        Assert.True(glass == null);
    }

    [Fact]
    public void JumpTilePushesCubeOnly()
    {
        Host.Open("level1");
        Host.Touch("Swing", "JumpTile");
        Host.Touch("Cube", "JumpTile");
        // The 300 upward comes from the cube's touch alone: the Swing's touch adds nothing, and no
        // event is logged.
        Assert.Equal(new Vector3(0, 300, 0), Host.Find<Rigidbody>("Cube").force);
        Assert.Empty(events);
    }

    [Fact]
    public void HammerAngleFollowsTimeSinceEnabled()
    {
        Host.Open("level1");
        HammerRotate hammer = Host.Find<HammerRotate>("Hammer");
        hammer.enabled = true;
        Host.Run(1);
        // After 1 s, 90·cos(1) is about 48.6. After 2 s, 90·cos(2) is about -37.5, which is
        // expected as 322.5, wrapped into 0 to 360.
        Assert.Equal(90 * Math.Cos(1), hammer.transform.localEulerAngles.y, 0.01);
        Host.Run(1);
        Assert.Equal(360 + 90 * Math.Cos(2), hammer.transform.localEulerAngles.y, 0.01);
    }

    [Fact]
    public void SwingAngleIsClampedCosine()
    {
        Host.Open("level1");
        Swing swing = Host.Find<Swing>("Swing");
        swing.Min = 10;
        swing.enabled = true;
        Host.Run(0.5f);
        // At 0.5 s, cos(2)·0.6 + 0.5 is about 0.250; times 180 that is about 45, and adding Min 10
        // gives about 55.
        Assert.Equal(10 + 180 * (Math.Cos(2) * 0.6 + 0.5), swing.transform.localEulerAngles.z, 0.01);
        Host.Run(0.25f);
        // At 0.75 s, cos(3)·0.6 + 0.5 is about -0.094, below zero, so the angle is expected to
        // stop at Min.
        Assert.Equal(10, swing.transform.localEulerAngles.z);
    }

    [Fact]
    public void ZoneEnablesTargetsWhileOccupied()
    {
        Host.Open("level1");
        GameObject zone = GameObject.Find("Zone");
        Behaviour[] targets = { Host.Find<HammerRotate>("Hammer"), Host.Find<Obstacle>("Hammer"), Host.Find<Swing>("Swing") };
        zone.SendMessage("OnTriggerEnter", Host.Find<Collider>("Cube"));
        Assert.All(targets, b => Assert.True(b.enabled));
        zone.SendMessage("OnTriggerExit", Host.Find<Collider>("Cube"));
        Assert.All(targets, b => Assert.False(b.enabled));
    }

    [Fact]
    public void PKeyBreaks()
    {
        Host.Open("level1");
        // Debug.paused is static and may be set by another test, so it is reset before the check.
        Debug.paused = false;
        Input.keysDown.Add(KeyCode.P);
        // The key counts for this frame only; Frame clears keysDown afterwards.
        Host.Run(Host.Step);
        Assert.True(Debug.paused);
    }

    [Fact]
    public void HandlerRemovingItselfDuringDispatchDoesNotBreakIt()
    {
        int calls = 0;
        Action<EventArgs> once = null;
        once = args => { calls++; EventDispatcher.Instance.RemoveEventHandler("test", once); };
        EventDispatcher.Instance.AddEventHandler("test", once);
        EventDispatcher.Instance.AddEventHandler("test", args => calls += 10);
        EventDispatcher.Instance.Dispatch("test");
        EventDispatcher.Instance.Dispatch("test");
        // The first dispatch calls both handlers (1 + 10) from its snapshot, even though one
        // removes itself; the second calls only the other (10), giving 21.
        Assert.Equal(21, calls);
    }
}
