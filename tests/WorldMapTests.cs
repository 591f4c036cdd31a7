/*
 * Checks the world map: which level buttons show in the current world, their trophy stars, paging
 * between worlds and flying to a level. Won gives levels 1 upward highscores and marks them won,
 * ShownButtons reads the text of whichever of LevelButton1 to 9 exist, and Stars reads the three
 * trophy stars under one button.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WorldMapTests : EngineTest
{
    static SaveGame Save { get { return GameManager.Instance.SaveGame; } }

    static void Won(int levels)
    {
        var trophies = new[] { "gold", "silver", "bronze" };
        // (i - 1) % 3 gives level 1 gold, 2 silver, 3 bronze, 4 gold.
        for (int i = 1; i <= levels; i++) Save.Highscores.Add(new Highscore { Level = i, Score = 9, Trophy = trophies[(i - 1) % 3] });
        Save.LevelsWon = levels;
    }

    static string[] ShownButtons()
    {
        return Enumerable.Range(1, 9).Select(i => GameObject.Find("LevelButton" + i)).Where(b => b != null)
            .Select(b => b.GetComponent<Text>().text).ToArray();
    }

    static bool[] Stars(int slot)
    {
        return Enumerable.Range(1, 3).Select(i => GameObject.Find("LevelButton" + slot).GetComponentsInChildren<TrophyStarBehavior>()[i - 1].IsTrophyActive).ToArray();
    }

    [Fact]
    public void TheMapShowsTheUnlockedLevelsOfTheWorldWithTheirStars()
    {
        Won(3);
        Play("MainMenu");
        Do("click Levels");

        Assert.Equal("WorldMap", Application.loadedLevelName);
        Assert.Equal("world 1", Find<Text>("WorldTitle").text);
        // Three wins show buttons 1 to 4, the fourth pulsing as the next level; gold lights all
        // three stars, silver two, and no world buttons show before ten wins.
        Assert.Equal(new[] { "1", "2", "3", "4" }, ShownButtons());
        Assert.Equal(new[] { true, true, true }, Stars(1));
        Assert.Equal(new[] { true, true, false }, Stars(2));
        Assert.Equal(new[] { false, false, false }, Stars(4));
        Assert.True(Find<PulseObjectBehavior>("LevelButton4").Pulsing);
        Assert.False(Find<PulseObjectBehavior>("LevelButton3").Pulsing);
        Assert.Null(GameObject.Find("NextWorld"));
    }

    [Fact]
    public void AfterTenWinsTheWorldButtonsShowAndWrapRound()
    {
        Won(12);
        // Current level 11 opens world 2, whose buttons are numbered from 1 within the world;
        // world 3 has nothing unlocked, and going back past world 1 wraps to world 5.
        GameManager.Instance.LevelManager.CurrentLevelNumber = 11;
        Play("WorldMap");

        Assert.Equal("world 2", Find<Text>("WorldTitle").text);
        Assert.Equal(new[] { "1", "2", "3", "4" }, ShownButtons());

        Do("click NextWorld");
        Assert.Equal("world 3", Find<Text>("WorldTitle").text);
        Assert.Empty(ShownButtons());

        Do("click PreviousWorld", "click PreviousWorld");
        Assert.Equal(9, ShownButtons().Length);
        Do("click PreviousWorld");
        Assert.Equal("world 5", Find<Text>("WorldTitle").text);
    }

    [Fact]
    public void ClickingALevelFliesThereAndOpensIt()
    {
        Won(3);
        Play("WorldMap");
        var camera = Camera.main;

        // After 1.5 seconds the camera has zoomed in but the map is still loaded; the level opens
        // within 3.5 more seconds.
        Do("click LevelButton3", "wait 1.5");
        Assert.True(camera.orthographicSize < 5);
        Assert.Equal("WorldMap", Application.loadedLevelName);

        Do("wait 3.5");
        Assert.Equal("Level00", Application.loadedLevelName);
        Assert.Equal(3, GameManager.Instance.NextLevel);
    }

    [Fact]
    public void AnAutoFlyStartsAtTheLevelBeforeAndFliesOnByItself()
    {
        Won(3);
        // AutoFlyTo is cleared as soon as the map starts, with the canvas hidden and the flyer at
        // x -2, and the flyer then reaches level 4 by itself.
        GameManager.Instance.LevelManager.CurrentLevelNumber = 3;
        GameManager.Instance.LevelManager.AutoFlyTo = 4;
        Play("WorldMap");

        Assert.Null(GameObject.Find("Canvas"));
        Assert.Equal(0, GameManager.Instance.LevelManager.AutoFlyTo);
        Assert.Equal(-2f, GameObject.Find("AutoFly").transform.position.x);

        Do("wait 1.5");
        Assert.True(GameObject.Find("AutoFly").transform.position.x > -2f);
        Do("wait 3");
        Assert.Equal("Level00", Application.loadedLevelName);
        Assert.Equal(4, GameManager.Instance.NextLevel);
    }
}
