/*
 * Builds a fixed list of three DudeInfo entries, needing 0, 3 and 6 stars, exposed read-only
 * through DudeInfoList.
 */
using System.Collections.Generic;

public class DudeManager
{
    public DudeManager()
    {
        List<DudeInfo> infoList = new List<DudeInfo>();
        infoList.Add(new DudeInfo(0));
        infoList.Add(new DudeInfo(3));
        infoList.Add(new DudeInfo(6));
        DudeInfoList = infoList;
    }

    public List<DudeInfo> DudeInfoList
    {
        get;
        private set;
    }
}
