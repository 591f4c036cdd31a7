/*
 * Handles the loading panel when the scene starts. Saves with the golden wrench hide the panel at
 * once. Otherwise any persisted GoogleAdPreloader is shown and destroyed, the panel fades out, and
 * it is deactivated two seconds later.
 */
using UnityEngine;
using Assets;
using Assets.GameBase;
using System;

public class GoogleAdController : MonoBehaviour
{
    public GameObject LoadingPanel;

    void Awake() {
    }
    void DisableLoadingPanel()
    {
        LoadingPanel.SetActive(false);
    }

    // Use this for initialization
    void Start () {
        if (Singleton<GameManager>.Instance.SaveGame.HasGoldenWrench)
        {
            DisableLoadingPanel();
            return;
        }
        var googleAdObject = FindObjectOfType<GoogleAdPreloader>();
        if (googleAdObject != null)
        {
            googleAdObject.Show();
            Destroy(googleAdObject.gameObject);
        }
        LoadingPanel.GetComponent<FadeInOutOpacity>().FadeOut();
        // The two-second wait gives the fade time to run before the panel is switched off.
        Invoke("DisableLoadingPanel", 2f);
    }

    private void DisableLoadingPanel(object sender, EventArgs e)
    {
        LoadingPanel.SetActive(false);
    }
}
