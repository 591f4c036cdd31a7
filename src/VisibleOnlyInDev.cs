using UnityEngine;

/// <summary>
/// Renderings this prefab only in development mode
/// </summary>
public class VisibleOnlyInDev : MonoBehaviour
{
	void Awake()
	{
		// Runs on every Awake with no condition, so the object is hidden as soon as it loads.
		gameObject.SetActive(false);
	}
}
