/*
 * Checks that the save's setters write savegame.gd into the data folder and that a fresh
 * GameManager after a host reset reads it back, and that an unreadable file is logged as a warning
 * and replaced by a new save with default values.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class SaveTests : EngineTest
{
    [Fact]
    public void SettersSaveAndANewGameManagerLoadsItBack()
    {
        var save = GameManager.Instance.SaveGame;
        save.Highscores.Add(new Highscore { Level = 1, Score = 12, Trophy = "gold" });
        save.LevelsWon = 1;
        save.SettingMusicOn = false;
        save.WrenchCount = 7;
        Assert.True(File.Exists(Path.Combine(DataPath, "savegame.gd")));

        Host.Reset();
        Host.SetDataPath(DataPath);
        var loaded = GameManager.Instance.SaveGame;

        Assert.Equal(1, loaded.LevelsWon);
        Assert.Equal(12, loaded.GetHighscore(1).Score);
        // One gold highscore reads back as 3 stars.
        Assert.Equal(3, loaded.Stars);
        Assert.False(loaded.SettingMusicOn);
        Assert.Equal(7, loaded.WrenchCount);
    }

    [Fact]
    public void ADamagedFileIsWarnedAboutAndAFreshSaveUsed()
    {
        File.WriteAllText(Path.Combine(DataPath, "savegame.gd"), "not a save");

        var save = GameManager.Instance.SaveGame;

        Assert.Contains(Logs, l => l.StartsWith("Warning: Could not load SaveGame file"));
        Assert.Equal(0, save.LevelsWon);
        Assert.Equal(GameConstants.InitialWrenchCount, save.WrenchCount);
    }
}
