/*
 * Handles menu and result-screen button clicks. Each handler plays the click sound, then asks the
 * GameManager's LevelManager to load a scene or level, quit, or open a web page. Awake must run
 * before any handler, because it caches the LevelManager and the AudioSource and applies the saved
 * sound setting. Call UpdateSoundMute again whenever that setting changes. Update also loads the
 * main menu whenever Escape is released.
 */
using UnityEngine;

/// <summary>
/// Simple script to manage everything what happens on any button click on most slides.
/// CreditsSlide has no use for this class, it only has a "go back on touch anywhere" functionality
/// </summary>

[RequireComponent(typeof(AudioSource))]
public class ButtonController : MonoBehaviour
{
    public GameObject LoadingPanel;
    /// <summary>
    /// Awake overwrites this, so any value assigned in the Inspector is replaced by the
    /// GameManager's LevelManager.
    /// </summary>
    public LevelManager lm;

    AudioSource _clickSound;

    public void Awake()
    {
        lm = Singleton<GameManager>.Instance.LevelManager;
        _clickSound = GetComponent<AudioSource>();
        UpdateSoundMute();
    }

    public void UpdateSoundMute()
    {
        _clickSound.mute = !Singleton<GameManager>.Instance.SaveGame.SettingSoundOn;
    }

    public void PlayButtonSound()
    {
        _clickSound.Play();
    }

    private void _onButtonClick()
    {
        _clickSound.Play();
    }

    public void OnLevelClick()
    {
        _onButtonClick();
        lm.LoadScene(SceneEnum.WorldMap);
    }

    public void OnDebugScreenClick()
    {
        _onButtonClick();
        lm.LoadScene(SceneEnum.DebugScreen);
    }

    public void OnStartClick()
    {
        _onButtonClick();
        // The panel is activated before the load call, so it is already showing when loading
        // begins.
        ShowLoadingPanel();

        // Start and Continue behave the same way: both load the level the LevelManager reports as
        // next playable.
        int lvlNr = lm.GetNextPlayableLevelNo();
        lm.LoadLevel(lvlNr);
    }

    public void OnContinueClick()
    {
        _onButtonClick();
        ShowLoadingPanel();

        int nextLevelNo = lm.GetNextPlayableLevelNo();
        lm.LoadLevel(nextLevelNo);
    }

    public void ShowLoadingPanel()
    {
        // The loading panel is optional, and scenes that leave it unassigned simply skip it.
        if (LoadingPanel != null)
            LoadingPanel.SetActive(true);
    }

    public void OnSettingsClick()
    {
        _onButtonClick();
        lm.LoadScene(SceneEnum.Settings);
    }

    public void LvlWon_OnMenuClick()
    {
        _onButtonClick();
        lm.LoadScene(SceneEnum.MainMenu);
    }

    public void LvlWon_OnRepeatClick()
    {
        _onButtonClick();
        lm.LoadLevel(lm.CurrentLevelNumber);
    }

    public void LvlWon_OnNextClick()
    {
        _onButtonClick();

        // At or past the last level the game-won scene is shown instead of the world map, e.g.
        // CurrentLevelNumber 10 with MaxLevel 10.
        if (lm.CurrentLevelNumber >= LevelManager.MaxLevel)
        {
            lm.LoadScene(SceneEnum.GameWon);
            return;
        }
        
        // AutoFlyTo is stored before the world map loads, so the target (current + 1, e.g. 4 after
        // level 3) is already on the LevelManager when that scene starts.
        lm.AutoFlyTo = lm.CurrentLevelNumber + 1;
        lm.LoadScene(SceneEnum.WorldMap);
    }

    public void OnGameExitClick()
    {
        _onButtonClick();
        Application.Quit();
    }

    public void OnCreditsClick()
    {
        _onButtonClick();
        lm.LoadScene(SceneEnum.Credits);
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            // This uses the singleton directly rather than the cached lm, and plays no click
            // sound.
            Singleton<GameManager>.Instance.LevelManager.LoadScene(SceneEnum.MainMenu);
        }
    }

    public void OnClickDudesScene()
    {
        _onButtonClick();
        Singleton<GameManager>.Instance.LevelManager.LoadScene(SceneEnum.Dudes);
    }

    public void OnClick42website()
    {
        _onButtonClick();
        Application.OpenURL("http://studio.example");
    }

    public void OnClick42facebook()
    {
        _onButtonClick();
        Application.OpenURL("https://www.facebook.com/examplestudio");
    }

    public void OnClick42twitter()
    {
        _onButtonClick();
        Application.OpenURL("https://twitter.com/examplestudio");
    }

    public void OnClickNorneNixTwitter()
    {
        _onButtonClick();
        Application.OpenURL("https://twitter.com/exampledev");
    }

    public void OnClickHiddenFeature()
    {
    }

    public void OnPartyClick()
    {
        Singleton<GameManager>.Instance.LevelManager.LoadScene(SceneEnum.GameWon);
    }
}
