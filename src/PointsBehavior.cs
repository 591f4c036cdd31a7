/*
 * Once a second, writes the dude pickup counts into the Text on this object, adding the score
 * manager's current points when ShowTimer is on.
 */
using UnityEngine;
using UnityEngine.UI;

public class PointsBehavior : MonoBehaviour {

    Text PointsText;

    ScoreManager Score;
    FlightSceneManager FSM;

    public bool ShowTimer = true;

	// Use this for initialization
    void Start() {
        PointsText = GetComponent<Text>();
        // Looks up the manager by the object name FlightSceneManager and expects the ScoreManager
        // on that same object.
        FSM = GameObject.Find("FlightSceneManager").GetComponent<FlightSceneManager>();
        Score = FSM.GetComponent<ScoreManager>();

        InvokeRepeating("UpdatePoints", 0, 1);
    }
	
    void UpdatePoints() {
        if (ShowTimer) {
            // For example, 2 of 5 dudes with 30 points reads "dudes: 2/5  time: 30".
            PointsText.text = string.Format("dudes: {0}/{1}  time: {2}", FSM.DudePickupCount, FSM.DudeLevelCount, Score.CurrentPoints);
        }
        else {
            PointsText.text = string.Format("dudes: {0}/{1}", FSM.DudePickupCount, FSM.DudeLevelCount);
        }
    }
}
