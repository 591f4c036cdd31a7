/*
 * Shows the GameManager's last calculated score string in this Text on start.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreTextBehavior : MonoBehaviour {

	void Start () {

        GetComponent<Text>().text = Singleton<GameManager>.Instance.LastScoreCalc;
    }

}
