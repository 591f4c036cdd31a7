/// <summary>
/// Records how many stars unlock a dude and checks them against the save game's Stars.
/// </summary>
public class DudeInfo
{
    public DudeInfo(int stars)
    {
        StarsRequired = stars;
    }

    public int StarsRequired { get; private set; }

    public bool IsUnlocked(SaveGame sg)
    {
        return StarsRequired <= sg.Stars;
    }
}
