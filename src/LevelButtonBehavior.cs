/*
 * A world-map button for one level. Init stores the level, labels the button with its number
 * inside its world, sets trophy stars from the highscore and wires the click to
 * WorldMapController.SelectLevel. Reset removes the listener and the pulse so the button can be
 * initialised again.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelButtonBehavior : MonoBehaviour {
    private int level;

    // Use this for initialization
    void Start () {
        // Looked up by object name, so the scene must contain an object named WorldMapController.
        flyController = GameObject.Find("WorldMapController").GetComponent<WorldMapController>();
	}

	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Serves both as Unity's mouse-down message and as the Button click listener added in Init.
    /// </summary>
    void OnMouseDown()
    {
        flyController.SelectLevel(level);
    }
    private WorldMapController flyController;

    public void Init(int levelNumber, Highscore highscore, bool isMaxLevel = true)
    {
        level = levelNumber;
        var trophies = GetComponentsInChildren<TrophyStarBehavior>();
        var text = GetComponentInChildren<Text>();
        var numberInWorld = levelNumber;
        // The same reduction as Utilities.TranslateLevelIndex, keeping only the level part.
        while (numberInWorld > LevelManager.LevelsPerWorld)
        {
          numberInWorld = numberInWorld - LevelManager.LevelsPerWorld;
        }
        text.text=numberInWorld + string.Empty;
        // Without a highscore the stars keep their default state.
        if (highscore != null)
        {
            foreach (var trophy in trophies)
            {
                trophy.SetByTrophy(highscore.Trophy);
            }
        }

        // Each Init adds another listener, so Reset has to run before re-initialising or
        // SelectLevel fires more than once per click.
        GetComponent<Button>().onClick.AddListener(OnMouseDown);
        // isMaxLevel defaults to true, so callers must pass false to avoid the pulse.
        if (isMaxLevel)
        {
            text.gameObject.GetComponent<PulseObjectBehavior>().Pulsing = true;
        }
    }

    public void Reset()
    {
        GetComponent<Button>().onClick.RemoveListener(OnMouseDown);
        GetComponentInChildren<Text>().gameObject.GetComponent<PulseObjectBehavior>().Pulsing = false;
    }

}
