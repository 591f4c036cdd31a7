using DranoLia;
using UnityEngine;
using UnityEngine.UI;

public class LevelNumberBehavior : MonoBehaviour {
	// Use this for initialization
	void Start ()
	{
        var levelIndex = Utilities.TranslateLevelIndex(FlightSceneManager.Instance.LevelIndex);
        var text = GetComponent<Text>();
        // The Text's own content is the format; {0} becomes a label like 1-3.
        text.text = string.Format(text.text, levelIndex);
    }

    void SetLevelNumber()
    {
        
    }
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
