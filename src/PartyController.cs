/*
 * Fills a party scene with a dancing copy of every dude in the DudeListBehavior. Dudes unlocked by
 * the saved star count are placed at a random spot in the active area, enlarged and set dancing
 * within it. Locked dudes appear as black silhouettes in the inactive area. The number of locked
 * dudes is then written into DudesLeftText.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.GameBase;

public class PartyController : MonoBehaviour {

    public DudeListBehavior DudeListBehavior;

    public SpriteRenderer ActiveDudeArea;
    public SpriteRenderer InactiveDudeArea;

    public GameObject DancingDudePrefab;

    public Text DudesLeftText;

    // Use this for initialization
    void Start () {
        int stars;
        int dudesLeft = 0;
        stars = Singleton<GameManager>.Instance.SaveGame.Stars;

        foreach (DudeBehavior dude in DudeListBehavior.DudeList)
        {
            if (dude.IsUnlocked(stars))
            {
                CreateDude(ActiveDudeArea.bounds, dude, true);
            }
            else
            {
                CreateDude(InactiveDudeArea.bounds, dude, false);
                dudesLeft++;
            }
        }

        if (dudesLeft > 0)
        {
            // The text set in the editor acts as the format string, so a {0} placeholder in it
            // receives the count, e.g. 2.
            DudesLeftText.text = string.Format(DudesLeftText.text, dudesLeft);
        }
        else
        {
            DudesLeftText.text = "well done!";
        }

    }

    void CreateDude(Bounds bounds, DudeBehavior dude, bool active)
    {
        Vector3 startPos = bounds.GetRandomPosition();
        GameObject dancingDude = Instantiate(DancingDudePrefab, startPos, Quaternion.identity);

        if (active)
        {
            dancingDude.GetComponent<DancingDudeBehavior>().Init(bounds);
            dancingDude.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
        }

        // Set Dude Image
        SpriteRenderer spr = dancingDude.GetComponentInChildren<SpriteRenderer>();
        spr.sprite = dude.UISprite;
        if (!active)
        {
            spr.color = Color.black;
        }
    }


}
