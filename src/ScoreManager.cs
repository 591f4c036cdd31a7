/*
 * Times a level and turns the elapsed time into points and a trophy. StartCounting and Stop mark
 * the timed span. While counting, the event methods tally taps, bumps and dude pickups, and a
 * once-per-second tick counts seconds and raises OnTimeOut when MaxTime is reached. CurrentPoints
 * is the elapsed whole seconds, and Trophy compares it with the gold and silver cuts set by Init,
 * so fewer seconds earn a better trophy.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ScoreManager : MonoBehaviour
{
    public int Duration
    {
        get
        {
            // After Stop, endTime freezes the value; before any start both times are 0, which
            // gives 0.
            var now = _counting ? Time.time : endTime;
            return Mathf.FloorToInt(now - startTime);
        }
    }
    public float TimeRemainingPercent
    {
        get {
            // Returns the elapsed fraction of MaxTime, e.g. 0.1 at 50 seconds into 500, and 0
            // before StartCounting.
            if(startTime == 0)
            {
                return 0;
            }

            var now = Time.time;
            var dur = now - startTime;

            return dur / MaxTime;
        }
    }

    public int CurrentPoints
    {
        get
        {
            return Duration;
        }
    }

    public int LevelIndex { get; private set; }

    public bool UsingTimer;
    public bool UsingDamage;
    public bool UsingFuel;

    int MaxTime;

    int MaxPoints;

    float lastPointLoss;

    public void Init(LevelSettings s)
    {
        // Clears Lost and reads the limits from the level settings; the timer is on for every
        // level.
        Lost = false;

        LevelIndex = s.LevelNumber;
        MaxTime = s.StartTime;
        GoldPointsCut = s.GoldPointsCut;
        SilverPointsCut = s.SilverPointsCut;

        UsingTimer = true;
        UsingFuel = s.FuelEnabled;
        UsingDamage = s.DamageEnabled;

        _startPoints = s.StartPoints;
    }

    internal void SetTestData()
    {
        GoldPointsCut = 8;
        SilverPointsCut = 9;
        MaxTime = 10;

        StartCounting();
        // Moves the start 2 seconds back, so the stopped Duration is 2 and the trophy is gold
        // under a cut of 8.
        startTime = Time.time - 2;
        Stop();
    }

    float startTime;
    float endTime;

    public string Trophy {
        get
        {
            // A lost level gets no trophy, whatever its time.
            if(Lost)
            {
                return "none";
            }
            // The cuts are inclusive: with gold 8 and silver 9, 8 seconds is gold, 9 is silver and
            // 10 is bronze.
            if (Duration <= GoldPointsCut)
            {
                return "gold";
            }
            if (Duration <= SilverPointsCut)
            {
                return "silver";
            }

            return "bronze";
        }
    }

    public int Stars
    {
        get
        {
            if (Trophy == "gold")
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

    int GoldPointsCut;
    int SilverPointsCut;

    public void StartCounting()
    {
        startTime = Time.time;
        _counting = true;
    }

    public void Stop()
    {
        _counting = false;
        endTime = Time.time;
    }

    void Start()
    {
        lastPointLoss = Time.time;

        // The tick starts one second after Start and repeats every second, but counts only while
        // _counting is set.
        InvokeRepeating("EverySecondUpdate", 1, 1);
    }

    public bool Lost { get; private set; }

    public delegate void TimeOut();
    public event TimeOut OnTimeOut;

    #region Events

    void EverySecondUpdate()
    {
        if (!_counting)
        {
            return;
        }

        _secondCount++;

        // Stop runs before OnTimeOut, so subscribers see a frozen Duration; later ticks return
        // early.
        if (_secondCount >= MaxTime)
        {
            Stop();
            if (OnTimeOut != null)
            {
                OnTimeOut();
            }
        }
    }

    public void OnBump(float impact)
    {
        if (!_counting)
        {
            return;
        }

        _bumpCount++;
    }

    public void OnLanding(float impact)
    {
        if (!_counting)
        {
            return;
        }
    }

    public void OnDudePickup()
    {
        if (!_counting)
        {
            return;
        }

        _dudeCount++;
    }
    #endregion

    #region Scoring

    /// <summary>
    /// The total line shows CurrentPoints, the elapsed seconds, and is not a sum of the lines above
    /// it.
    /// </summary>
    public string GetPointDetails()
    {
        return string.Join("\n", new string[]
        {
            string.Format("start: {0}", _startPoints),
            string.Format("taps: {0}x{1}={2}", _tapCount, _tapPoints, _tapCount* _tapPoints ),
            string.Format("bumps: {0}x{1}={2}", _bumpCount, _bumpPoints, _bumpCount* _bumpPoints),
            string.Format("dude: {0}x{1}={2}", _dudeCount, _dudePoints, _dudeCount* _dudePoints),
            string.Format("seconds: {0}x{1}={2}", _secondCount, _secondPoints, _secondCount* _secondPoints),
            string.Format("total: {0}", CurrentPoints),
            string.Format("trophy: {0}", Trophy),
        });
    }

    int PointsPerSecond = 1;

    int _startPoints = 1000;

    const int _tapPoints = -2;
    int _tapCount;

    const int _bumpPoints = -5;
    int _bumpCount;

    const int _dudePoints = 10;
    int _dudeCount;

    const int _secondPoints = -1;
    int _secondCount;

    public List<float> landing = new List<float>();
    public List<float> bumps = new List<float>();

    bool _counting;
    
    #endregion

    public void OnTap()
    {
        if (!_counting)
        {
            return;
        }
        _tapCount++;
    }

    private void Update()
    {
        if (!_counting)
        {
            return;
        }
    }
}
