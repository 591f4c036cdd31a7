/*
 * Builds the world map. It sets up a zooming camera, a panel of level buttons each with three
 * trophy stars, five world sprites with nine positions each, and buttons to step between worlds.
 * An auto-fly ship has animator events that report the end of fly-out and fly-in. The
 * WorldMapController gets the title, worlds, selector buttons, moving parts and auto-fly
 * controller.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>A level button: its number is its own text, its trophy stars are children.</summary>
    static void LevelButton(GameObject panel, int slot)
    {
        var go = Obj("LevelButton" + slot, panel);
        // Slot 1 sits at x = -3, and each next slot is one unit further right.
        go.transform.localPosition = new Vector3(-4 + slot, 0, 0);
        go.AddComponent<Text>().text = slot.ToString();
        go.AddComponent<PulseObjectBehavior>();
        go.AddComponent<Button>();
        foreach (var pattern in new[] { "gold,silver,bronze", "gold,silver", "gold" })
        {
            // Stars are named by medal count, so the creation order gives Star3, Star2, Star1.
            var star = Obj("Star" + pattern.Split(',').Length, go);
            star.AddComponent<Image>().sprite = Art("small star");
            var trophy = star.AddComponent<TrophyStarBehavior>();
            trophy.TrophyPattern = pattern;
            trophy.WonSprite = Art("small star won");
        }
        go.AddComponent<LevelButtonBehavior>();
    }

    static void WorldMap()
    {
        var camera = MainCamera();
        var zoom = camera.gameObject.AddComponent<ZoomCameraBehavior>();
        zoom.Speed = 4;
        zoom.TargetPosition = new Vector3(0, 0, -10);

        var canvas = Obj("Canvas");
        var buttons = Buttons(canvas);
        var map = Obj("WorldMapController");
        var controller = map.AddComponent<WorldMapController>();
        controller.ButtonController = buttons;
        controller.WorldTitle = Label("WorldTitle", canvas, string.Empty);

        var panel = Obj("ButtonPanel", canvas);
        // Builds one button per slot, 1 through WorldMapButtonController.levelPerWorld.
        for (int slot = 1; slot <= WorldMapButtonController.levelPerWorld; slot++) LevelButton(panel, slot);
        map.AddComponent<WorldMapButtonController>().ButtonPanel = panel;

        controller.Worlds = new WorldSpriteBehavior[5];
        for (int w = 0; w < controller.Worlds.Length; w++)
        {
            var world = Obj("World" + (w + 1), map);
            world.AddComponent<SpriteRenderer>().sprite = Art("world " + (w + 1), 12, 8);
            controller.Worlds[w] = world.AddComponent<WorldSpriteBehavior>();
            controller.Worlds[w].WorldPositions = new Vector2[9];
            // Positions step x from -4 to 4 and alternate y: -1 on even indexes and 1 on odd ones,
            // e.g. index 0 is (-4, -1) and index 1 is (-3, 1).
            for (int i = 0; i < 9; i++) controller.Worlds[w].WorldPositions[i] = new Vector2(-4 + i, i % 2 == 0 ? -1 : 1);
        }
        controller.WorldSelectorButtons = new[]
        {
            Button("PreviousWorld", canvas, controller.PreviousWorld).gameObject,
            Button("NextWorld", canvas, controller.NextWorld).gameObject,
        };

        var mapPanel = Obj("MapPanel", canvas);
        mapPanel.AddComponent<Image>().sprite = Art("map frame");
        mapPanel.AddComponent<FadeInOutOpacity>();
        // The camera and the map frame are the parts the controller moves.
        controller.MovingParts = new[] { camera.gameObject, mapPanel };

        var loading = Obj("LoadingPanel");
        loading.AddComponent<Image>().sprite = Art("loading");
        loading.SetActive(false);
        var ship = Obj("AutoFly");
        ship.AddComponent<SpriteRenderer>().sprite = Art("map ship", 0.5f, 0.3f);
        var animator = ship.AddComponent<Animator>();
        // The ZoomOut and ZoomIn clips report FlyOutComplete and FlyInComplete at 1.
        animator.AddEvent("ZoomOut", 1, "FlyOutComplete");
        animator.AddEvent("ZoomIn", 1, "FlyInComplete");
        Sound(ship, "fly", 1);
        var autoFly = ship.AddComponent<AutoFlyController>();
        autoFly.LoadingPanel = loading;
        autoFly.FlySpeed = 4;
        controller.AutoFlyController = autoFly;
    }
}
