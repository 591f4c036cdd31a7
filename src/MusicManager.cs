/*
 * Init chooses a clip by level number, clamping to the last clip (level 7 with 5 clips uses index
 * 4). Play then fades it in only when music is on, so Init must come first.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{

    public AudioClip[] Clips;
    AudioClip _currentClip;

    public void Init(int levelNo)
    {
        int index = levelNo;
        if (index > Clips.Length - 1)
            index = Clips.Length - 1;

        _currentClip = Clips[index];
    }

    public void Play()
    {
        if (!Singleton<GameManager>.Instance.SaveGame.SettingMusicOn)
            return;

        GetComponent<FadingAudioSource>().Fade(_currentClip, 1.0f, true);
    }
}
