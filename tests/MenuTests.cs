/*
 * Checks the main menu, settings and debug screens: what they show from the save, where their
 * buttons lead and what the save holds afterwards. Tests fill the save through GameManager before
 * Play; where the game must start from the stored file, they reset the host onto the same data
 * folder so that a fresh GameManager loads it.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : EngineTest
{
    static SaveGame Save { get { return GameManager.Instance.SaveGame; } }

    [Fact]
    public void TheMenuShowsTheSaveAndPlaysMutedMusicWhileMusicIsOff()
    {
        // Resetting the host onto the same folder makes the menu start from the saved file: one
        // silver highscore gives 2 stars, and music off keeps the music playing but muted.
        Save.Highscores.Add(new Highscore { Level = 1, Score = 9, Trophy = "silver" });
        Save.SettingMusicOn = false;
        Host.Reset();
        Host.SetDataPath(DataPath);
        Scenes.Register();

        Play("MainMenu");

        Assert.Equal("stars: 2", Find<Text>("Status").text);
        Assert.Equal("v" + BuildConstants.version, Find<Text>("Version").text);
        Assert.Null(GameObject.Find("Continue"));
        Assert.Null(GameObject.Find("Party"));
        var music = Find<AudioSource>("MenuMusic");
        Assert.True(music.isPlaying);
        Assert.True(music.mute);
        Find<AudioMixController>("AudioMix").Mixer.GetFloat("MusicVolume", out float musicDb);
        Find<AudioMixController>("AudioMix").Mixer.GetFloat("SoundVolume", out float soundDb);
        // Music off is expected to set the mixer's music volume to -80 dB while sound stays at -20
        // dB.
        Assert.Equal(-80f, musicDb);
        Assert.Equal(-20f, soundDb);
    }

    [Fact]
    public void ContinueShowsOnceALevelIsWonAndPartyWithAllHighscores()
    {
        Save.LevelsWon = 45;
        for (int i = 1; i <= 45; i++) Save.Highscores.Add(new Highscore { Level = i, Score = 9, Trophy = "gold" });

        Play("MainMenu");

        Assert.NotNull(GameObject.Find("Continue"));
        Assert.NotNull(GameObject.Find("Party"));
    }

    [Fact]
    public void ContinueAfterTheLastLevelOpensTheLastLevel()
    {
        Save.LevelsWon = 45;
        Play("MainMenu");

        // Continue stays on level 45 instead of a 46th; the labels fit nine levels a world, as (45
        // - 1) / 9 + 1 = 5 and (45 - 1) % 9 + 1 = 9 give 5-9.
        Do("click Continue", "wait 0.1");

        Assert.Equal(45, GameManager.Instance.NextLevel);
        Assert.Equal("level 5-9", Find<Text>("LevelNumber").text);
    }

    [Theory]
    [InlineData("Levels", "WorldMap")]
    [InlineData("Settings", "Settings")]
    [InlineData("Dudes", "Dudes")]
    [InlineData("Party", "GameWon")]
    [InlineData("Credits", "Credits")]
    [InlineData("Debug", "DebugScreen")]
    public void MenuButtonsLoadTheirScenes(string button, string scene)
    {
        // Gold highscores for all 45 levels make the Party button appear; the click goes straight
        // through onClick.
        for (int i = 1; i <= 45; i++) Save.Highscores.Add(new Highscore { Level = i, Score = 9, Trophy = "gold" });
        Play("MainMenu");
        Find<Button>(button).onClick.Invoke();
        Do("wait 0.1");

        Assert.Equal(scene, Application.loadedLevelName);
    }

    [Fact]
    public void ExitQuitsAndSavesAndLinksOpenTheirAddresses()
    {
        Play("MainMenu");
        // Website writes its address to the console; Exit requests quitting and leaves a save
        // file.
        Do("click Website", "click Exit");

        Assert.Contains("open url: http://studio.example", Output.ToString());
        Assert.True(Host.QuitRequested);
        Assert.True(File.Exists(Path.Combine(DataPath, "savegame.gd")));
    }

    [Fact]
    public void SettingsTogglesFlipTheSavedSettingAndMuteWhatTheySay()
    {
        Play("MainMenu");
        // One click each turns music, sound and inverted controls from on to off, and muting
        // reaches both the menu music and the button sounds.
        Do("click Settings", "click Music", "click Sound", "click Controls");

        Assert.False(Save.SettingMusicOn);
        Assert.False(Save.SettingSoundOn);
        Assert.False(Save.ControlsInverted);
        Assert.Equal("music off", Find<Image>("Music").sprite.name);
        Assert.True(MenuMusicBehavior.Instance.GetComponent<AudioSource>().mute);
        Assert.True(Find<AudioSource>("ButtonController").mute);

        Do("click Music");
        Assert.Equal("music on", Find<Image>("Music").sprite.name);
        Assert.False(MenuMusicBehavior.Instance.GetComponent<AudioSource>().mute);
    }

    [Fact]
    public void ResetClearsProgressAndBackReturnsToTheMenu()
    {
        Save.Highscores.Add(new Highscore { Level = 1, Score = 9, Trophy = "gold" });
        Save.LevelsWon = 1;
        Play("Settings");

        // Reset empties progress and returns to the menu; reloading from disk afterwards shows
        // that the cleared highscores were written too.
        Do("click Reset");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Equal(0, Save.LevelsWon);
        Assert.Empty(Save.Highscores);

        Do("click Settings", "click Back");
        Assert.Equal("MainMenu", Application.loadedLevelName);

        Host.Reset();
        Host.SetDataPath(DataPath);
        Assert.Empty(Save.Highscores);
    }

    [Fact]
    public void TheDebugScreenListsProgressAndEscapeReturnsToTheMenu()
    {
        Save.Highscores.Add(new Highscore { Level = 1, Score = 9, Trophy = "gold" });
        Save.LevelsWon = 1;
        Play("DebugScreen");

        // Each highscore line reads level: score, trailing spaces included.
        Assert.Equal("levels won: 1\nhighscore: \n1: 9  ", Find<Text>("DebugText").text);

        Do("key Escape");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void StartLoadsTheNextLevelToPlay()
    {
        Save.LevelsWon = 2;
        Play("MainMenu");

        Do("click Start");

        Assert.Equal(3, GameManager.Instance.NextLevel);
        Assert.Equal("Level00", Application.loadedLevelName);
    }
}
