/*
 * Rebuilds a debug Text every frame from the GameManager's save game. It shows the number of
 * levels won, followed by each highscore as a level: score pair.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugTextBehavior : MonoBehaviour {

    Text txt;

	// Use this for initialization
	void Start () {
        txt = GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {

        txt.text = string.Empty;


        GameManager man = Singleton<GameManager>.Instance;

        txt.text += "levels won: " + man.SaveGame.LevelsWon;
        txt.text += "\nhighscore: \n";
        foreach (Highscore h in man.SaveGame.Highscores)
        {
            txt.text += h.Level + ": " + h.Score + "  ";
        }
    }
}
