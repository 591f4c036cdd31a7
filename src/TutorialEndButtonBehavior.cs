/*
 * Marks this tutorial as watched when the scene starts, and on click loads the next level.
 */
using UnityEngine;

public class TutorialEndButtonBehavior : MonoBehaviour
{
	private AsyncOperation asyncOp;
	public int TutorialIndex;
	
	void Start()
	{
		var gm = GameManager.Instance;
		gm.SaveGame.WatchedTutorial = TutorialIndex;
	}

	public void OnClick()
	{
		var gm = GameManager.Instance;
		// With 3 levels won, this loads level 4.
		gm.LevelManager.LoadLevel(gm.SaveGame.LevelsWon + 1);
	}
}
