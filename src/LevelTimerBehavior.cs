/*
 * Shows the score's CurrentPoints as a minutes:seconds clock. It refreshes once a second, starting
 * one second after Start, and stays frozen while the game is not running.
 */
using Assets.GameBase;
using System;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class LevelTimerBehavior : MonoBehaviour {


	// Use this for initialization
    private Text _text;
    
	void Start () {
	    _text = GetComponent<Text>();
		InvokeRepeating("UpdatePerSecond", 1.0f, 1.0f);
	}

    private void UpdatePerSecond()
    {
        if (!FlightSceneManager.Instance.IsGameRunning)
        {
            return;
        }
        var timeSpan = TimeSpan.FromSeconds(FlightSceneManager.Instance.Score.CurrentPoints);
        // Only the minute and second components are used. 125 gives "2:05", and 3725 also gives
        // "2:05" because the hour is dropped.
        _text.text = string.Format("{0}:{1:00}", timeSpan.Minutes, timeSpan.Seconds);
    }

}
