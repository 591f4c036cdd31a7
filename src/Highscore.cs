/*
 * A serializable result for one level; Stars turns the trophy string into 3, 2 or 1, and any other
 * value, including "none" or null, into 0.
 */
using System;

[Serializable]
public class Highscore
{
    public int Score;
    public int Level;
    public string Trophy;
    public int Stars
    {
        get {
            if(Trophy == "gold")
            {
                return 3;
            }
            if (Trophy == "silver")
            {
                return 2;
            }
            if (Trophy == "bronze")
            {
                return 1;
            }
            return 0;
        }
    }
}
