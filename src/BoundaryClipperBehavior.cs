/*
 * Frames a level sprite with four child sprites. It centers this object on the level, then pushes
 * each child outward so that it sits just past one edge.
 */
using UnityEngine;

public class BoundaryClipperBehavior : MonoBehaviour
{
    public void AlignAroundLevel(SpriteRenderer level)
    {
        var boundaries = GetComponentsInChildren<SpriteRenderer>();
        // Expects exactly four children, in the order left, right, bottom, top. Any other count
        // only logs a warning.
        if (boundaries.Length != 4)
        {
            Debug.LogWarning("Could not find 4 SpriteRenderer as required for BoundaryClipperBehavior");
            return;
        }
        
        var centerOfLevel = level.bounds.center;
        this.transform.position = centerOfLevel;

        // Align horizontally
        boundaries[0].gameObject.transform.position -=
            new Vector3(boundaries[0].sprite.bounds.size.x / 2 + level.bounds.size.x / 2, 0);
        // For example, a level 10 wide and a sprite 2 wide give an offset of 1 + 5 = 6.
        boundaries[1].gameObject.transform.position +=
            new Vector3(boundaries[1].sprite.bounds.size.x / 2 + level.bounds.size.x / 2, 0);

        // Align vertically
        boundaries[2].gameObject.transform.position -=
            new Vector3(0, boundaries[2].sprite.bounds.size.y / 2 + level.bounds.size.y / 2);
        // This uses the same rule on y for the top edge.
        boundaries[3].gameObject.transform.position +=
            new Vector3(0, boundaries[3].sprite.bounds.size.y / 2 + level.bounds.size.y / 2);
    }
}
