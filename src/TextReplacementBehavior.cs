using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Replaces magic text with dynamic text
/// eg replace {0} with the value from the constants file
/// </summary>
[RequireComponent(typeof(Text))]
public class TextReplacementBehavior : MonoBehaviour
{
	/// <summary>
	/// All possible types that can be replace
	/// </summary>
	public enum ReplacementTypes
	{
		WatchAdResultsInWrenchCount,
		SmallWrenchPackWrenchCount,
		Stars,
		WrenchCount,
		SmallWrenchPackPrice,
		GoldenWrenchPrice,
	}

	/// <summary>
	/// Which placement we will replace with
	/// </summary>
	public ReplacementTypes ReplacementType;

	void Start()
	{
		Text txt = GetComponent<Text>();
		var newText = txt.text;

		// The label's own text is the format string and is read once here, so later changes to
		// counts or prices do not show. A type not listed leaves the text as it is.
		switch(ReplacementType)
		{
			case ReplacementTypes.WatchAdResultsInWrenchCount:
				newText = string.Format(newText, GameConstants.WatchAdResultsInWrenchCount);
				break;
			case ReplacementTypes.SmallWrenchPackWrenchCount:
				newText = string.Format(newText, GameConstants.SmallWrenchPackWrenchCount);
				break;
			case ReplacementTypes.Stars:
				// Stars passes two arguments, {0} the saved stars and {1} the total, so "{0}/{1}"
				// with 12 of 30 reads "12/30". A placeholder index with no matching argument makes
				// string.Format throw.
				newText = string.Format(newText, GameManager.Instance.SaveGame.Stars, GameConstants.TotalStarCount);
				break;
			case ReplacementTypes.WrenchCount:
				newText = string.Format(newText, GameManager.Instance.SaveGame.WrenchCount);
				break;
			case ReplacementTypes.SmallWrenchPackPrice:
				newText = string.Format(newText, GameManager.Instance.MyIAP.GetPrice(GameConstants.SmallWrenchPackId));
				break;
			case ReplacementTypes.GoldenWrenchPrice:
				newText = string.Format(newText, GameManager.Instance.MyIAP.GetPrice(GameConstants.GoldenWrenchId));
				break;
		}

		txt.text = newText;
	}
}
