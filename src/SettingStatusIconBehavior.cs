/*
 * Shows an on or off sprite on the attached Image for one saved setting and flips that setting
 * when ToggleSetting is called. The Setting field picks which save-game flag the CurrentSetting
 * property reads and writes. Start shows the initial state, and each toggle writes the new value
 * before refreshing the sprite.
 */
using UnityEngine;

[RequireComponent(typeof(UnityEngine.UI.Image))]
public class SettingStatusIconBehavior : MonoBehaviour {

    [Tooltip("Setting")] 
    public ESetting Setting;
    [Tooltip("The sprite to be shown when the setting is active")]
    public Sprite OnSprite;
    [Tooltip("The sprite to be shown when the setting is inactive")]
    public Sprite OffSprite;

	// Use this for initialization
    void Start()
    {
	    UpdateSprite();
	}

    private void UpdateSprite()
    {
        Sprite img = CurrentSetting ? OnSprite : OffSprite;
        GetComponent<UnityEngine.UI.Image>().sprite = img;
    }

    private bool CurrentSetting
    {
        get
        {
            if (Setting == ESetting.Music) {  return Singleton<GameManager>.Instance.SaveGame.SettingMusicOn; }
            if (Setting == ESetting.Sound) { return Singleton<GameManager>.Instance.SaveGame.SettingSoundOn; }
            if (Setting == ESetting.ControlsInverted) { return Singleton<GameManager>.Instance.SaveGame.ControlsInverted; }
            // Any other enum value reads as off, so the icon shows OffSprite and a toggle writes
            // nothing.
            return false;
        }
        set
        {
            if (Setting == ESetting.Music) { Singleton<GameManager>.Instance.SaveGame.SettingMusicOn = value; }
            if (Setting == ESetting.Sound) { Singleton<GameManager>.Instance.SaveGame.SettingSoundOn = value; }
            if (Setting == ESetting.ControlsInverted) { Singleton<GameManager>.Instance.SaveGame.ControlsInverted = value; }
        }
    }

    public void ToggleSetting()
    {
        CurrentSetting = !CurrentSetting;
        UpdateSprite();
    }
}
