/*
 * Starts levels from the main menu and checks the flight scene: setup and countdown, steering and
 * fuel, pickups and winning, running out of time, crashing and the HUD. Fly writes levels won and
 * control inversion into the save before playing the menu and clicking Start, so the level opened
 * is the one after those won, and the steering tests first wait 3.5 seconds to get past the intro.
 * QuickTexts collects the text of every TextMesh, where the floating messages appear.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Xunit;

public class FlightTests : EngineTest
{
    static SaveGame Save { get { return GameManager.Instance.SaveGame; } }
    static FlightSceneManager Flight { get { return FlightSceneManager.Instance; } }
    static GameObject Ship { get { return Flight.ShipPrefab; } }

    /// <summary>The main menu's start button for the level after those won.</summary>
    void Fly(int levelsWon = 0, bool inverted = true)
    {
        Save.LevelsWon = levelsWon;
        Save.ControlsInverted = inverted;
        Play("MainMenu");
        Do("click Start");
        Assert.Equal("Level00", Application.loadedLevelName);
    }

    static string[] QuickTexts()
    {
        // FindObjectsOfType returns plain Objects, hence the Cast; an empty result means no
        // floating message is shown.
        return Object.FindObjectsOfType(typeof(TextMesh)).Cast<TextMesh>().Select(t => t.text).ToArray();
    }

    [Fact]
    public void TheLevelLoadsThenTheCountdownStartsTheGame()
    {
        // Two wins make this level 3: the Level3 prefab is loaded, the score's index is 3 and the
        // intro is still running, so the game is not live yet.
        Fly(2);

        Assert.Equal("Level3(Clone)", GameObject.Find("LevelContainer").transform.GetChild(0).name);
        Assert.Equal(0f, Ship.transform.position.x);
        var dudes = GameObject.FindGameObjectsWithTag("Dude");
        Assert.Equal(2, Flight.DudeLevelCount);
        Assert.Equal(new[] { -3f, 6f }, dudes.Select(d => d.transform.position.x).OrderBy(x => x));
        Assert.All(dudes, d => Assert.Equal(0, d.GetComponent<DudeBehavior>().StarsRequired));
        Assert.Equal(-16f, GameObject.Find("ClipLeft").transform.position.x);
        Assert.Equal(100f, Ship.GetComponent<ShipFuelBehavior>().Fuel);
        Assert.Equal(3, Flight.Score.LevelIndex);
        Assert.Same(Ship.transform, Camera.main.GetComponent<FollowTarget>().target);
        Assert.Equal(Ship.transform.position.x, Camera.main.transform.position.x);
        Assert.False(Flight.IsGameRunning);

        // At 3.2 seconds the countdown is over: the overlay is gone, tap steering is on and the
        // music for level 3 plays.
        Do("wait 3.2");
        Assert.Null(GameObject.Find("IntroOverlay"));
        Assert.True(Flight.IsGameRunning);
        Assert.True(Find<ShipTouchMovement>("TapCircle").enabled);
        Assert.True(Find<AudioSource>("Music").isPlaying);
        Assert.Equal("level music 3", Find<AudioSource>("Music").clip.name);
    }

    /// <summary>
    /// Inverted controls push the ship away from the key's side, so RightArrow gives a negative x
    /// velocity, and a positive one otherwise; thrust also lifts the ship, and the 0.3 seconds cost
    /// 8 of the 100 fuel, checked to three decimals.
    /// </summary>
    [Theory]
    [InlineData(true, -1)]
    [InlineData(false, 1)]
    public void AnArrowKeyPushesTheShipToTheSideTheSettingSaysAndCostsFuel(bool inverted, int direction)
    {
        Fly(0, inverted);
        Do("wait 3.5", "key RightArrow", "wait 0.3");

        var body = Ship.GetComponent<Rigidbody2D>();
        Assert.True(body.velocity.y > 0);
        Assert.Equal(direction, System.Math.Sign(body.velocity.x));
        Assert.Equal(92f, Ship.GetComponent<ShipFuelBehavior>().Fuel, 3);
        Assert.True(Find<AudioSource>("ThrusterSound").volume > 0);
    }

    [Fact]
    public void ATapPushesTheShipTowardItsSideUnlessInverted()
    {
        Fly(0, false);
        Do("wait 3.5", "tap 200 240", "wait 0.3");

        Assert.True(Ship.GetComponent<Rigidbody2D>().velocity.x < 0);
    }

    [Fact]
    public void WithoutFuelTheControlsStopAndTheFuelBoxRefills()
    {
        Fly(0, false);
        Do("wait 3.5");
        var fuel = Ship.GetComponent<ShipFuelBehavior>();
        // Half a unit of fuel runs out on the first push.
        fuel.Fuel = 0.5f;

        Do("key LeftArrow", "wait 0.3");
        Assert.Equal(Vector2.zero, Ship.GetComponent<Rigidbody2D>().velocity);
        Assert.Null(GameObject.Find("TapCircle"));
        Assert.Contains("out of fuel!", QuickTexts());

        // Placing the body at (3, -4) is expected to reach the fuel box, which within 0.1 seconds
        // refills the tank to 42.5 and brings the tap circle back.
        Ship.GetComponent<Rigidbody2D>().position = new Vector2(3, -4);
        Do("wait 0.1");
        Assert.Equal(42.5f, fuel.Fuel, 3);
        Assert.Contains("close call!", QuickTexts());
        Assert.NotNull(GameObject.Find("TapCircle"));
    }

    [Fact]
    public void PickingUpEveryDudeWinsTheLevel()
    {
        Fly(0, false);
        // One left push and 2.5 seconds reach the first dude: one picked up, one more to go, a
        // dude sprite in the first seat and a greeting clip.
        Do("wait 3.5", "key LeftArrow", "wait 2.5");

        Assert.Equal(1, Flight.DudePickupCount);
        Assert.Contains("1 more", QuickTexts());
        Assert.True(GameObject.Find("Seat0").GetComponent<SpriteRenderer>().enabled);
        Assert.StartsWith("dude ", GameObject.Find("Seat0").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Contains(Find<AudioSource>("FlightSceneManager").clip.name, new[] { "hello", "hi there", "mok reply" });

        // Winning level 1 stores one win and three stars and logs a gold trophy.
        Do("key RightArrow", "wait 2", "key RightArrow", "wait 2", "key RightArrow", "wait 4");
        Assert.Equal(1, Save.LevelsWon);
        Assert.Equal(3, Save.Stars);
        Assert.Contains("analytics: levelEnd level=1, trophy=gold", Output.ToString());
        Assert.Equal("LevelWon", Application.loadedLevelName);
    }

    [Fact]
    public void RunningOutOfTimeDoomsTheShip()
    {
        Fly();
        // The message may land in the console or in a floating text, so both are searched.
        Do("wait 64");

        Assert.Contains("time is up!", Output.ToString() + string.Join(",", QuickTexts()));
        Assert.False(Ship.activeSelf);
        Assert.NotNull(GameObject.Find("CrashingShip(Clone)"));
    }

    [Fact]
    public void LandingWithAnEmptyTankBesideADudeDestroysTheShipAndPicksNobodyUp()
    {
        Fly(0, false);
        Do("wait 3.5");
        Ship.GetComponent<ShipFuelBehavior>().Fuel = 5;

        Do("key LeftArrow", "wait 2.5");

        Assert.False(Ship.activeSelf);
        Assert.NotNull(GameObject.Find("CrashingShip(Clone)"));
        Assert.Equal(0, Flight.DudePickupCount);
    }

    [Fact]
    public void PauseStopsTimeAndResumeRestartsIt()
    {
        Fly();
        Do("click Pause");
        Assert.Equal(0f, Time.timeScale);
        Assert.NotNull(GameObject.Find("PauseOverlay"));

        Do("click Resume");
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(GameObject.Find("PauseOverlay"));
    }

    [Fact]
    public void TheHudFollowsTheRun()
    {
        Fly(2);
        // About 7.5 seconds after Start the timer shows 0:03; level 3 is labelled 1-3, and the
        // dudes count reads picked-up over total.
        Do("wait 7.5");

        Assert.Equal("0:03", Find<Text>("Timer").text);
        Assert.Equal("level 1-3", Find<Text>("LevelNumber").text);
        Assert.Equal("dudes: 0/2  time: 3", Find<Text>("Points").text);
        Assert.Equal("2", GameObject.Find("DudesIcon").GetComponentInChildren<Text>().text);
        Assert.True(GameObject.Find("TimerIcon").GetComponentInChildren<Image>().fillAmount < 1);
        Assert.Equal(new[] { true, false, false }, Flight.Stars.Select(s => s.GetComponent<PulseObjectBehavior>().Pulsing));
        Assert.Equal("star won", Find<Image>("Star3").sprite.name);
        Assert.Empty(QuickTexts());
        Assert.NotNull(GameObject.Find("Pilot").GetComponentInChildren<EyeBehavior>().LookTarget);
    }
}
