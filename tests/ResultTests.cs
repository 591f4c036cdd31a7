/*
 * Checks the LevelWon result screen and the dude party screens. Won plays Level00, counts a score
 * for the given seconds with EngineTest.Run, registers it as the level's result against the
 * scene's dude list, then loads LevelWon, so the screen reads LevelManager's result and the
 * updated save.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ResultTests : EngineTest
{
    static SaveGame Save { get { return GameManager.Instance.SaveGame; } }
    static LevelManager Levels { get { return GameManager.Instance.LevelManager; } }

    /// <summary>A won run of level 3 that took the seconds given, then the result screen.</summary>
    void Won(float seconds, int level = 3)
    {
        Play("Level00");
        var score = Run(seconds, level);
        Levels.CurrentLevelNumber = level;
        Levels.RegisterLevelResult(score, Object.FindObjectOfType<DudeListBehavior>());
        Levels.LoadScene(SceneEnum.LevelWon);
        Do("wait 0.1");
    }

    static string Text(string name)
    {
        return GameObject.Find(name).GetComponent<Text>().text;
    }

    [Fact]
    public void TheResultShowsTimeTrophyLevelAndTheNextDude()
    {
        // 7.2 seconds scores 7, between Run's gold cut of 5 and silver cut of 10, so two stars are
        // won and one more star is needed for the surfer.
        Won(7.2f);

        Assert.Equal("0m 7s", Text("Time"));
        Assert.Equal("new highscore", Text("Highscore"));
        Assert.Equal("level 1-3", Text("Title"));
        Assert.Equal(new[] { "star won", "star won" }, new[] { "Star1", "Star2" }.Select(s => Find<Image>(s).sprite.name));
        Assert.Equal("star3", Find<Image>("Star3").sprite.name);
        Assert.Equal("1 more stars for the next dude", Text("NextDudeText"));
        Assert.Equal("dude surfer", Find<Image>("NextDude").sprite.name);
        Assert.Null(GameObject.Find("UnlockedDudePanel"));
        // Winning emits 15 happy particles a second and shows WonText, not LostText.
        Assert.Equal(15f, Find<ParticleSystem>("HappyParticles").emissionRate);
        Assert.NotNull(GameObject.Find("WonText"));
        Assert.Null(GameObject.Find("LostText"));
    }

    [Fact]
    public void ASlowerRunShowsTheBestTime()
    {
        Won(7.2f);
        // 12.5 seconds does not beat the stored 7, so the best time replaces the new-highscore
        // text.
        Won(12.5f);

        Assert.Equal("best time: 7s", Text("Highscore"));
    }

    [Fact]
    public void AJustUnlockedDudeIsShownOnce()
    {
        // 3.5 seconds beats the gold cut for three stars and unlocks the surfer; the panel does
        // not show again on replay.
        Won(3.5f);
        Assert.Equal("you unlocked the surfer", Text("UnlockedDudeText"));
        Assert.Equal(0, Save.LastUnlockedDudeIndex);

        Play("LevelWon");
        Assert.Null(GameObject.Find("UnlockedDudePanel"));
    }

    [Fact]
    public void TheButtonsGoToTheMenuRepeatTheLevelOrFlyToTheNext()
    {
        Won(7.2f);
        Do("click Repeat");
        Assert.Equal("Level00", Application.loadedLevelName);
        Assert.Equal(3, GameManager.Instance.NextLevel);

        Won(7.2f);
        Do("click Menu");
        Assert.Equal("MainMenu", Application.loadedLevelName);

        Won(7.2f);
        Do("click Next", "wait 6");
        Assert.Equal("Level00", Application.loadedLevelName);
        Assert.Equal(4, GameManager.Instance.NextLevel);

        // Next after level 45, the last, leads to GameWon.
        Won(7.2f, 45);
        Do("click Next");
        Assert.Equal("GameWon", Application.loadedLevelName);
    }

    [Fact]
    public void ThePartyShowsUnlockedDudesDancingAndLockedOnesBlack()
    {
        // One gold level gives 3 stars: three dudes dance in full color and three wait blacked out
        // low in the scene, and only the dancers move within half a second.
        Save.Highscores.Add(new Highscore { Level = 1, Score = 5, Trophy = "gold" });
        Play("Dudes");

        var dudes = Object.FindObjectsOfType(typeof(DancingDudeBehavior)).Cast<DancingDudeBehavior>().ToArray();
        var dancing = dudes.Where(d => d.GetComponent<SpriteRenderer>().color.r == 1).ToArray();
        var black = dudes.Except(dancing).ToArray();
        Assert.Equal(new[] { "dude hiker", "dude farmer", "dude surfer" }, dancing.Select(d => d.GetComponent<SpriteRenderer>().sprite.name));
        Assert.Equal(3, black.Length);
        Assert.All(black, d => Assert.InRange(d.transform.position.y, -4.5f, -2.5f));
        Assert.Equal("3 dudes left", Text("DudesLeft"));

        var dancer = dancing[0].transform.position;
        var waiting = black[0].transform.position;
        Do("wait 0.5");
        Assert.NotEqual(dancer, dancing[0].transform.position);
        Assert.Equal(waiting, black[0].transform.position);
    }

    [Fact]
    public void WithEveryDudeUnlockedThePartySaysWellDone()
    {
        // Eight gold levels give 24 stars, enough for every dude.
        for (int i = 1; i <= 8; i++) Save.Highscores.Add(new Highscore { Level = i, Score = 5, Trophy = "gold" });
        Play("GameWon");

        Assert.Equal("well done!", Text("DudesLeft"));
    }
}
