/*
 * Keeps a single menu music object alive across scene loads: the first instance persists and later
 * ones destroy their own GameObject. Music is muted when the saved setting is off.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class MenuMusicBehavior : MonoBehaviour
{
    public static MenuMusicBehavior Instance = null;

    void Awake()
    {
        //Check if instance already exists
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }
        else
            Destroy(gameObject);

        if (!Singleton<GameManager>.Instance.SaveGame.SettingMusicOn)
        {
            GetComponent<AudioSource>().mute = true;
        }
    }
}
