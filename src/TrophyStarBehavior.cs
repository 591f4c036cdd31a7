using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Controlls the behavior of the trophy stars.
/// It activates the star if the trophy pattern contains the given trophy
/// </summary>
[RequireComponent(typeof(Image))]
public class TrophyStarBehavior : MonoBehaviour
{
	/// <summary>
	/// Contains all trophy names this star should be active on
	/// </summary>
	[Tooltip("Contains all trophy names this star should be active on")]
	public string TrophyPattern;
	/// <summary>
	/// Show this sprite if the star is active
	/// </summary>
	[Tooltip("Show this sprite if the star is active")]
	public Sprite WonSprite;

	private Image _image;
	private Sprite _startSprite;

	/// <summary>
	/// Is the trophy initialzed to be active?
	/// </summary>
	public bool IsTrophyActive;

	void Awake()
	{
		// Lowercased once here and per call on the trophy, so matching ignores case.
		TrophyPattern = TrophyPattern.ToLower();
		_image = GetComponent<Image>();
		_startSprite = _image.sprite;
	}

	/// <summary>
	/// Checks if the trophy pattern contains the given trophy name
	/// If so, it shows the active trophy image
	/// </summary>
	/// <param name="trophy">Trophy.</param>
	public void SetByTrophy(string trophy)
	{
		// This is a substring test: "gold" matches a pattern such as "gold,silver", and an empty
		// trophy always matches. A null trophy throws.
		if(TrophyPattern.Contains(trophy.ToLower()))
		{
			IsTrophyActive = true;
			_image.sprite = WonSprite;
		}
		else
		{
			IsTrophyActive = false;
			// With no start sprite, the won sprite stays visible after the star turns inactive.
			if(_startSprite != null)
			{
				_image.sprite = _startSprite;
			}
		}
	}
}
