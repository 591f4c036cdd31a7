using UnityEngine;

public class GetMoreButtonsBehavior : MonoBehaviour
{
    public GameObject[] Panels;


    /// <summary>
    /// Hides every panel, then shows the one at panelId, which must be a valid index into Panels.
    /// </summary>
    public void OnChangePanel(int panelId)
    {
        foreach (var panel in Panels)
        {
            panel.SetActive(false);
        }
        Panels[panelId].SetActive(true);
    }

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
