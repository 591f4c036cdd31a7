using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Holds every dude prefab of the game and tells which of them the stars of a save unlock.
/// </summary>
public class DudeListBehavior : MonoBehaviour
{
    public DudeBehavior[] DudeList;

    public List<DudeBehavior> GetUnlockedDudes(SaveGame save)
    {
        var stars = save.Stars;
        return DudeList.Where(o => o.IsUnlocked(stars)).ToList();
    }

    /// <summary>
    /// The locked dude that needs the fewest stars, or null when every dude is unlocked.
    /// </summary>
    public DudeBehavior GetNextDudeToUnlock(SaveGame save)
    {
        var stars = save.Stars;
        return DudeList.Where(o => !o.IsUnlocked(stars)).OrderBy(o => o.StarsRequired).FirstOrDefault();
    }

    public DudeBehavior GetDudeByIndex(int index)
    {
        return DudeList[index];
    }

    /// <summary>
    /// The index of a dude that newStars unlocks and oldStars did not, or -1 when there is none.
    /// </summary>
    public int GetJustUnlockedDude(int oldStars, int newStars)
    {
        for (int i = 0; i < DudeList.Length; i++)
        {
            if (DudeList[i].IsUnlocked(newStars) && !DudeList[i].IsUnlocked(oldStars))
            {
                return i;
            }
        }

        return -1;
    }
}
