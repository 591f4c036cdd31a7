/*
 * Static text helpers that turn a running level index into a world-level label, and a number of
 * seconds into a coarse duration string with a singular or plural unit.
 */
using UnityEngine;

namespace DranoLia
{
    public class Utilities
    {
        public static string TranslateLevelIndex(int index)
        {
            var world = 1;
            // Subtracts LevelsPerWorld until the index fits inside one world, counting worlds on
            // the way; the index is 1-based, so with N levels per world index N gives "1-N" and
            // N+1 gives "2-1".
            while (index > LevelManager.LevelsPerWorld)
            {
                world++;
                index = index - LevelManager.LevelsPerWorld;
            }
            return world + "-" + index;
        }

        /// <summary>
        /// The plural suffix applies only above 1, so 1 and fractional values such as 0.5 stay
        /// singular.
        /// </summary>
        public static string getNumberEnding(float number)
        {
            return number > 1 ? "s" : string.Empty;
        }

        /// <summary>
        /// Returns only the largest non-zero unit, rounded down. 90000 gives "1 day" (90000 / 86400
        /// floored), 3700 gives "1 hour" and 0 falls through to "0". Whole years are removed first
        /// by the modulo.
        /// </summary>
        public static string SecondsToStr(float temp)
        {

            //divisible by 3.154e+7
            float numdays = Mathf.Floor((temp=(temp % 31536000)) / 86400);
            if (numdays > 0)
                return numdays + " day" + getNumberEnding(numdays);

            //divisible by 86400 (secs in a day)
            float numhours = Mathf.Floor((temp=(temp % 86400)) / 3600);
            if (numhours > 0)
                return numhours + " hour" + getNumberEnding(numhours);

            //divisible by 3600
            float numminutes = Mathf.Floor((temp=(temp % 3600)) / 60);
            if (numminutes > 0)
                return numminutes + " minute" + getNumberEnding(numminutes);

            //how many seconds are left
            float numseconds = temp % 60;
            if (numseconds > 0)
                return numseconds + " second" + getNumberEnding(numseconds);

            //write out resulting time
            return "0";
        }


    }
}
