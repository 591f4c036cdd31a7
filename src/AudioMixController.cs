/*
 * Applies the saved music and sound on/off settings to the mixer once, at startup.
 */
using UnityEngine;
using UnityEngine.Audio;

public class AudioMixController : MonoBehaviour
{
	public AudioMixer Mixer;

	public float DefaultMusicDB = -20f;

	public float DefaultSoundDB = -20f;

	private void Start()
	{
		// A setting that is off writes -80 instead of the default level.
		Mixer.SetFloat("MusicVolume", Singleton<GameManager>.Instance.SaveGame.SettingMusicOn ? DefaultMusicDB : -80f);
		Mixer.SetFloat("SoundVolume", Singleton<GameManager>.Instance.SaveGame.SettingSoundOn ? DefaultSoundDB : -80f);
	}
}
