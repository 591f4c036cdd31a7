/*
 * Shows the repair screen's remaining time as one coarse unit, refreshed once a second. The
 * largest nonzero unit among days, hours, minutes and seconds wins, so 3700 seconds reads "1
 * hour".
 */
using UnityEngine;
using UnityEngine.UI;

public class RemainingTimeBehavior : MonoBehaviour
{
    Text Text;
    int CurrentDotCount;
    const int MaxDotCount = 3;

    public RepairScreenBehavior RepairScreen;

    int SecondsPerHour = 3600;

    void Awake()
    {
        Text = GetComponent<Text>();
    }

    void Start()
    {
        InvokeRepeating("UpdateTime", 0, 1);
    }

    void UpdateTime()
    {
        Text.text = SecondsToStr(RepairScreen.RemainingSeconds);
    }

    string getNumberEnding(float number)
    {

        // Only values above 1 get a plural s, so 1 stays singular.
        return number > 1 ? "s" : string.Empty;
    }

    string SecondsToStr(float temp)
    {
        int days, hours, minutes;
        // Whole years are dropped first, so the largest value shown is under 365 days.
        temp = temp % (SecondsPerHour * 24 * 365);
        days = Mathf.FloorToInt(temp / (SecondsPerHour * 24));
        if (days > 0)
        {
            return days + " day" + getNumberEnding(days);
        }


        temp = temp % (SecondsPerHour * 24);
        hours = Mathf.FloorToInt(temp / SecondsPerHour);
        if (hours > 0)
        {
            return hours + " hour" + getNumberEnding(hours);
        }


        temp = temp % SecondsPerHour;
        minutes = Mathf.FloorToInt(temp / 60);
        if (minutes > 0)
        {
            return minutes + " minute" + getNumberEnding(minutes);
        }


        float seconds = temp % 60;
        if (seconds > 0)
        {
            return seconds + " second" + getNumberEnding(seconds);
        }

        // Reached when the time is zero or negative.
        return "none";
    }
}
