using UnityEngine;

public class PartyButtonVisibility : MonoBehaviour {

    // Use this for initialization
    void Start () {

        // The button shows only when highscores exist for exactly 45 levels.
        bool show = Singleton<GameManager>.Instance.SaveGame.Highscores.Count == LevelManager.MaxLevel;
        gameObject.SetActive(show);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
