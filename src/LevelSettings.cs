/*
 * Inspector values for one level prefab. LevelLoaderBehavior reads them to toggle the HUD icons
 * and ship damage and fuel, and to set start health and fuel, then passes the whole object to
 * ScoreManager.Init.
 */
using UnityEngine;

public class LevelSettings : MonoBehaviour
{
    public int LevelNumber;
    
    public bool TimerEnabled = true;
    public bool DudeCounterEnabled = true;
    public bool DamageEnabled = true;
    public bool FuelEnabled = true;

    public float StartHealth = 100;
    public float StartFuel = 100;

    public int StartTime = 100;
    public int StartPoints = 100;

    public int GoldPointsCut = 90;
    public int SilverPointsCut = 50;

}
