/*
 * Register maps each scene name and build index to a builder method, and the engine runs that
 * builder whenever the scene loads. Builders create root objects with Obj, then use the small
 * helpers (Label, Button, Art, Sound, Buttons) to attach components and to wire each button's
 * onClick to ButtonController or other handlers. Prefabs that scenes instantiate are kept in one
 * static cache, which Register empties. Register also fills the store catalog with prices.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The scenes that the Unity editor would hold: each builds the objects its scripts look up, with
/// the inspector values and button handlers a scene would set. Art is blank placeholders.
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// Filled only by Prefab&lt;T&gt; and emptied by Register. It is static, so a prefab outlives
    /// scene loads but is not reused after a new registration.
    /// </summary>
    static readonly Dictionary<string, UnityEngine.Object> Prefabs = new Dictionary<string, UnityEngine.Object>();

    public static void Register()
    {
        Prefabs.Clear();
        // Each scene is registered under its enum name, with the enum's value as build index.
        // Registering a name again replaces the earlier entry, because Host.RegisterScene assigns
        // by key.
        Host.RegisterScene(SceneEnum.MainMenu.ToString(), (int)SceneEnum.MainMenu, MainMenu);
        Host.RegisterScene(SceneEnum.Settings.ToString(), (int)SceneEnum.Settings, Settings);
        Host.RegisterScene(SceneEnum.DebugScreen.ToString(), (int)SceneEnum.DebugScreen, DebugScreen);
        Host.RegisterScene(SceneEnum.Credits.ToString(), (int)SceneEnum.Credits, Credits);
        Host.RegisterScene(SceneEnum.LevelWon.ToString(), (int)SceneEnum.LevelWon, LevelWon);
        // Dudes and GameWon share the Party builder, so both build the same objects under
        // different names and indices.
        Host.RegisterScene(SceneEnum.Dudes.ToString(), (int)SceneEnum.Dudes, Party);
        Host.RegisterScene(SceneEnum.GameWon.ToString(), (int)SceneEnum.GameWon, Party);
        Host.RegisterScene(SceneEnum.Comic.ToString(), (int)SceneEnum.Comic, Comic);
        Host.RegisterScene(SceneEnum.WorldMap.ToString(), (int)SceneEnum.WorldMap, WorldMap);
        Host.RegisterScene(SceneEnum.WaitForRepair.ToString(), (int)SceneEnum.WaitForRepair, WaitForRepair);
        // Level00 is registered by a literal name and index rather than through SceneEnum.
        Host.RegisterScene("Level00", 13, Level00);
        // Gives each of the two store products a display price in the purchasing catalog.
        // Engine.Reset empties it again through UnityPurchasing.Reset.
        UnityEngine.Purchasing.UnityPurchasing.Catalog[GameConstants.SmallWrenchPackId] = "$0.99";
        UnityEngine.Purchasing.UnityPurchasing.Catalog[GameConstants.GoldenWrenchId] = "$2.99";
    }

    static GameObject Obj(string name, GameObject parent = null)
    {
        var go = new GameObject(name);
        // Without a parent the object stays a scene root, which is what a scene load destroys and
        // Host.SceneRoots returns.
        if (parent != null) go.transform.SetParent(parent.transform);
        return go;
    }

    /// <summary>A prefab built the first time a scene needs it; as in the editor, every scene load uses that one.</summary>
    static T Prefab<T>(string name, Func<T> build) where T : UnityEngine.Object
    {
        // The first call for a name runs build and stores the result. Later calls return the
        // stored object and ignore build. Asking for a name already stored with a different T
        // throws on the cast.
        if (!Prefabs.TryGetValue(name, out var prefab)) Prefabs[name] = prefab = build();
        return (T)prefab;
    }

    static Text Label(string name, GameObject parent, string text)
    {
        var label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Button Button(string name, GameObject parent, params UnityAction[] onClick)
    {
        var go = Obj(name, parent);
        // The button's placeholder sprite takes the button's own name, so "Start" gets a sprite
        // named "Start".
        go.AddComponent<Image>().sprite = Art(name);
        var button = go.AddComponent<Button>();
        // Listeners are added in argument order and run in that order on click. In Settings this
        // is why PlayButtonSound comes before ResetGame or Back.
        foreach (var call in onClick) button.onClick.AddListener(call);
        return button;
    }

    static Sprite Art(string name, float width = 1, float height = 1)
    {
        return new Sprite(name, width, height);
    }

    static AudioSource Sound(GameObject go, string clip, float length, bool playOnAwake = false, bool loop = false)
    {
        // An existing AudioSource is reused, so a second Sound call on the same object replaces
        // its clip and flags instead of adding another source.
        var source = go.GetComponent<AudioSource>() ?? go.AddComponent<AudioSource>();
        source.clip = new AudioClip(clip, length);
        source.playOnAwake = playOnAwake;
        source.loop = loop;
        return source;
    }

    static Camera MainCamera(float size = 5)
    {
        var go = Obj("Main Camera");
        // The MainCamera tag is what lets Camera.main find this camera. A z of -10 keeps it in
        // front of objects at z = 0.
        go.tag = "MainCamera";
        go.transform.position = new Vector3(0, 0, -10);
        var camera = go.AddComponent<Camera>();
        camera.orthographicSize = size;
        return camera;
    }

    /// <summary>The scene's ButtonController, with its click sound.</summary>
    static ButtonController Buttons(GameObject parent)
    {
        var go = Obj("ButtonController", parent);
        Sound(go, "click", 0.2f);
        return go.AddComponent<ButtonController>();
    }

    static void MainMenu()
    {
        MainCamera();
        Obj("AudioMix").AddComponent<AudioMixController>().Mixer = new UnityEngine.Audio.AudioMixer();
        var music = Obj("MenuMusic");
        music.AddComponent<MenuMusicBehavior>();
        Sound(music, "menu music", 120, true, true);

        var canvas = Obj("Canvas");
        var buttons = Buttons(canvas);
        buttons.LoadingPanel = Obj("LoadingPanel", canvas);
        buttons.LoadingPanel.AddComponent<Image>().sprite = Art("loading");
        // The loading panel starts hidden. The ButtonController holds the only reference to it.
        buttons.LoadingPanel.SetActive(false);
        Label("Status", canvas, "stars: {1}").gameObject.AddComponent<MainScreenStatusTextBehavior>();
        Label("Version", canvas, "v{0}").gameObject.AddComponent<VersionNumberBehavior>();
        Button("Start", canvas, buttons.OnStartClick);
        Button("Continue", canvas, buttons.OnContinueClick).gameObject.AddComponent<ContinueButtonBehavior>();
        Button("Levels", canvas, buttons.OnLevelClick);
        Button("Settings", canvas, buttons.OnSettingsClick);
        Button("Dudes", canvas, buttons.OnClickDudesScene);
        Button("Party", canvas, buttons.OnPartyClick).gameObject.AddComponent<PartyButtonVisibility>();
        Button("Credits", canvas, buttons.OnCreditsClick);
        Button("Debug", canvas, buttons.OnDebugScreenClick);
        Button("Exit", canvas, buttons.OnGameExitClick);
        Button("Website", canvas, buttons.OnClick42website);
        Button("Facebook", canvas, buttons.OnClick42facebook);
        Button("Twitter", canvas, buttons.OnClick42twitter);
    }

    static void Settings()
    {
        MainCamera();
        var canvas = Obj("Canvas");
        var buttons = Buttons(canvas);
        var music = Obj("SettingController", canvas).AddComponent<SettingController>();
        var settings = Obj("SettingsController", canvas).AddComponent<SettingsController>();
        // UpdateMusicPlaying is added after the icon's ToggleSetting, so it runs once the setting
        // has been flipped.
        Toggle("Music", canvas, ESetting.Music, buttons, music.UpdateMusicPlaying);
        Toggle("Sound", canvas, ESetting.Sound, buttons, buttons.UpdateSoundMute);
        Toggle("Controls", canvas, ESetting.ControlsInverted, buttons);
        Button("Reset", canvas, buttons.PlayButtonSound, settings.ResetGame);
        Button("Back", canvas, buttons.PlayButtonSound, settings.Back);
    }

    /// <summary>
    /// The click order is: PlayButtonSound, then ToggleSetting, then each call in then. The sprites
    /// come from the lowered name, so "Music" uses "music on" and "music off".
    /// </summary>
    static void Toggle(string name, GameObject parent, ESetting setting, ButtonController buttons, params UnityAction[] then)
    {
        var button = Button(name, parent, buttons.PlayButtonSound);
        var icon = button.gameObject.AddComponent<SettingStatusIconBehavior>();
        icon.Setting = setting;
        icon.OnSprite = Art(name.ToLower() + " on");
        icon.OffSprite = Art(name.ToLower() + " off");
        button.onClick.AddListener(icon.ToggleSetting);
        foreach (var call in then) button.onClick.AddListener(call);
    }

    static void Comic()
    {
        MainCamera();
        var canvas = Obj("Canvas");
        var comic = Obj("Comic", canvas).AddComponent<ImageChangeBehavior>();
        // There are four panels, named ComicImage1 to ComicImage4 because the loop uses i + 1.
        // Each fades through its own FadeInOutOpacity.
        comic.Images = new GameObject[4];
        for (int i = 0; i < comic.Images.Length; i++)
        {
            comic.Images[i] = Picture("ComicImage" + (i + 1), canvas).gameObject;
            comic.Images[i].AddComponent<FadeInOutOpacity>();
        }
        Obj("TapReminder", canvas).AddComponent<TapReminderBehavior>().GetComponent<Image>().sprite = Art("tap here");
        var skip = Obj("SkipTutorial", canvas).AddComponent<TutorialEndButtonBehavior>();
        skip.TutorialIndex = 1;
        Button("Skip", canvas, skip.OnClick);
    }

    static void DebugScreen()
    {
        MainCamera();
        var canvas = Obj("Canvas");
        var buttons = Buttons(canvas);
        Label("DebugText", canvas, string.Empty).gameObject.AddComponent<DebugTextBehavior>();
        // Back reuses the level-won menu handler rather than a separate one.
        Button("Back", canvas, buttons.LvlWon_OnMenuClick);
    }

    static void Credits()
    {
        MainCamera();
        var canvas = Obj("Canvas");
        var buttons = Buttons(canvas);
        var links = new[]
        {
            Button("Website", canvas, buttons.OnClick42website).gameObject,
            Button("Facebook", canvas, buttons.OnClick42facebook).gameObject,
            Button("Twitter", canvas, buttons.OnClick42twitter).gameObject,
            Button("DeveloperTwitter", canvas, buttons.OnClickNorneNixTwitter).gameObject,
        };
        // The links are spaced 2 units apart starting at x = -3, giving -3, -1, 1 and 3, all at y
        // = -2.
        for (int i = 0; i < links.Length; i++) links[i].transform.position = new Vector3(-3 + 2 * i, -2, 0);
        Button("Back", canvas, buttons.LvlWon_OnMenuClick);

        var eye = Obj("Eye");
        eye.transform.position = new Vector3(2, 2, 0);
        Obj("Lid", eye).AddComponent<Animator>();
        // The same four link objects serve as the eye's look targets, so moving or removing a link
        // changes what the eye can look at.
        eye.AddComponent<LookTargetSelector>().Targets = links;
    }
}
