/*
 * Mutes or unmutes the menu music's AudioSource to match the saved music setting.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SettingController : MonoBehaviour
{
    public void UpdateMusicPlaying() 
    {
        MenuMusicBehavior.Instance.GetComponent<AudioSource>().mute = !Singleton<GameManager>.Instance.SaveGame.SettingMusicOn;
    }
}
