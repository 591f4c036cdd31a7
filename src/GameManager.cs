/*
 * Holds the game-wide save data, level manager and purchase manager; Awake starts store
 * initialization and then loads the save, and quitting saves it.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.Purchasing;

public class GameManager : Singleton<GameManager>
{
    

    /// <summary>
    /// Builds a save in which levels 1..lastLevel have zero-score entries with no trophy and all
    /// but the last count as won; assigning LevelsWon after construction triggers a save.
    /// </summary>
    void CreateTestSaveGame(int lastLevel)
    {
        SaveGame = new SaveGame();

        for (int i = 1; i <= lastLevel; i++)
        {
            var hs = new Highscore();
            hs.Level = i;
            hs.Score = 0;
            hs.Trophy = "none";

            SaveGame.Highscores.Add(hs);

        }

        SaveGame.LevelsWon = lastLevel - 1;

        SaveGame.DamageIconEnabled = true;
        SaveGame.DudeIconEnabled = true;
        SaveGame.FuelIconEnabled = true;
        SaveGame.TimerIconEnabled = true;
    }

    /// <summary>
    /// The level number that the flight scene reads in its Awake.
    /// </summary>
    public int NextLevel = 1;
    public SaveGame SaveGame = new SaveGame();
    public LevelManager LevelManager = new LevelManager();
    public MyIAPManager MyIAP = new MyIAPManager();

    public const bool IsReleaseBuild = true;

    public string LastScoreCalc { get; set; }

    public void ResetGame()
    {
        this.SaveGame.Reset();
    }

    public void Awake()
    {   
        MyIAP.Init();      

        SaveLoadManager.Load();
    }

    public void OnApplicationQuit()
    {
        SaveLoadManager.Save();
    }
}
