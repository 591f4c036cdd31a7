using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class WorldMapController : MonoBehaviour
{
	/// <summary>
	/// Title of currently selected world
	/// </summary>
	[Tooltip("Title of currently selected world")]
	public Text WorldTitle;

	/// <summary>
	/// All parts that should move when a button is clicked
	/// </summary>
	[Tooltip("All parts that should move when a button is clicked")]
	public GameObject[] MovingParts;

	/// <summary>
	/// All worlds
	/// </summary>
	[Tooltip("All worlds")]
	public WorldSpriteBehavior[] Worlds;

	/// <summary>
	/// Previous and next buttons
	/// </summary>
	[Tooltip("Previous and next buttons")]
	public GameObject[] WorldSelectorButtons;

	public AutoFlyController AutoFlyController;

	public ButtonController ButtonController;

	private int CurrentWorldIndex;

	private int currentLevel;

	private int nextLevel;

	private AsyncOperation loadOperation;

	void Start()
	{
		var gm = GameManager.Instance;
		var lm = gm.LevelManager;
		// CurrentWorldNumber is used directly as the zero-based index into Worlds.
		this.CurrentWorldIndex = gm.LevelManager.CurrentWorldNumber;
		this.Render();

		// handle automatic world map flying request
		if(lm.AutoFlyTo > 0)
		{
			// An AutoFlyTo of 0 means no request. The ship is placed at the slot one before the
			// target, so it flies in from there, e.g. 5 starts at 4's spot.
			var newPosition = this.Worlds[CurrentWorldIndex].GetWorldPosition(lm.AutoFlyTo - 1);
			AutoFlyController.gameObject.transform.position = newPosition;
			gameObject.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
			// GameObject.Find only returns active objects; without an active "Canvas" this throws.
			GameObject.Find("Canvas").SetActive(false);
			this.SelectLevel(lm.AutoFlyTo);
			// Cleared so the request runs once; SelectLevel has already read it.
			lm.AutoFlyTo = 0;
		}
	}

	/// <summary>
	/// Called when a level was clicked
	/// Preloads the scene and fires a camera fly to request
	/// </summary>
	/// <param name="levelNo"></param>
	public void SelectLevel(int levelNo)
	{
		// The scene starts loading before the fly, so it can preload while the animation runs.
		this.loadOperation = GameManager.Instance.LevelManager.LoadLevelAsync(levelNo);
		this.nextLevel = levelNo;
		// Started by name, so the string must stay equal to the method name.
		StartCoroutine("StartFly");
	}

	private IEnumerator StartFly()
	{
		
		// give the player the chance to really see what was clicked (player flies)
		yield return new WaitForSeconds(0.2f);
		// perform fly
		
		var target = this.Worlds[this.CurrentWorldIndex].GetWorldPosition(nextLevel);
		
		// GetWorldPosition wraps the level number, so a level from any world maps to its slot in
		// the current world.
		this.AutoFlyController.Fly(target, loadOperation);
		FadeOutComponents (); // fade out worldview and components
		// after that the AutoFlyController will change to the game scene
	}

	/// <summary>
	/// Renders the view of the worlds and buttons 
	/// </summary>
	private void Render()
	{
		// disable all world maps
		foreach(var nextWorld in this.Worlds)
		{
			nextWorld.gameObject.SetActive(false);
		}

		// show next world
		this.Worlds[this.CurrentWorldIndex].gameObject.SetActive(true);

		// update title
		this.WorldTitle.text = "world " + (this.CurrentWorldIndex + 1);

		// update buttons
		var buttonController = GetComponent<WorldMapButtonController>();
		// WorldMapButtonController must sit on this same GameObject.
		buttonController.Render(this.CurrentWorldIndex);

		var gm = GameManager.Instance;

		// World switch buttons appear only after 10 or more wins, i.e. once more than one world's
		// worth of levels is won.
		var hideButtons = gm.SaveGame.LevelsWon <= LevelManager.LevelsPerWorld;

		// enable / disable worldmap buttons
		foreach(var nextButton in this.WorldSelectorButtons)
		{
			nextButton.SetActive(!hideButtons);
		}
	}

	/// <summary>
	/// Render the next world map
	/// </summary>
	public void NextWorld()
	{
		this.ButtonController.PlayButtonSound();
		CurrentWorldIndex++;
		// Wraps around, so the index always stays within 0..Worlds.Length-1.
		if(CurrentWorldIndex > Worlds.Length - 1)
		{
			CurrentWorldIndex = 0;
		}
		Render();
	}

	/// <summary>
	/// Render the previous world map
	/// </summary>
	public void PreviousWorld()
	{
		this.ButtonController.PlayButtonSound();
		CurrentWorldIndex--;
		// Wraps to the last world.
		if(CurrentWorldIndex < 0)
		{
			CurrentWorldIndex = Worlds.Length - 1;
		}
		Render();
	}

	/// <summary>
	/// Notifies all moving parts that they should fade out
	/// </summary>
	public void FadeOutComponents()
	{
		foreach(var part in MovingParts)
		{
			// Every IAnimateable on each part is started, e.g. ZoomCameraBehavior.
			var components = part.GetComponents<IAnimateable>();
			foreach(var comp in components)
			{
				comp.StartAnimation();
			}
		}
	}
}
