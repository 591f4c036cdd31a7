/*
 * Covers damage and crashing in flight, then the WaitForRepair screen: its countdown from the
 * saved repair timer, wrenches that speed it up, the store panel and its purchases, and the
 * screen's animations. Repair stores a repair timer and level 2 as the current level and calls
 * Host.Frame before playing the screen, so the countdown and the level reloaded afterwards come
 * from those values. Purchases are declined unless UnityPurchasing.PayNextPurchaseForTest is
 * called first.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class RepairTests : EngineTest
{
    static SaveGame Save { get { return GameManager.Instance.SaveGame; } }
    static GameObject Ship { get { return FlightSceneManager.Instance.ShipPrefab; } }

    /// <summary>The repair screen after a crash in level 2, with the store set up.</summary>
    void Repair(int repairTimer = 10)
    {
        Save.RepairTimer = repairTimer;
        GameManager.Instance.LevelManager.CurrentLevelNumber = 2;
        Host.Frame();
        Play("WaitForRepair");
    }

    static string Text(string name)
    {
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    [Fact]
    public void HitsCostHealthAndABrokenShipCrashesIntoTheRepairScreen()
    {
        Play("MainMenu");
        Do("click Start", "wait 3.5");
        var damage = Ship.GetComponent<ShipDamageBehavior>();
        var cracks = GameObject.Find("Cracks").GetComponent<SpriteRenderer>();
        // At (0, -1) the ship takes light hits: after 2 seconds health lies between 96 and 99 with
        // no cracks shown.
        Ship.GetComponent<Rigidbody2D>().position = new Vector2(0, -1);
        Do("wait 2");
        Assert.InRange(damage.Health, 96f, 99f);
        Assert.Equal("no cracks", cracks.sprite.name);

        // At (-9, -4) health drops below zero: smoke, the cracks 3 sprite, the crashing copy and
        // the pilot appear, time slows, and 3 seconds later the repair screen loads.
        Ship.GetComponent<Rigidbody2D>().position = new Vector2(-9, -4);
        Do("wait 1");
        Assert.True(damage.Health < 0);
        Assert.True(damage.DamageSmoke.gameObject.activeSelf);
        Assert.Equal("cracks 3", cracks.sprite.name);
        Assert.False(Ship.activeSelf);
        Assert.NotNull(GameObject.Find("CrashingShip(Clone)"));
        Assert.NotNull(GameObject.Find("Pilot(Clone)"));
        Assert.True(Time.timeScale < 1);

        Do("wait 3");
        Assert.Equal("WaitForRepair", Application.loadedLevelName);
    }

    [Fact]
    public void AKillWallCrashesAShipThatWasNotHitYet()
    {
        Play("MainMenu");
        Do("click Start", "wait 3.5");

        Ship.GetComponent<Rigidbody2D>().position = new Vector2(-9, -4);
        Do("wait 1");

        // An unhit ship that meets the kill wall ends at exactly 0 health, not below.
        Assert.Equal(0f, Ship.GetComponent<ShipDamageBehavior>().Health);
        Assert.False(Ship.activeSelf);
    }

    [Fact]
    public void TheRepairCountsDownFromTheSavedTimerThenReloadsTheLevel()
    {
        // The screen reads a saved timer of 4 and stores 3; after 1.1 seconds it shows 1 second
        // and a 2/3 fill, to three decimals.
        Repair(4);

        Assert.Equal(3, Save.RepairTimer);
        Do("wait 1.1");
        Assert.Equal("1 second", Text("RemainingTime"));
        Assert.Equal(2f / 3f, Find<Image>("RepairShip").fillAmount, 3);

        Do("wait 1.5");
        Assert.Equal("Level00", Application.loadedLevelName);
        Assert.Equal(2, GameManager.Instance.NextLevel);
    }

    [Fact]
    public void RepairNowSpendsAWrenchAndSpeedsTheRepairUp()
    {
        Repair();
        Do("wait 1.5");
        Assert.Equal("3", Text("WrenchCount"));

        // RepairNow takes one of the three wrenches, stores 5 as the repair timer and runs time 20
        // times faster; one more second then reaches the level.
        Do("click RepairNow", "wait 0.1");
        Assert.Equal(2, Save.WrenchCount);
        Assert.Equal(5, Save.RepairTimer);
        Assert.Equal(20f, Time.timeScale);
        Assert.Equal("2", Text("WrenchCount"));

        Do("wait 1");
        Assert.Equal("Level00", Application.loadedLevelName);
    }

    [Fact]
    public void WithoutWrenchesRepairNowDoesNothing()
    {
        Save.WrenchCount = 0;
        Repair();

        Do("click RepairNow");

        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0, Save.WrenchCount);
    }

    [Fact]
    public void TheGetMorePanelPausesTheCountdownAndTheTvShowsItsError()
    {
        Repair();
        // From a timer of 10, the panel open for three seconds leaves 8 shown, and two seconds
        // after closing leave 6.
        Do("click GetMore", "wait 3");
        Assert.Equal("8 seconds", Text("RemainingTime"));

        Do("click CloseGetMore", "wait 2");
        Assert.Equal("6 seconds", Text("RemainingTime"));

        Do("click TV");
        Assert.StartsWith("Sorry, the TV is experiencing some technical difficulties.", Text("ErrorText"));
    }

    [Fact]
    public void TheMechanicWalksAndWorks()
    {
        Repair();
        var start = GameObject.Find("Mechanic").transform.position;
        Do("wait 1");

        Assert.NotEqual(start.x, GameObject.Find("Mechanic").transform.position.x);
        Assert.True(Find<Animator>("Mechanic").GetBool("IsWalking"));
    }

    [Fact]
    public void PricesComeFromTheStoreAndPurchasesAreDeclined()
    {
        Repair();
        Do("click GetMore");
        // The pack's price and size come from the store; an unpaid purchase writes the product id
        // and the decline reason to the error text and leaves 3 wrenches.
        Assert.Equal("$0.99", Text("PackPrice"));
        Assert.Equal("25 wrenches", Text("PackCount"));

        Do("click BuyPack");

        Assert.Contains("[small_wrench_pack]", Text("ErrorText"));
        Assert.EndsWith("PaymentDeclined", Text("ErrorText"));
        Assert.Equal(3, Save.WrenchCount);
    }

    [Fact]
    public void APaidPackAddsWrenches()
    {
        Repair();
        Do("click GetMore");
        UnityPurchasing.PayNextPurchaseForTest();

        Do("click BuyPack");

        Assert.Equal(3 + GameConstants.SmallWrenchPackWrenchCount, Save.WrenchCount);
        Assert.Null(GameObject.Find("GetMorePanel"));
    }

    [Fact]
    public void APaidGoldenWrenchFinishesThisRepairAndSkipsTheNext()
    {
        Repair();
        Do("click GetMore", "click GoldenTab");
        Assert.Equal("$2.99", Text("GoldenPrice"));
        UnityPurchasing.PayNextPurchaseForTest();

        Do("click BuyGoldenWrench");
        Assert.True(Save.HasGoldenWrench);
        Assert.Equal("Level00", Application.loadedLevelName);

        // Playing the repair screen again with the golden wrench owned goes straight to Level00.
        Play("WaitForRepair");
        Assert.Equal("Level00", Application.loadedLevelName);
    }

    [Fact]
    public void TheAdLoadingPanelFadesOut()
    {
        Repair();
        Do("wait 1");
        // The panel is partly transparent after one second and gone after 2.1.
        Assert.True(Find<Image>("LoadingPanel").color.a < 1);

        Do("wait 1.1");
        Assert.Null(GameObject.Find("LoadingPanel"));
    }
}
