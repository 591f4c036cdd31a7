/*
 * Plays the Comic scene, and once the main menu, through EngineTest's commands, then checks image
 * alpha, the reminder's enabled flag, the loaded scene and GameManager state; Alpha reads the
 * alpha of a named UI Image, so fades are checked only at exact 0 and 1.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ComicTests : EngineTest
{
    static float Alpha(string image)
    {
        return Find<Image>(image).color.a;
    }

    [Fact]
    public void AnyKeyFadesInTheNextImageAndTheLastStartsLevelOne()
    {
        Play("Comic");
        Do("wait 2.5");
        Assert.Equal(1f, Alpha("ComicImage1"));
        Assert.Equal(0f, Alpha("ComicImage2"));

        Do("key Space", "wait 2.5");
        Assert.Equal(0f, Alpha("ComicImage1"));
        Assert.Equal(1f, Alpha("ComicImage2"));

        // Three more presses follow; one second later Comic is still loaded, and only 1.5 seconds
        // after that does Level00 load with level one next.
        Do("key Space", "key Space", "key Space", "wait 1");
        Assert.Equal("Comic", Application.loadedLevelName);
        Do("wait 1.5");
        Assert.Equal("Level00", Application.loadedLevelName);
        Assert.Equal(1, GameManager.Instance.NextLevel);
    }

    [Fact]
    public void TheTapReminderBlinksOnlyWhenNothingIsPressed()
    {
        Play("Comic");
        var reminder = Find<Image>("TapReminder");
        // Sampled off at 1.9 seconds, on at 2.1 and off at 2.5, so one blink falls between those
        // points.
        Do("wait 1.9");
        Assert.False(reminder.enabled);
        Do("wait 0.2");
        Assert.True(reminder.enabled);
        Do("wait 0.4");
        Assert.False(reminder.enabled);

        Play("Comic");
        Do("key Space", "wait 3");
        Assert.False(Find<Image>("TapReminder").enabled);
    }

    [Fact]
    public void TheTutorialEndButtonRecordsTheTutorialAndLoadsTheNextLevel()
    {
        // Four levels won make the skip button open level 4 + 1 = 5; merely playing Comic marks
        // the tutorial as watched.
        GameManager.Instance.SaveGame.LevelsWon = 4;
        Play("Comic");
        Assert.Equal(1, GameManager.Instance.SaveGame.WatchedTutorial);

        Do("click Skip");
        Assert.Equal("Level00", Application.loadedLevelName);
        Assert.Equal(5, GameManager.Instance.NextLevel);
    }

    [Fact]
    public void TheTutorialTextFadesInWhileTheShipIsInItsArea()
    {
        Play("MainMenu");
        Do("click Start", "wait 4");
        var text = GameObject.Find("TutorialText").GetComponent<SpriteRenderer>();
        Assert.Equal(0f, text.color.a);

        Do("key RightArrow", "wait 3");
        Assert.Equal(-3f, FlightSceneManager.Instance.ShipPrefab.transform.position.x, 0);
        Assert.Equal(1f, text.color.a);

        Do("key RightArrow", "wait 3");
        Assert.Equal(0f, text.color.a);
    }
}
