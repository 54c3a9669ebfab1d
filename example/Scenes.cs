// The host's part, in place of the Unity editor's scene files and prefabs: builds the menu scene and the
// game scene in code, wired as the scripts' fields need, and joins players as the player prefab would.
// Art and sounds are blank placeholders named after what they stand for.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Layer of the ring's ground; Join's ground mask is 1 &lt;&lt; 8 = 256, and OverlapCircle
    /// matches that mask only against objects on this layer.
    /// </summary>
    public const int GroundLayer = 8;
    /// <summary>
    /// Set by BuildGame to the platform and handed to each player Join makes.
    /// </summary>
    static Transform rotationCenter;
    /// <summary>
    /// Join makes players only while this is active in the hierarchy; it is null before the first
    /// game scene and counts as false once that scene is unloaded.
    /// </summary>
    static GameObject inputManager;
    /// <summary>The joined players' inputs, in join order.</summary>
    public static List<PlayerInput> players = new List<PlayerInput>();

    /// <summary>
    /// The menu is index 0, which Main loads first.
    /// </summary>
    public static void Register()
    {
        SceneManager.Register(0, "MenuScene", BuildMenu);
        SceneManager.Register(1, "GameScene", BuildGame);
    }

    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static GameObject Picture(string name, Transform parent = null, float x = 0, float y = 0)
    {
        GameObject go = Make(name, parent, x, y);
        go.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
        return go;
    }

    static GameObject Label(string name, string text, Transform parent, float x = 0, float y = 0)
    {
        GameObject go = Make(name, parent, x, y);
        go.AddComponent<Text>().text = text;
        return go;
    }

    public static void BuildMenu()
    {
        GameObject script = Make("Script");
        GameObject background = Picture("Background");
        GameObject waiting = Make("WaitingMenu");
        GameObject logo = Picture("Logo", waiting.transform, 0, 100);
        // At scale zero the logo and its children are left out of the show listing.
        logo.transform.localScale = Vector3.zero;
        logo.AddComponent<Animator>();
        GameObject info = Label("Info", "Press space", waiting.transform, 0, -200);

        GameObject main = Make("MainMenu");
        List<GameObject> places = [Label("Play", "Play", main.transform, 0, 100), Label("Settings", "Settings", main.transform, 0, 0),
            Label("Credits", "Credits", main.transform, 0, -100), Label("Quit", "Quit", main.transform, 0, -200)];

        GameObject settings = Make("SettingsMenu");
        List<GameObject> rows = [Label("Volume", "Volume", settings.transform, 0, 150), Label("TimeFormat", "Time in seconds only", settings.transform, 0, 50),
            Label("HowToPlayRow", "How to play", settings.transform, 0, -50), Label("Back", "Back", settings.transform, 0, -150)];
        // Seconds and minutes marks sit beside the time format row at y 50, sound and mute beside
        // the volume row at y 150.
        List<GameObject> checks = [Picture("SecondsCheck", settings.transform, 300, 50), Picture("MinutesCheck", settings.transform, 400, 50),
            Picture("SoundCheck", settings.transform, 300, 150), Picture("MuteCheck", settings.transform, 400, 150)];
        GameObject slider = Picture("Slider", rows[0].transform, 150, 0);

        GameObject howToPlay = Make("HowToPlay");
        Label("Rules", "Catch the ball in the air, throw it at the others", howToPlay.transform, 0, 100);
        GameObject howToPlayPlace = Label("HowToPlayBack", "Back", howToPlay.transform, 0, -200);
        GameObject credits = Make("CreditsMenu");
        Label("CreditsText", "Made by the team", credits.transform);
        // The cursor starts at (0, 100), on the Play label, the first of places.
        GameObject cursor = Picture("Cursor", null, 0, 100);

        // Scripts are added after every object they point at exists, and their fields are set
        // before the next frame calls Awake.
        Script s = script.AddComponent<Script>();
        (s.SettingsMenu, s.CreditsMenu, s.MainMenu, s.WaitingMenu, s.Background, s.HowToPLay, s.Cursor) = (settings, credits, main, waiting, background, howToPlay, cursor);
        Background b = background.AddComponent<Background>();
        (b.time, b.WaitingMenu) = (4, waiting);
        WaitingMenu w = waiting.AddComponent<WaitingMenu>();
        (w.SPASS, w.MainMenu, w.animChance, w.approx) = (logo, main, 10, 3);
        SPASS p = logo.AddComponent<SPASS>();
        (p.timeToAppear, p.scaleTarget, p.TimeBlink, p.Info, p.MainMenu, p.WaitingMenuObj, p.Cursor) = (500, 2, 0.5f, info, main, waiting, cursor);
        Menu m = main.AddComponent<Menu>();
        (m.cursorPlaces, m.cursor, m.MainMenu, m.SettingsMenu, m.CreditsMenu) = (places, cursor, main, settings, credits);
        SettingsMenu sm = settings.AddComponent<SettingsMenu>();
        (sm.MainMenu, sm.SettingsMenuObj, sm.HowToPlayMenu, sm.Cursor, sm.Slider) = (main, settings, howToPlay, cursor, slider);
        (sm.CursorPlaces, sm.Check, sm.step, sm.DefaultVolume) = (rows, checks, 0.1f, 0.5f);
        HowToPlay h = howToPlay.AddComponent<HowToPlay>();
        (h.SettingsMenu, h.HowToPlayMenu, h.Cursor, h.CursorPlace) = (settings, howToPlay, cursor, howToPlayPlace);
        CreditMenu c = credits.AddComponent<CreditMenu>();
        (c.MainMenu, c.CreditMenuObj, c.Cursor) = (main, credits, cursor);
    }

    /// <summary>
    /// A fresh list restarts player numbers, so the host's p 1 means the first player joined into
    /// this scene.
    /// </summary>
    public static void BuildGame()
    {
        players = new List<PlayerInput>();
        GameObject platform = Picture("Platform");
        rotationCenter = platform.transform;
        // 36 ground circles ring the platform at radius 1.6, one every 10 degrees; i = 9 gives (0,
        // 1.6). Neighbours lie about 0.28 apart, so with radius 0.25 they leave no gap, and as
        // children they turn with the platform.
        for (int i = 0; i < 36; i++)
        {
            GameObject ground = Make("Ground", platform.transform, 1.6f * Mathf.Cos(i * Mathf.PI / 18), 1.6f * Mathf.Sin(i * Mathf.PI / 18));
            (ground.tag, ground.layer) = ("plateforme", GroundLayer);
            ground.AddComponent<Collider2D>().radius = 0.25f;
        }
        // The ball waits inactive; with its Rigidbody2D and no trigger on either side, its
        // overlaps with ground are reported as collisions.
        GameObject ball = Picture("Ball", null, -0.121f, 0.452f);
        ball.tag = "Ball";
        ball.AddComponent<Ball>();
        ball.AddComponent<Rigidbody2D>();
        ball.AddComponent<Collider2D>().radius = 0.1f;
        ball.AddComponent<Animator>();
        ball.SetActive(false);
        GameObject arena = Make("Arena");
        // A trigger circle of radius 2 about the origin: a body stays inside while its centre is
        // nearer than 2 plus its radius, 2.1 for the ball, and crossing out sends OnTriggerExit2D
        // to both objects.
        Collider2D arenaTrigger = arena.AddComponent<Collider2D>();
        (arenaTrigger.isTrigger, arenaTrigger.radius) = (true, 2);
        arena.AddComponent<BallRespawn>().ball = ball;
        Picture("GameBackground").AddComponent<RotateBackground>();

        AudioManager audio = Make("AudioManager").AddComponent<AudioManager>();
        // The two step sounds get volume 0.5 and pitch 1.2, the other five 1 and 1.
        audio.sounds = Array.ConvertAll(new[] { "PlayerJump", "PlayerLanding", "StepLeft", "StepRight", "PlayerCatch", "PlayerDamage", "PlayerDeath" },
            name => new Sound { name = name, clip = new AudioClip { name = name }, volume = name.StartsWith("Step") ? 0.5f : 1, pitch = name.StartsWith("Step") ? 1.2f : 1 });
        GameObject music = Make("Music");
        music.AddComponent<AudioSource>();

        GameObject hub = Make("Hub");
        List<GameObject> slots = [], emptySlots = [];
        for (int i = 1; i <= 4; i++)
        {
            // Slot i and its empty twin share x = 200i - 500: -300, -100, 100, 300.
            slots.Add(Picture("Slot" + i, hub.transform, 200 * i - 500, 0));
            emptySlots.Add(Picture("EmptySlot" + i, hub.transform, 200 * i - 500, 0));
        }
        Text countdown = Label("Countdown", "", hub.transform, 0, 200).GetComponent<Text>();
        // A bare object: only its activity matters, as Join's switch.
        inputManager = Make("InputManager");

        GameObject health = Make("Health");
        List<LifePointsCount> panels = [];
        Sprite pointOn = new Sprite { name = "PointOn" }, pointOff = new Sprite { name = "PointOff" };
        for (int i = 1; i <= 4; i++)
        {
            // Panel i sits at the same x as slot i, at y -300; its three pips at local x -30, 0,
            // 30 start with no sprite.
            LifePointsCount panel = Make("Panel" + i, health.transform, 200 * i - 500, -300).AddComponent<LifePointsCount>();
            (panel.index, panel.pointOn, panel.pointOff) = (i, pointOn, pointOff);
            panel.points = [];
            for (int pip = 0; pip < 3; pip++) panel.points.Add(Make("Pip" + i + "." + pip, panel.transform, 30 * pip - 30, 0).AddComponent<Image>());
            panel.text = Label("Points" + i, "", panel.transform, 0, -40).GetComponent<Text>();
            panels.Add(panel);
        }
        // Inactive, so the panels' scripts are not awoken until it is turned on.
        health.SetActive(false);

        GameObject end = Make("EndOfGame");
        BestPlayer best = end.AddComponent<BestPlayer>();
        (best.managers, best.text) = (panels, Label("Winner", "", end.transform).GetComponent<Text>());
        end.SetActive(false);

        GameObject match = Make("Match");
        ManageMatchs manage = match.AddComponent<ManageMatchs>();
        (manage.managers, manage.ball, manage.endOfGame) = (panels, ball, end);
        manage.counterText = Label("Counter", "", match.transform, 0, 400).GetComponent<Text>();
        // Every transform is a RectTransform in these stubs, so this is the object's own; at scale
        // zero it is not listed.
        manage.newRoundSprite = Picture("NewRound", match.transform).GetComponent<RectTransform>();
        manage.newRoundSprite.localScale = Vector3.zero;

        // Only SelectPlayer here holds the input manager.
        SelectPlayer select = hub.AddComponent<SelectPlayer>();
        (select.slots, select.emptySlots, select.ballGameObject, select.healthGameObject, select.hubGameObject) = (slots, emptySlots, ball, health, hub);
        (select.gameGameObject, select.textCount, select.gameMusic, select.inputManager, select.match) = (music, countdown, new AudioClip { name = "GameMusic" }, inputManager, manage);
    }

    /// <summary>Makes a player as the input manager's player prefab would, while the input manager is active.</summary>
    public static void Join()
    {
        // Outside a game scene or with the input manager inactive, nothing is made and the host's
        // join only runs a frame.
        if (!inputManager || !inputManager.activeInHierarchy) return;
        GameObject player = Picture("Player" + (players.Count + 1));
        player.tag = "Player";
        player.AddComponent<Rigidbody2D>();
        // As a trigger, the body reports every overlap it starts or ends, with ground, ball or
        // arena, as OnTrigger…2D, never as a collision.
        Collider2D body = player.AddComponent<Collider2D>();
        (body.isTrigger, body.radius) = (true, 0.2f);
        player.AddComponent<Animator>();
        PlayerController controller = player.AddComponent<PlayerController>();
        (controller.rotationCenter, controller.whatIsGround, controller.lifePoints) = (rotationCenter, 1 << GroundLayer, 3);
        // These children move and turn with the player: ground check 0.05 below, sight 0.3 and
        // cursor 0.4 above.
        controller.groundCheck = Make("GroundCheck", player.transform, 0, -0.05f).transform;
        controller.viseur = Picture("Viseur", player.transform, 0, 0.3f);
        controller.cursor = Picture("PlayerCursor", player.transform, 0, 0.4f).GetComponent<SpriteRenderer>();
        controller.cursors = [new Sprite { name = "Cursor1" }, new Sprite { name = "Cursor2" }, new Sprite { name = "Cursor3" }, new Sprite { name = "Cursor4" }];
        // PlayerInput comes last; its place counted from 1 is the host's p number, and its
        // messages reach the controller only after a frame has awoken it.
        players.Add(player.AddComponent<PlayerInput>());
    }
}
