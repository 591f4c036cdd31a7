/*
 * Menu actions routed through the GameManager singleton: reset the game and then return to the
 * main menu, or load the main menu or the settings scene.
 */
using UnityEngine;

public class SettingsController : MonoBehaviour {

    public void ResetGame()
    {
        Singleton<GameManager>.Instance.ResetGame();
        Back();
    }

    public void Back()
    {
        Singleton<GameManager>.Instance.LevelManager.LoadScene(SceneEnum.MainMenu);
    }

    public void Settings()
    {
        Singleton<GameManager>.Instance.LevelManager.LoadScene(SceneEnum.Settings);
    }

}
