using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Replaces meta version number text with dynamic text
/// </summary>
[RequireComponent(typeof(Text))]
public class VersionNumberBehavior : MonoBehaviour
{
	void Start()
	{
		Text txt = GetComponent<Text>();
		// {0} in the label's text becomes Application.version.
		txt.text = string.Format(txt.text, Application.version);
	}
}
