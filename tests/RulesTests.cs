/*
 * Checks the unlock and result rules without a scene: DudeList builds a DudeListBehavior whose
 * dudes need the given star counts, and SaveWithStars gives levels 1 upward gold highscores, worth
 * three stars each as the tests show.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class RulesTests : EngineTest
{
    static DudeListBehavior DudeList(params int[] starsRequired)
    {
        var list = new GameObject("DudeList").AddComponent<DudeListBehavior>();
        list.DudeList = new DudeBehavior[starsRequired.Length];
        for (int i = 0; i < starsRequired.Length; i++)
        {
            list.DudeList[i] = Host.Prefab("Dude" + i).AddComponent<DudeBehavior>();
            list.DudeList[i].StarsRequired = starsRequired[i];
        }
        return list;
    }

    static SaveGame SaveWithStars(int goldLevels)
    {
        var save = new SaveGame();
        for (int i = 1; i <= goldLevels; i++)
        {
            save.Highscores.Add(new Highscore { Level = i, Score = 5, Trophy = "gold" });
        }
        return save;
    }

    [Fact]
    public void DudesUnlockByStars()
    {
        // With thresholds 0, 3 and 6, one gold level (3 stars) unlocks the first two and makes the
        // third next, and 6 stars leave nothing next; moving from 2 to 4 stars crosses threshold
        // 3, so index 1 is reported, while 3 to 5 crosses none.
        var list = DudeList(0, 3, 6);
        var save = SaveWithStars(1);

        Assert.Equal(new[] { list.DudeList[0], list.DudeList[1] }, list.GetUnlockedDudes(save));
        Assert.Same(list.DudeList[2], list.GetNextDudeToUnlock(save));
        Assert.Null(list.GetNextDudeToUnlock(SaveWithStars(2)));
        Assert.Equal(1, list.GetJustUnlockedDude(2, 4));
        Assert.True(list.GetJustUnlockedDude(3, 5) <= 0);
        Assert.Same(list.DudeList[2], list.GetDudeByIndex(2));
    }

    [Fact]
    public void AWonLevelIsRecordedAndOnlyAFasterRunBeatsTheHighscore()
    {
        var list = DudeList(0, 3, 6);
        var gm = GameManager.Instance;
        var lm = gm.LevelManager;
        lm.CurrentLevelNumber = 1;

        // 7.2 scores 7, silver by Run's cuts and 2 stars; 12.5 keeps the highscore, 3.5 replaces
        // it and lifts stars to 3, unlocking index 1, and the level keeps one entry.
        lm.RegisterLevelResult(Run(7.2f), list);
        Assert.Equal(1, gm.SaveGame.LevelsWon);
        Assert.Equal(7, gm.SaveGame.GetHighscore(1).Score);
        Assert.Equal(2, gm.SaveGame.Stars);
        Assert.Equal(0, gm.SaveGame.LastUnlockedDudeIndex);

        lm.RegisterLevelResult(Run(12.5f), list);
        Assert.Equal(7, gm.SaveGame.GetHighscore(1).Score);

        lm.RegisterLevelResult(Run(3.5f), list);
        Assert.Equal(3, gm.SaveGame.GetHighscore(1).Score);
        Assert.Equal(3, gm.SaveGame.Stars);
        Assert.Equal(1, gm.SaveGame.LastUnlockedDudeIndex);
        Assert.Single(gm.SaveGame.Highscores);
    }

    [Fact]
    public void ALossSavesNothing()
    {
        var gm = GameManager.Instance;
        gm.LevelManager.CurrentLevelNumber = 1;
        var score = Run(3f);
        // Lost is set by reflection; the result is still kept as LastResult.
        typeof(ScoreManager).GetProperty("Lost").SetValue(score, true);

        gm.LevelManager.RegisterLevelResult(score, DudeList(0));

        Assert.Equal(0, gm.SaveGame.LevelsWon);
        Assert.Empty(gm.SaveGame.Highscores);
        Assert.Same(score, gm.LevelManager.LastResult);
    }
}
