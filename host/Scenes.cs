/*
 * Builds every scene's objects in code. Register maps build indices to names and to placing
 * functions, and SceneManager calls the right function on a load. Obj creates a positioned object,
 * and Add attaches a component and runs a callback that fills its public fields; Serialized fills
 * private ones by reflection. Several scenes each place a PopupCanvas, because scripts look it up
 * by name. Game builds the taxi, three cameras, fifteen levels, the game UI and the scenery.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Activator = UnityStandardAssets.Utility.TimedObjectActivator;

/// <summary>
/// The objects of each scene, with the scripts wired to them as the editor would. Art is blank: a
/// material or clip is only a name.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Index 0 is the scene Program.Start loads. The names are the ones scripts pass to
        // Initiate.Fade, which loads by name.
        SceneManager.AddScene(0, "Menu", Menu);
        SceneManager.AddScene(1, "SelectLevel", () => { Popup(); Add<SelectLevelManager>(Obj("SelectLevel")); });
        SceneManager.AddScene(2, "ModifyTukTuk", Garage);
        SceneManager.AddScene(3, "Loading", () => Add<LoadingManager>(Obj("Loading")));
        SceneManager.AddScene(4, "LevelComplete", () => Add<LevelCompleteManager>(Obj("LevelComplete")));
        SceneManager.AddScene(5, "Game", Game);
        SceneManager.AddScene(6, "LevelFailed", () => Add<LevelFailedManager>(Obj("LevelFailed")));
    }

    /// <summary>
    /// The parent is set before the local position, so x, y and z are relative to the parent. The
    /// object is already registered by its constructor, and the active flag is applied last.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        var o = new GameObject(name);
        o.transform.parent = parent?.transform;
        o.transform.localPosition = new Vector3(x, y, z);
        o.SetActive(active);
        return o;
    }

    /// <summary>
    /// The callback fills fields right after the component is attached. The component is returned
    /// so calls can nest, as Label does.
    /// </summary>
    static T Add<T>(GameObject o, Action<T> wire = null) where T : Component, new()
    {
        var component = o.AddComponent<T>();
        wire?.Invoke(component);
        return component;
    }

    /// <summary>Sets a private field that the editor's inspector shows.</summary>
    static void Serialized(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    static Text Label(string name, GameObject parent = null, string text = "") => Add<Text>(Obj(name, parent), t => t.text = text);
    static Image Bar(string name, GameObject parent = null) => Add<Image>(Obj(name, parent));
    /// <summary>
    /// Each call makes a fresh array of four materials, so the garage and the game do not share
    /// instances.
    /// </summary>
    static Material[] Colours() => new[] { "Yellow", "Red", "Green", "Blue" }.Select(c => new Material(c)).ToArray();

    static void Menu()
    {
        Add<GlobalGameObject>(Obj("GlobalGameObject"));
        var sound = Obj("SoundManager");
        Add<AudioSource>(sound);
        Add<SoundManager>(sound, s => (s.ButtonSound, s.Increment) = (new AudioClip("Click"), new AudioClip("Upgrade")));
        var music = Obj("MusicManager");
        Add<AudioSource>(music, a => a.clip = new AudioClip("MenuMusic"));
        Add<MusicManager>(music);
        Add<AdsInAppManager>(Obj("AdsInAppManager"));
        Popup();
        Add<MainMenuUIManager>(Obj("MainMenu"));
    }

    static void Popup()
    {
        var canvas = Obj("PopupCanvas");
        // Both popups start inactive, so GameObject.Find cannot reach them and PopUpManager's
        // fields are the only handle on them. The heading and message labels are children of
        // PopUp, so they show only along with it.
        var popUp = Obj("PopUp", canvas, active: false);
        var quit = Obj("QuitPopUp", canvas, active: false);
        Label("QuitMessage", quit, "Do you want to quit?");
        Add<PopUpManager>(canvas, p => (p.PopUp, p.QuitPopUp, p.popUpHeadingText, p.popUpMessageText) = (popUp, quit, Label("Heading", popUp), Label("Message", popUp)));
    }

    static void Garage()
    {
        Popup();
        var body = Add<Renderer>(Obj("TukTukBody"));
        // The video offer starts hidden.
        var video = Label("VideoButton", text: "Watch a video for 50 $").gameObject;
        video.SetActive(false);
        Add<ModifyTukTukManager>(Obj("Garage"), m =>
        {
            (m.CashText, m.Body, m.TukTukBody, m.VideoButton) = (Label("Cash"), Colours(), body, video);
            (m.MaxSpeedFillAmount, m.MaxEngineFillAmount) = (Bar("SpeedBar"), Bar("EngineBar"));
            (m.BreakTorqueFillAmount, m.SteerAnglesFillAmount) = (Bar("BrakesBar"), Bar("SteeringBar"));
        });
    }

    static void Game()
    {
        Popup();
        var taxi = Obj("TukTuk");
        taxi.tag = "TukTuk";
        Add<Rigidbody>(taxi);
        // With this size, the taxi's collider is a 2 by 2 by 3 box around its position.
        Add<Collider>(taxi, c => c.size = new Vector3(2, 2, 3));
        Add<RCCCarControllerV2>(taxi);
        var body = Add<Renderer>(Obj("TukTukBody", taxi));
        // Positions are relative to the taxi. The seat sits 1 up and 0.5 back. The front wheel is
        // centred 1 ahead, and the rear wheels sit 0.8 to either side, 1 behind.
        var seat = Obj("Seat", taxi, 0, 1, -0.5f);
        foreach (var (wheel, x, z) in new[] { ("FrontWheel", 0f, 1f), ("RearLeftWheel", -0.8f, -1f), ("RearRightWheel", 0.8f, -1f) })
            Add<WheelRotator>(Obj(wheel, taxi, x, 0, z), w => w.Body = taxi);
        var arrow = Obj("Arrow", taxi, 0, 3, 0);
        // No Target is set here, so the arrow does not turn until a script supplies one.
        Add<LookAtTargetController>(arrow);

        // Only FollowCamera starts active. GameUIManager receives these cameras as CameraView in
        // this order.
        var views = new[] { Obj("FollowCamera", null, 0, 5, -10), Obj("ChaseCamera", null, 0, 5, -10, false), Obj("TopCamera", null, 0, 60, 0, false) };
        Add<SmoothFollow>(views[0], f => f.target = taxi.transform);
        Add<UnityStandardAssets.Utility.SmoothFollow>(views[1], f =>
        {
            // This SmoothFollow keeps its settings in private fields, so they are set by
            // reflection.
            Serialized(f, "target", taxi.transform);
            Serialized(f, "rotationDamping", 3f);
            Serialized(f, "heightDamping", 2f);
        });

        // Level n: the stop, the passenger beside it, the drop zone with its final spot, an obstacle.
        var levels = new GameObject[15];
        // Worked example for n = 3: Passenger (33, 0, 40), Stop (30, 0, 40), Destination (30, 0,
        // 260), FinalSpot (33, 0, 260), Obstacle (-30, 0, 45).
        for (int n = 1; n <= 15; n++)
        {
            // Every level starts inactive, and levels[n - 1] holds level n.
            var level = levels[n - 1] = Obj("Level" + n, active: false);
            var passenger = Obj("Passenger", level, n * 10 + 3, 0, 40);
            Add<Animation>(passenger);
            var destination = Obj("Destination", level, n * 10, 0, 200 + n * 20);
            // A trigger box 6 wide, 4 high and 6 deep around the drop zone; the stop below has the
            // same box.
            Add<Collider>(destination, c => (c.isTrigger, c.size) = (true, new Vector3(6, 4, 6)));
            var spot = Obj("FinalSpot", level, n * 10 + 3, 0, 200 + n * 20);
            Add<DropPoint>(destination, d => d.FinalDestination = spot);
            var stop = Obj("Stop", level, n * 10, 0, 40);
            Add<Collider>(stop, c => (c.isTrigger, c.size) = (true, new Vector3(6, 4, 6)));
            Add<TukTukStop>(stop, s => (s.Person1, s.Destination) = (passenger, destination));
            var obstacle = Obj("Obstacle", level, -30, 0, n * 15);
            // Unlike the stop and the drop zone, the obstacle's box is not a trigger.
            Add<Collider>(obstacle, c => c.size = new Vector3(4, 4, 4));
            Add<CollisionObjects>(obstacle);
        }

        var controls = Obj("Controls");
        Label("PauseButton", controls, "Pause");
        var cameraButton = Label("CameraButton", controls, "Camera").gameObject;
        var pause = Obj("PausePanel");
        Label("PauseTitle", pause, "Paused");
        // The waiting bar and the stopwatch both start hidden.
        var waiting = Obj("WaitingTimeContainer", active: false);
        var stopWatch = Obj("StopWatch", active: false);
        var scripts = Obj("ScriptManager");
        // Game_Manager and GameUIManager share the ScriptManager object.
        Add<Game_Manager>(scripts, g =>
        {
            (g.TukTuk, g.TukTukSeat, g.level, g.StopWatchContainer) = (taxi, seat, levels, stopWatch);
            (g.TukTukBody, g.BodyColour, g.Arrow, g.CameraButton) = (body, Colours(), arrow, cameraButton);
        });
        Add<GameUIManager>(scripts, u =>
        {
            (u.PauseContainer, u.WaitingTime, u.WaitingTimeContainer, u.CameraView) = (pause, Bar("WaitingTime", waiting), waiting, views);
            (u.TimerText, u.CashText, u.Canvaas) = (Label("Timer", stopWatch), Label("Cash"), controls);
        });

        Add<Fan_Rotate>(Obj("Fan", null, 20, 8, 20), f => f.RotateX = 5);
        var cylinder = Obj("Cylinder", null, -20, 0, 60);
        cylinder.tag = "cylinder";
        Add<Rotator>(cylinder);
        Add<Rotator>(Obj("Sign", null, 20, 4, 80));
        var firework = Obj("Firework", null, 0, 30, 120);
        Obj("Spark", firework);
        Add<UnityStandardAssets.Utility.TimedObjectDestructor>(firework, d =>
        {
            // The private fields set a time-out of 8 and ask for the spark to be detached.
            Serialized(d, "m_TimeOut", 8f);
            Serialized(d, "m_DetachChildren", true);
        });
        // The balloon starts inactive and is switched on after a delay of 5. The banner is
        // switched off after 5, and the crate is destroyed after 10.
        Add<Activator>(Obj("TimedObjects"), a => a.entries.entries = new[]
        {
            new Activator.Entry { target = Obj("Balloon", null, 0, 20, 100, false), action = Activator.Action.Activate, delay = 5 },
            new Activator.Entry { target = Obj("Banner", null, 10, 5, 100), action = Activator.Action.Deactivate, delay = 5 },
            new Activator.Entry { target = Obj("Crate", null, -10, 0, 100), action = Activator.Action.Destroy, delay = 10 },
        });
    }
}
