/*
 * Builds the flight scene and its level resources from plain objects and components. Level00
 * registers a Level resource for each level number, then creates the camera and the ship; the
 * ship's damage part takes the camera's CameraShake. It adds KillWall-tagged boundary edges and a
 * canvas with status icons, stars, pause, fade and music. Finally it hands the ship, icons,
 * clipper and dude list to the level loader and the FlightSceneManager. Dudes feeds DudeList,
 * which builds a dude prefab for each entry through DudePrefab and Eye, and LevelPrefab lays out
 * ground, spawns, spikes, fuel and, for level 1, a tutorial sign.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

public static partial class Scenes
{
    /// <summary>
    /// This is the layer of the level ground. The ship receives it as the bit mask 1 &lt;&lt; 8 =
    /// 256, not as the layer number.
    /// </summary>
    const int WallLayer = 8;

    /// <summary>
    /// The order here is the order of DudeListBehavior.DudeList. Each entry is the star count a
    /// dude needs and its title, e.g. the Surfer needs 3 stars and the Wizard 24.
    /// </summary>
    static readonly (int stars, string title)[] Dudes =
    {
        (0, "Hiker"), (0, "Farmer"), (3, "Surfer"), (6, "Painter"), (12, "Astronaut"), (24, "Wizard"),
    };

    /// <summary>The dude prefabs, each with the stars it needs and its title.</summary>
    static DudeListBehavior DudeList(GameObject parent)
    {
        var list = Obj("DudeList", parent).AddComponent<DudeListBehavior>();
        list.DudeList = new DudeBehavior[Dudes.Length];
        for (int i = 0; i < Dudes.Length; i++)
        {
            // stars and title are declared inside the loop body, so each factory lambda captures
            // its own pair.
            var (stars, title) = Dudes[i];
            list.DudeList[i] = Prefab(title, () =>
            {
                // Art names come from the lowercased title, e.g. "dude surfer", at the same 0.5 by
                // 0.8 size that DudePrefab gives the collider.
                var dude = DudePrefab(title, Art("dude " + title.ToLower(), 0.5f, 0.8f));
                dude.StarsRequired = stars;
                dude.Title = title;
                // The UI sprite is the very sprite DudePrefab put on the renderer, so a list entry
                // and the dude in flight show the same picture.
                dude.UISprite = dude.GetComponent<SpriteRenderer>().sprite;
                return dude;
            });
        }
        return list;
    }

    static DudeBehavior DudePrefab(string name, Sprite sprite)
    {
        var dude = Host.Prefab(name);
        // The dude is tagged "Dude" and gets a Rigidbody2D and a 0.5 by 0.8 box. Its eye sits 0.2
        // above the centre, near the top of the 0.8-high box.
        dude.tag = "Dude";
        dude.AddComponent<SpriteRenderer>().sprite = sprite;
        dude.AddComponent<Rigidbody2D>();
        dude.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.8f);
        Eye(dude, new Vector3(0, 0.2f, 0));
        return dude.AddComponent<DudeBehavior>();
    }

    static EyeBehavior Eye(GameObject parent, Vector3 localPosition)
    {
        var eye = Obj("Eye", parent);
        eye.transform.localPosition = localPosition;
        // The lid is a child of the eye with its own Animator, and EyeBehavior goes on the eye
        // object above it.
        Obj("Lid", eye).AddComponent<Animator>();
        return eye.AddComponent<EyeBehavior>();
    }

    static void AddLevels()
    {
        // Registers resources named Level1 through LevelN, where N is LevelManager.MaxLevel, each
        // paired with a prefab made through Prefab.
        for (int n = 1; n <= LevelManager.MaxLevel; n++) Host.AddResource("Level" + n, Prefab("Level" + n, () => LevelPrefab(n)));
    }

    /// <summary>
    /// A level: the ship starts in the air over the ground, one dude a short hop to its left,
    /// one farther right, and a fuel box on the way; spikes farther left break the ship.
    /// </summary>
    static GameObject LevelPrefab(int number)
    {
        var level = Host.Prefab("Level" + number);
        level.AddComponent<SpriteRenderer>().sprite = Art("level " + number, 30, 12);
        var settings = level.AddComponent<LevelSettings>();
        settings.LevelNumber = number;
        // The start time of 60 and the point cuts of 20 for gold and 40 for silver are the same
        // for every level number.
        settings.StartTime = 60;
        settings.GoldPointsCut = 20;
        settings.SilverPointsCut = 40;

        var ground = Obj("Ground", level);
        ground.layer = WallLayer;
        // The 30 by 1 ground box centred at y = -5.5 spans -6 to -5, so its top surface is at y =
        // -5.
        ground.transform.position = new Vector3(0, -5.5f, 0);
        ground.AddComponent<SpriteRenderer>().sprite = Art("ground", 30, 1);
        ground.AddComponent<BoxCollider2D>().size = new Vector2(30, 1);

        // The ship starts at y = -2, three units above the ground surface. Only this spawn point
        // is marked IsShip.
        Spawn(level, "ShipSpawn", new Vector3(0, -2, 0)).IsShip = true;
        // A dude spawn at y = -4.6 puts the bottom of a 0.8-high dude box at -5, right on the
        // ground. The first spawn is 3 units left of the ship and the second 6 units right.
        Spawn(level, "DudeSpawn1", new Vector3(-3, -4.6f, 0));
        Spawn(level, "DudeSpawn2", new Vector3(6, -4.6f, 0));

        var spikes = Obj("Spikes", level);
        // Tagged KillWall like the boundary edges in Level00. Its 0.4-high box centred at -4.8
        // spans -5 to -4.6, so it sits on the ground at x = -9.
        spikes.tag = "KillWall";
        spikes.transform.position = new Vector3(-9, -4.8f, 0);
        spikes.AddComponent<SpriteRenderer>().sprite = Art("spikes", 1, 0.4f);
        spikes.AddComponent<BoxCollider2D>().size = new Vector2(1, 0.4f);

        // Only level 1 gets the tutorial sign, placed over the first dude at x = -3. Its 2 by 2
        // box spans y -4.5 to -2.5 and is a trigger, so it does not block the ship.
        if (number == 1)
        {
            var tutorial = Obj("TutorialText", level);
            tutorial.transform.position = new Vector3(-3, -3.5f, 0);
            tutorial.AddComponent<SpriteRenderer>().sprite = Art("tutorial: land beside a dude", 2, 2);
            tutorial.AddComponent<BoxCollider2D>().size = new Vector2(2, 2);
            tutorial.GetComponent<BoxCollider2D>().isTrigger = true;
            tutorial.AddComponent<TutorialTextBehavior>();
        }

        var fuel = Obj("FuelBox", level);
        fuel.tag = "Fuel";
        // The fuel box lies between the ship's start and the second dude and carries 50 fuel. Its
        // "Fuel" tag matches the FuelBoxTag that Ship gives ShipFuelBehavior, and its collider is
        // a trigger.
        fuel.transform.position = new Vector3(3, -4, 0);
        fuel.AddComponent<SpriteRenderer>().sprite = Art("fuel box", 0.6f, 0.6f);
        fuel.AddComponent<BoxCollider2D>().isTrigger = true;
        fuel.AddComponent<FuelBoxBehavior>().FuelAmount = 50;
        return level;
    }

    static SpawnPointBehavior Spawn(GameObject level, string name, Vector3 position)
    {
        var spawn = Obj(name, level);
        spawn.transform.position = position;
        return spawn.AddComponent<SpawnPointBehavior>();
    }

    static GameObject QuickTextPrefab()
    {
        var quickText = Host.Prefab("QuickText");
        // Adds an event named OnAnimationEnd at 1.5 under an empty clip name. The TextMesh sits on
        // a child named Text, beside a MeshRenderer.
        quickText.AddComponent<Animator>().AddEvent(string.Empty, 1.5f, "OnAnimationEnd");
        quickText.AddComponent<QuickTextBehavior>();
        var text = Obj("Text", quickText);
        text.AddComponent<TextMesh>();
        text.AddComponent<MeshRenderer>();
        return quickText;
    }

    static GameObject CrashingShipPrefab()
    {
        var crash = Host.Prefab("CrashingShip");
        crash.AddComponent<SpriteRenderer>().sprite = Art("crashed ship", 1, 0.6f);
        var behavior = crash.AddComponent<CrashingShipBehavior>();
        // The passenger thrown out of the crash is a Pilot built by DudePrefab, so it gets the
        // Dude tag, body, collider and eye like any dude. The explosion force bounds are 200 and
        // 300.
        behavior.MokPassengerPrefab = DudePrefab("Pilot", Art("pilot", 0.5f, 0.8f)).gameObject;
        behavior.ExplosionForceMin = 200;
        behavior.ExplosionForceMax = 300;
        return crash;
    }

    static GameObject Ship(Camera camera)
    {
        var ship = Obj("Ship");
        ship.tag = "Ship";
        ship.AddComponent<SpriteRenderer>().sprite = Art("ship", 1, 0.6f);
        // A gravity scale of 0.3 makes the ship fall at 0.3 of the world gravity.
        ship.AddComponent<Rigidbody2D>().gravityScale = 0.3f;
        ship.AddComponent<BoxCollider2D>().size = new Vector2(1, 0.6f);

        var dust = Obj("Dust", ship).AddComponent<ParticleSystem>();
        var behavior = ship.AddComponent<ShipBehavior>();
        behavior.dust = dust;
        behavior.wallLayer = 1 << WallLayer;

        var cracks = Obj("Cracks", ship);
        cracks.AddComponent<SpriteRenderer>();
        // The sprites run from most cracked to intact: index 0 is "cracks 3" and index 3 is "no
        // cracks".
        cracks.AddComponent<CrackSpriteDisplayBehavior>().CrackSprites = new[] { Art("cracks 3"), Art("cracks 2"), Art("cracks 1"), Art("no cracks") };
        var damage = ship.AddComponent<ShipDamageBehavior>();
        // This needs the CameraShake that Level00 adds to the camera before it calls Ship. If that
        // order changed, GetComponent would find none.
        damage.CameraShake = camera.GetComponent<CameraShake>();
        damage.CrashingShipPrefab = Prefab("CrashingShip", CrashingShipPrefab);
        damage.HitSoundBottom = Sound(Obj("HitBottomSound", ship), "hit bottom", 0.5f);
        damage.HitSoundGlass = Sound(Obj("HitGlassSound", ship), "hit glass", 0.5f);
        damage.HitParticles1 = Obj("HitSparks", ship).AddComponent<ParticleSystem>();
        damage.HitParticles1.gameObject.SetActive(false);
        // Both hit particle slots refer to one system, so either hit plays the same sparks. That
        // system and the smoke both start inactive.
        damage.HitParticles2 = damage.HitParticles1;
        damage.DamageSmoke = Obj("Smoke", ship).AddComponent<ParticleSystem>();
        damage.DamageSmoke.gameObject.SetActive(false);
        damage.StartSmokePercent = 0.3f;

        var fuel = ship.AddComponent<ShipFuelBehavior>();
        fuel.FuelBoxTag = "Fuel";
        fuel.PickupFuelSound = Sound(Obj("FuelSound", ship), "fuel pickup", 0.5f);

        var passengers = Obj("Passengers", ship);
        // Three seat renderers without sprites sit under Passengers.
        for (int i = 0; i < 3; i++) Obj("Seat" + i, passengers).AddComponent<SpriteRenderer>();
        passengers.AddComponent<PassengersBehavior>();

        var pilot = Obj("Pilot", ship);
        pilot.AddComponent<PilotBehavior>();
        Eye(pilot, Vector3.zero).gameObject.AddComponent<MokEyeBehavior>();

        foreach (var type in new[] { ThrusterBehavior.ThrusterTypeEnum.Main, ThrusterBehavior.ThrusterTypeEnum.Left, ThrusterBehavior.ThrusterTypeEnum.Right })
        {
            var thruster = Obj(type + "Thruster", ship).AddComponent<ThrusterBehavior>();
            thruster.ThrusterType = type;
            // Main sits at the centre, and Left and Right sit 0.4 to either side, all 0.4 below
            // the centre. MinPosition is 0.1 higher, e.g. Left is at (-0.4, -0.4) with MinPosition
            // (-0.4, -0.3).
            thruster.transform.localPosition = new Vector3(type == ThrusterBehavior.ThrusterTypeEnum.Left ? -0.4f : type == ThrusterBehavior.ThrusterTypeEnum.Right ? 0.4f : 0, -0.4f, 0);
            thruster.MinPosition = thruster.transform.localPosition + new Vector3(0, 0.1f, 0);
        }
        var thrusterSound = Obj("ThrusterSound", ship);
        Sound(thrusterSound, "thruster", 1, false, true);
        thrusterSound.AddComponent<ThrusterSoundBehavior>().MaxVolume = 1;
        return ship;
    }

    static GameStatusIconBehavior StatusIcon(GameObject parent, GameStatusIconBehavior.EIconType type)
    {
        var icon = Obj(type + "Icon", parent);
        // The Dudes icon shows a count label. Every other type gets a Fill image named from the
        // lowercased type, e.g. "health" for Health.
        if (type == GameStatusIconBehavior.EIconType.Dudes) Label("Count", icon, string.Empty);
        else Obj("Fill", icon).AddComponent<Image>().sprite = Art(type.ToString().ToLower());
        icon.AddComponent<PulseObjectBehavior>();
        var behavior = icon.AddComponent<GameStatusIconBehavior>();
        behavior.IconType = type;
        return behavior;
    }

    static void Level00()
    {
        // Level resources are registered first, before any scene object is built.
        AddLevels();
        var camera = MainCamera();
        camera.gameObject.AddComponent<FollowTarget>();
        camera.gameObject.AddComponent<CameraShake>();
        camera.gameObject.AddComponent<AudioListener>();

        var ship = Ship(camera);

        var clipper = Obj("Clipper").AddComponent<BoundaryClipperBehavior>();
        foreach (var side in new[] { "Left", "Right", "Bottom", "Top" })
        {
            var edge = Obj("Clip" + side, clipper.gameObject);
            // Left and Right are 2 by 16 upright strips, and Bottom and Top are 34 by 2. All of
            // them carry the KillWall tag, like the spikes.
            var size = side == "Left" || side == "Right" ? new Vector2(2, 16) : new Vector2(34, 2);
            edge.tag = "KillWall";
            edge.AddComponent<SpriteRenderer>().sprite = Art("clip " + side.ToLower(), size.x, size.y);
            edge.AddComponent<BoxCollider2D>().size = size;
        }

        var canvas = Obj("Canvas");
        var intro = Obj("IntroOverlay", canvas);
        var countdown = Label("Countdown", intro, string.Empty).gameObject.AddComponent<CountdownBehavior>();

        var levelPanel = Obj("LevelPanel", canvas);
        Label("LevelNumber", levelPanel, "level {0}").gameObject.AddComponent<LevelNumberBehavior>();
        Label("Timer", levelPanel, "0:00").gameObject.AddComponent<LevelTimerBehavior>();
        Label("Points", levelPanel, string.Empty).gameObject.AddComponent<PointsBehavior>();
        var iconPanel = Obj("IconPanel", canvas);
        var statusIcons = Obj("StatusIcons", iconPanel);
        foreach (var type in new[] { GameStatusIconBehavior.EIconType.Timer, GameStatusIconBehavior.EIconType.Dudes, GameStatusIconBehavior.EIconType.Health, GameStatusIconBehavior.EIconType.Fuel })
        {
            StatusIcon(statusIcons, type);
        }
        var desktopLevelPanel = Obj("DesktopLevelPanel", canvas);
        var desktopIconPanel = Obj("DesktopIconPanel", canvas);

        var stars = new System.Collections.Generic.List<TrophyStarBehavior>();
        // Star1, Star2 and Star3 get patterns naming three, two and one medal.
        foreach (var pattern in new[] { "gold,silver,bronze", "gold,silver", "gold" })
        {
            var star = Obj("Star" + (stars.Count + 1), canvas);
            star.AddComponent<Image>().sprite = Art("star");
            star.AddComponent<PulseObjectBehavior>();
            var trophy = star.AddComponent<TrophyStarBehavior>();
            trophy.TrophyPattern = pattern;
            trophy.WonSprite = Art("star won");
            stars.Add(trophy);
        }

        var tapCircle = Obj("TapCircle", canvas);
        var arrows = tapCircle.AddComponent<ShipArrowMovement>();
        var touch = tapCircle.GetComponent<ShipTouchMovement>();
        touch.ship = ship.GetComponent<Rigidbody2D>();
        touch.ExplosionForce = 200;
        touch.FuelUsage = 0.005f;
        // Both ship controls on the tap circle start disabled.
        touch.enabled = false;
        arrows.enabled = false;

        var pause = Obj("PauseManager", canvas).AddComponent<PauseManager>();
        pause.PauseButton = Button("Pause", canvas);
        pause.PauseOverlay = Obj("PauseOverlay", canvas);
        pause.ResumeButton = Button("Resume", pause.PauseOverlay);
        pause.AudioListener = camera.GetComponent<AudioListener>();
        // Pausing mutes sound through the camera's AudioListener.
        pause.MuteSoundOnPause = true;

        var fadeOut = Obj("FadeOutPanel", canvas);
        fadeOut.AddComponent<Image>().sprite = Art("black");
        fadeOut.AddComponent<FadeInOutOpacity>();
        fadeOut.SetActive(false);

        var music = Obj("Music");
        Sound(music, "silence", 1);
        music.AddComponent<FadingAudioSource>();
        var musicManager = music.AddComponent<MusicManager>();
        // The music object starts with a clip named silence, and the three level tracks are 90
        // long each.
        musicManager.Clips = new[] { new AudioClip("level music 1", 90), new AudioClip("level music 2", 90), new AudioClip("level music 3", 90) };

        // Quick texts hang under the ship but are also given the canvas.
        var quickTexts = Obj("QuickTexts", ship).AddComponent<QuickTextManager>();
        quickTexts.QuickTextPrefab = Prefab("QuickText", QuickTextPrefab);
        quickTexts.Canvas = canvas;

        // DudeList(null) gives the list no parent object.
        var dudeList = DudeList(null);
        var loader = Obj("LevelContainer").AddComponent<LevelLoaderBehavior>();
        loader.Ship = ship;
        loader.StatusIconPanel = statusIcons;
        loader.Clipper = clipper;
        loader.DudeList = dudeList;

        var manager = Obj("FlightSceneManager");
        Sound(manager, "dude", 0.5f);
        manager.AddComponent<ScoreManager>();
        var flight = manager.AddComponent<FlightSceneManager>();
        flight.FadeOutPanel = fadeOut.GetComponent<FadeInOutOpacity>();
        // ShipPrefab is the ship already built in this scene, the same object that was handed to
        // the loader.
        flight.ShipPrefab = ship;
        flight.GreetingSound = new[] { new AudioClip("hello", 0.8f), new AudioClip("hi there", 0.6f) };
        flight.MokSound = new[] { new AudioClip("mok reply", 0.7f) };
        flight.TravellerSound = new[] { new AudioClip("traveller", 0.7f) };
        flight.IntroOverlay = intro;
        flight.Countdown = countdown;
        flight.ShipTapCircle = tapCircle;
        flight.Stars = stars;
        flight.MusicManager = musicManager;
        flight.QuickTextManager = quickTexts;
        flight.InfoPanelLevelMobile = levelPanel;
        flight.InfoPanelIconsMobile = iconPanel;
        flight.InfoPanelLevelDesktop = desktopLevelPanel;
        flight.InfoPanelIconsDesktop = desktopIconPanel;
        flight.DudeList = dudeList;
    }
}
