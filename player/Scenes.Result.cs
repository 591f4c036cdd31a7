/*
 * Builds the level result and party scenes. LevelWon wires a LevelWonController with title, time
 * and best-time labels, three stars, next and unlocked dude pictures, and win and loss texts. Its
 * menu, repeat and next buttons come from the shared button controller. Party gives a
 * PartyController the dude list, a dance floor and a waiting area, the dancing dude prefab and a
 * counter label.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// The art name is the lowercased object name, e.g. "NextDude" loads "nextdude".
    /// </summary>
    static Image Picture(string name, GameObject parent)
    {
        var image = Obj(name, parent).AddComponent<Image>();
        image.sprite = Art(name.ToLower());
        return image;
    }

    static void LevelWon()
    {
        MainCamera();
        var canvas = Obj("Canvas");
        var buttons = Buttons(canvas);
        var result = Obj("LevelWonController", canvas).AddComponent<LevelWonController>();
        result.DudeList = DudeList(canvas);
        result.Title = Label("Title", canvas, "level {0}");
        result.PointsText = Label("Time", canvas, string.Empty);
        result.Highscore = Label("Highscore", canvas, "best time: {0}s");
        // The new highscore reuses the best-time label rather than a separate one.
        result.NewHighscore = result.Highscore;
        result.Stars = new TrophyStarBehavior[3];
        foreach (var pattern in new[] { "gold,silver,bronze", "gold,silver", "gold" })
        {
            // i counts the medals in the pattern (3, 2, 1), so the objects are named Star1, Star2
            // and Star3 and fill Stars[0], [1] and [2] in that order.
            int i = pattern.Split(',').Length;
            var star = Picture("Star" + (4 - i), canvas).gameObject.AddComponent<TrophyStarBehavior>();
            star.TrophyPattern = pattern;
            star.WonSprite = Art("star won");
            result.Stars[3 - i] = star;
        }

        result.NextDudeImage = Picture("NextDude", canvas);
        result.NextDudeText = Label("NextDudeText", canvas, "{0} more stars for the next dude");
        // This panel is built with a RectTransform directly so it can slide in from the bottom.
        // The unlocked picture and text are its children.
        var unlocked = new GameObject("UnlockedDudePanel", typeof(RectTransform));
        unlocked.transform.SetParent(canvas.transform);
        unlocked.AddComponent<MoveUIintoScreen>().MoveInDirection = MoveUIintoScreen.MoveInDirectionEnum.Bottom;
        result.UnlockedDudeImage = Picture("UnlockedDude", unlocked);
        result.UnlockedDudeText = Label("UnlockedDudeText", unlocked, "you unlocked the {0}");

        Obj("HappyParticles", canvas).AddComponent<HappyParticlesBehavior>();
        var won = Label("WonText", canvas, "well flown!").gameObject;
        var lost = Label("LostText", canvas, "try again").gameObject;
        result.VisibleOnWin = new[] { won };
        result.VisibleOnLoss = new[] { lost };
        Button("Menu", canvas, buttons.LvlWon_OnMenuClick);
        Button("Repeat", canvas, buttons.LvlWon_OnRepeatClick);
        Button("Next", canvas, buttons.LvlWon_OnNextClick);
    }

    static GameObject DancingDudePrefab()
    {
        var dancer = Host.Prefab("DancingDude");
        dancer.AddComponent<SpriteRenderer>();
        dancer.AddComponent<DancingDudeBehavior>();
        return dancer;
    }

    /// <summary>Dudes and GameWon: the unlocked dudes dance, the locked ones wait in black.</summary>
    static void Party()
    {
        MainCamera();
        var canvas = Obj("Canvas");
        var buttons = Buttons(canvas);
        var party = Obj("PartyController").AddComponent<PartyController>();
        party.DudeListBehavior = DudeList(party.gameObject);
        party.ActiveDudeArea = Obj("DanceFloor").AddComponent<SpriteRenderer>();
        party.ActiveDudeArea.sprite = Art("dance floor", 10, 4);
        party.InactiveDudeArea = Obj("Waiting").AddComponent<SpriteRenderer>();
        party.InactiveDudeArea.sprite = Art("waiting area", 10, 2);
        // The waiting area sits at y = -3.5, below the dance floor, which is left at its default
        // position.
        party.InactiveDudeArea.transform.position = new Vector3(0, -3.5f, 0);
        party.DancingDudePrefab = Prefab("DancingDude", DancingDudePrefab);
        party.DudesLeftText = Label("DudesLeft", canvas, "{0} dudes left");
        // Back uses the same menu handler as the level result screen.
        Button("Back", canvas, buttons.LvlWon_OnMenuClick);
    }
}
