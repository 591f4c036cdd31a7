/*
 * Fills the end-of-level screen from the last ScoreManager result held by LevelManager: run
 * duration, saved highscore, trophy stars, the world-level title, which win or loss objects show,
 * and the dude-unlock panels. UseTestScore swaps in a ScoreManager with test data and forces an
 * unlock display. Start must run before ShareScreenShotOnSocialNetwork, because both read the same
 * _score.
 */
using Assets.GameBase;
using System;
using UnityEngine;
using UnityEngine.UI;
using DranoLia;

public class LevelWonController : MonoBehaviour {
	// Use this for initialization
    public GameObject[] VisibleOnWin, VisibleOnLoss;
    public TrophyStarBehavior[] Stars;
    public Text PointsText, Highscore, NewHighscore, Title;
    public DudeListBehavior DudeList;

    private ScoreManager _score;
    public bool UseTestScore;

    public Image NextDudeImage;
    public Text NextDudeText;
    public Image UnlockedDudeImage;
    public Text UnlockedDudeText;

    private bool _hasUnlockedDude;

	void Start ()
	{
	    var gameManager = Singleton<GameManager>.Instance;
        _score = gameManager.LevelManager.LastResult;
	    
        // Test mode adds a ScoreManager component to this object in place of the real result.
        if (UseTestScore)
	    {
	        _score = gameObject.AddComponent<ScoreManager>();
            _score.SetTestData();
        }

        InitUnlockDudeStatus(_score);

        var timeSpan = TimeSpan.FromSeconds(_score.Duration);
        // Duration is in seconds: 95 shows as "1m 35s", and hours drop out of the Minutes
        // component.
        PointsText.text = string.Format("{0}m {1}s", timeSpan.Minutes, timeSpan.Seconds);


        var highscore = gameManager.SaveGame.GetHighscore(_score.LevelIndex);
        // A level with no saved highscore shows 0.
        var highScoreValue = highscore != null ? highscore.Score : 0;
        this.Highscore.text = string.Format(this.Highscore.text, highScoreValue);
        foreach (var trophy in Stars)
        {
            trophy.SetByTrophy(_score.Trophy);
        }

        // A run whose points equal the saved highscore shows the new-highscore text, whether that
        // value was just stored or is an earlier equal score.
        var isNewHighscore = highScoreValue == _score.CurrentPoints;
        if (isNewHighscore)
        {
            this.Highscore.text = "new highscore";
        }

        var currentLevel = Utilities.TranslateLevelIndex(_score.LevelIndex);
        // Title.text is a format template whose {0} receives a label such as "2-3".
        Title.text = string.Format(Title.text, currentLevel);


        // The win and loss groups are set opposite to each other from the Lost flag.
        foreach (var obj in VisibleOnWin)
        {
            obj.SetActive(!_score.Lost);
        }
        foreach (var obj in VisibleOnLoss)
        {
            obj.SetActive(_score.Lost);
        }
    }

    public void ShareScreenShotOnSocialNetwork()
    {
        var currentLevel = Utilities.TranslateLevelIndex(_score.LevelIndex);
        // The share template receives the duration in seconds, the world-level label and the game
        // URL constant.
        var shareText = string.Format(
                          GameConstants.ShareTextLevelWon,
                          _score.Duration,
                          currentLevel,
                          GameConstants.MokGameUrl
                        );
    }


    private void InitUnlockDudeStatus(ScoreManager score)
    {
        var save = Singleton<GameManager>.Instance.SaveGame;

        var dudeToUnlock = DudeList.GetNextDudeToUnlock(save);
        if (dudeToUnlock != null)
        {
            NextDudeImage.sprite = dudeToUnlock.UISprite;
            // Counts the stars still missing: a dude that needs 12 stars with 9 saved shows 3.
            var stars = dudeToUnlock.StarsRequired - save.Stars;
            NextDudeText.text = string.Format(NextDudeText.text, stars);
        }
        else
        {
            // When no dude is left to unlock, both next-dude elements are hidden.
            NextDudeImage.gameObject.SetActive(false);
            NextDudeText.gameObject.SetActive(false);
        }

        if (UseTestScore)
        {
            save.LastUnlockedDudeIndex = 1;
        }

        // A positive LastUnlockedDudeIndex marks a pending unlock notice, and resetting it to 0
        // below shows that notice only once.
        if (save.LastUnlockedDudeIndex > 0)
        {
            var lastDude = DudeList.GetDudeByIndex(save.LastUnlockedDudeIndex);
            UnlockedDudeImage.sprite = lastDude.UISprite;

            _hasUnlockedDude = true;
            save.LastUnlockedDudeIndex = 0;

            var text = UnlockedDudeText.GetComponent<Text>();
            text.text = string.Format(text.text, lastDude.Title.ToLower());
        }
        else
        {
            // Without a pending unlock, the sliding container of the unlock image is hidden if one
            // exists.
            var movableObject = UnlockedDudeImage.GetComponentInParent<MoveUIintoScreen>();
            if (movableObject != null)
            {
                movableObject.gameObject.SetActive(false);
            }
        }
    }
}
