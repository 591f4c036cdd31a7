/*
 * Once a second, fills the ship image in proportion to repair progress: with StartSeconds 100 and
 * 25 remaining, the fill is 0.75.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class RepairShipImageBehavior : MonoBehaviour {

    public RepairScreenBehavior RepairScreen;
    Image image;

    void Awake()
    {
        image = GetComponent<Image>();
    }

    void Start()
    {
        InvokeRepeating("UpdateImage", 0, 1);
    }

    void UpdateImage()
    {
        image.fillAmount = 1.0f - (float)RepairScreen.RemainingSeconds / RepairScreen.StartSeconds;
    }
}
