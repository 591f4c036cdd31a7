/*
 * Stores player progress and settings. Most settable properties write a private backing field and
 * then call ValueHasChanged, which saves through SaveLoadManager whenever _notifyChanges is on.
 * The constructor turns that off while applying defaults, so building a save does not write one.
 * Public fields such as Highscores, LastUnlockedDudeIndex and the icon flags change without
 * saving, and SetHighscore saves explicitly.
 */
using System;
using System.Linq;
using UnityEngine;

[Serializable]
public class SaveGame
{
    public int RepairTimer
    {
        get
        {
            return _repairTimer;
        }
        set
        {
            _repairTimer = value;
            ValueHasChanged();
        }
    }
    public int WrenchCount
    {
        get
        {
            return _wrenchCount;
        }
        set
        {
            _wrenchCount = value;
            ValueHasChanged();
        }
    }

    public int LastUnlockedDudeIndex;

    public int WatchedTutorial;

    public bool SettingMusicOn
    {
        get {
            return _settingMusicOn;
        }
        set
        {
            _settingMusicOn = value;
            ValueHasChanged();
        }
    }
    public bool SettingSoundOn
    {
        get
        {
            return _settingSoundOn;
        }
        set
        {
            _settingSoundOn = value;
            ValueHasChanged();
        }
    }

    public bool ControlsInverted
    {
        get
        {
            return _controlsInverted;
        }
        set
        {
            _controlsInverted = value;
            ValueHasChanged();
        }
    }

    public bool HasGoldenWrench
    {
        get
        {
            return _hasGoldenWrench;
        }
        set
        {
            _hasGoldenWrench = value;
            ValueHasChanged();
        }
    }

    public int LevelsWon
    {
        get {
            return _levelsWon;
        }
        set
        {
            _levelsWon = value;
            ValueHasChanged();
        }
    }

    public int WorldsWon
    {
        get
        {
            // Counts the world that holds the next level, starting at 1: 0 won gives ceil(1/9)=1,
            // 8 gives 1, and 9 gives ceil(10/9)=2.
            float value = (LevelsWon + 1) / (float)LevelManager.LevelsPerWorld;

            return Mathf.CeilToInt(value);
        }
    }

    public bool TimerIconEnabled;
    public bool DudeIconEnabled;
    public bool DamageIconEnabled;
    public bool FuelIconEnabled;

    int _repairTimer;
    int _wrenchCount;

    bool _settingMusicOn;
    bool _settingSoundOn;

    bool _controlsInverted;

    bool _hasGoldenWrench;

    int _levelsWon;

    /// <summary>
    /// While false, property setters and SetHighscore update values without saving.
    /// </summary>
    bool _notifyChanges = true;

    public SaveGame()
    {
        _notifyChanges = false;
        RepairTimer = GameConstants.InitialRepairTimerSeconds;
        WrenchCount = GameConstants.InitialWrenchCount;
        SettingMusicOn = true;
        SettingSoundOn = true;

        ControlsInverted = true;

        HasGoldenWrench = false;

        LevelsWon = 0;
        _notifyChanges = true;
    }

    internal void Reset()
    {
        // Clearing the list does not save; the LevelsWon assignment that follows does.
        Highscores.Clear();
        LevelsWon = 0;
    }

    public int Stars
    {
        get {
            // Adds up 0–3 stars per saved level, so each entry adds at most 3.
            return Highscores.Sum(o => o.Stars);
        }
    }
   
    public Highscore GetHighscore(int level)
    {
        return Highscores.FirstOrDefault(o=>o.Level == level);
    }

    public void SetHighscore(int level, ScoreManager score)
    {
        var item = Highscores.FirstOrDefault(o => o.Level == level);
        // Adds a new entry for a level not yet seen, otherwise overwrites its score and trophy in
        // place, then saves.
        if (item == null)
        {
            Highscores.Add(new Highscore
            {
                Level = level,
                Score = score.CurrentPoints,
                Trophy = score.Trophy
            });
        }
        else
        {
            item.Score = score.CurrentPoints;
            item.Trophy = score.Trophy;
        }

        ValueHasChanged();
    }

    public System.Collections.Generic.List<Highscore> Highscores = new System.Collections.Generic.List<Highscore>();

    /// <summary>
    /// Starts at 1; changing it does not trigger a save.
    /// </summary>
    public int LevelsUnlocked = 1;

    private void ValueHasChanged()
    {
        if(_notifyChanges)
        {
            SaveLoadManager.Save();
        }
    }

    internal int GetTotalHighscore()
    {
        // Sums the stored points across every level entry.
        return Highscores.Sum(o => o.Score);
    }
}
