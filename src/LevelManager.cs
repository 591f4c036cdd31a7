/*
 * Describes levels and handles level flow. LevelInfo records one level, and LevelManager tracks
 * the current level number, loads the shared Level00 scene or a named scene, and folds a finished
 * level's ScoreManager into the save. RegisterLevelResult always sends an analytics event; for won
 * levels it then updates LevelsWon, the highscore and the last unlocked dude index.
 */
using Assets.GameBase;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LevelInfo
{
    public int World;
    public int Number;
    public string Name;

    public int MaxTime;
    public LevelInfo(int _number, int _world, string _name, int _maxTime)
    {
        Number = _number;
        World = _world;
        Name = _name;
        MaxTime = _maxTime;
    }
}

public class LevelManager
{
    public List<LevelInfo> Levels;
    public const int LevelsPerWorld = 9;
    public const int MaxLevel = 45;
    
    public ScoreManager LastResult;
    public int AutoFlyTo { get; set; }

    public LevelManager() {
        var l = new List<LevelInfo>() {
            new LevelInfo(1, 1, "Level11", 1000),
            new LevelInfo(2, 1, "Level12", 1000),
            new LevelInfo(3, 1, "Level13", 1000),
            new LevelInfo(4, 1, "Level14", 1000),

            new LevelInfo(5, 1, "Level15", 250),
            new LevelInfo(6, 1, "Level16", 250),
            new LevelInfo(7, 1, "Level17", 250),
            new LevelInfo(8, 1, "Level18", 250),
            new LevelInfo(9, 1, "Level19", 250),
        };
        // Every entry ends with MaxTime 500, whatever the constructor received.
        l.ForEach(it => it.MaxTime = 500);
        Levels = l;
    }


    public LevelInfo Current
    {
        get
        {
            // Null when no entry matches, e.g. for any level above 9.
            return Levels.FirstOrDefault(o => o.Number == CurrentLevelNumber);
        }
    }

    public int CurrentLevelNumber { get; set; }

    public int CurrentWorldNumber
    {
        get
        {
            int result = 0;
            // Counts 9-level steps while the level is above 9: levels 1–9 give 0, 10–18 give 1,
            // and 19 gives 2.
            for (int level = CurrentLevelNumber; level > LevelsPerWorld; level -= LevelsPerWorld)
            {
                result++;
            }

            return result;
        }
    }

    public int NextLevel { get; private set; }

    public AsyncOperation LoadLevelAsync(int level)
    {
        CurrentLevelNumber = level;
        GameManager.Instance.NextLevel = level;

        // All levels share the Level00 scene; activation is held back so the caller decides when
        // to switch.
        var async = Application.LoadLevelAsync("Level00");
        async.allowSceneActivation = false;

        return async;
    }

    public void LoadLevel(int level)
    {
        CurrentLevelNumber = level;
        GameManager.Instance.NextLevel = level;

        Application.LoadLevelAsync("Level00");
    }

    public void LoadScene(SceneEnum scene)
    {
        // Resets the global time scale, so the next scene does not inherit a paused or slowed
        // game.
        Time.timeScale = 1;
        // The enum value's name is used as the scene name.
        Application.LoadLevel(scene + "");        
    }

    public void RegisterLevelResult(ScoreManager score, DudeListBehavior dudeList)
    {
        LastResult = score;

        UnityEngine.Analytics.Analytics.CustomEvent("levelEnd", new Dictionary<string, object>
        {
            { "level", score.LevelIndex },
            { "trophy", score.Trophy },
            { "points", score.CurrentPoints },
            { "won", !score.Lost },
        });

        // A lost level is still sent to analytics but changes no save data.
        if (score.Lost)
        {
            return;
        }

        var save = GameManager.Instance.SaveGame;
        // The star total is captured before the highscore update, so the unlock check can compare
        // before and after.
        var stars = save.Stars;

        // Update Levels Won
        if (save.LevelsWon < CurrentLevelNumber)
        {
            save.LevelsWon = CurrentLevelNumber;
        }

        // Update Highscores
        var current = save.GetHighscore(CurrentLevelNumber);
        var oldScore = current != null ? current.Score : 0;
        // Points are elapsed seconds, so a lower value is better; an old score of 0 counts as no
        // previous score.
        if (oldScore == 0 || score.CurrentPoints < oldScore)
        {
            save.SetHighscore(CurrentLevelNumber, score);
        }

        // See if we just unlocked a dude
        var newStars = save.Stars;
        var justUnlockedDudeIndex = dudeList.GetJustUnlockedDude(stars, newStars);
        // Only a positive index is stored; 0 leaves the last unlocked dude unchanged.
        if (justUnlockedDudeIndex > 0)
        {
            save.LastUnlockedDudeIndex = justUnlockedDudeIndex;
        }
    }

    public int GetNextPlayableLevelNo()
    {
        // Example: with 45 levels won this still yields 45.
        return Mathf.Min(
            GameManager.Instance.SaveGame.LevelsWon + 1,
            MaxLevel);
    }
}
