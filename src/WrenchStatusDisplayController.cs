/*
 * On start, shows only the panel matching whether the save game has the golden wrench.
 */
using UnityEngine;

public class WrenchStatusDisplayController : MonoBehaviour
{
	public GameObject NormalWrenchPanel;
	public GameObject GoldenWrenchPanel;

	void Start()
	{
		var gm = GameManager.Instance;
		var hasGoldWrench = gm.SaveGame.HasGoldenWrench;

		NormalWrenchPanel.SetActive(!hasGoldWrench);
		GoldenWrenchPanel.SetActive(hasGoldWrench);
	}
}
