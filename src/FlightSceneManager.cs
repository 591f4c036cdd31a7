/*
 * Runs one flight level. Awake shows the desktop or mobile panels, reads the level number from
 * GameManager and initializes the level loader. Start wires the countdown, timer, fuel and landing
 * events and starts the countdown, whose completion calls StartGame. While the game runs, dude
 * pickups update the text, score and sounds. The level ends through OnLevelWon once every dude is
 * aboard or the score reports Lost; it freezes the score, fades out, records the result and loads
 * the LevelWon scene after a delay. The static Instance exposes the active manager to other
 * objects.
 */
using Assets.GameBase;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

public class FlightSceneManager : MonoBehaviour {

    /// <summary>
    /// Set in Awake; the manager that last ran Awake overwrites it.
    /// </summary>
    public static FlightSceneManager Instance;

    public FadeInOutOpacity FadeOutPanel;

    public GameObject ShipPrefab;

    public Sprite[] DudeSprites;

    public GameObject[] DudePrefabs;

    private AudioSource DudeSound;

    public AudioClip[] GreetingSound;
    public AudioClip[] MokSound;
    public AudioClip[] TravellerSound;

    public GameObject TapPanel;

    private float startTime;
    private bool _running;

    public GameObject IntroOverlay;

    public CountdownBehavior Countdown;

    public GameObject ShipTapCircle;

    public int LevelIndex;

    public List<TrophyStarBehavior> Stars;

    public int DudeLevelCount;
    public int DudePickupCount;

    public ScoreManager Score;

    public MusicManager MusicManager;

    public QuickTextManager QuickTextManager;

    public List<DudeBehavior> Dudes = new List<DudeBehavior>();

    public GameObject InfoPanelLevelMobile;
    public GameObject InfoPanelIconsMobile;

    public GameObject InfoPanelIconsDesktop;
    public GameObject InfoPanelLevelDesktop;

    public DudeListBehavior DudeList;

    /// <summary>
    /// Set when a greeting clip starts; Update plays a Mok reply once that clip ends.
    /// </summary>
    bool waitingForMokReplySound = false;

    #region Init

    private void Awake()
    {
        Instance = this;

        // Show either desktop or mobile icons
        InfoPanelIconsDesktop.SetActive(!GameConstants.IsMobile);
        InfoPanelLevelDesktop.SetActive(!GameConstants.IsMobile);

        InfoPanelLevelMobile.SetActive(GameConstants.IsMobile);
        InfoPanelIconsMobile.SetActive(GameConstants.IsMobile);

        // The level number comes from GameManager.NextLevel, which LevelManager.LoadLevel sets
        // before loading the scene.
        LevelIndex = GameManager.Instance.NextLevel;

        DudeSound = GetComponent<AudioSource>();
        
        

        // Needs a scene object named LevelContainer; Find returns null otherwise and this line
        // throws.
        var levelLoader = GameObject.Find("LevelContainer").GetComponent<LevelLoaderBehavior>();
        levelLoader.Initialize();

        InitLevel();

        GameManager.Instance.LevelManager.CurrentLevelNumber = LevelIndex;
    }

    

    void PerSecondUpdate()
    {
        if(!IsGameRunning)
        {
            return;
        }

        // Only the first active star in list order pulses; later active stars stay still.
        var wasTrophyActiveBefore = false;

        foreach (var star in Stars)
        {
            star.SetByTrophy(Score.Trophy);
            star.gameObject.GetComponent<PulseObjectBehavior>().Pulsing = 
                star.IsTrophyActive && wasTrophyActiveBefore == false;

            if(star.IsTrophyActive)
            {
                wasTrophyActiveBefore = true;
            }
        }
    }

    public void PlayDudePickupSound()
    {
        // A pickup while a clip is already playing gets no sound, so greetings never overlap.
        if(!DudeSound.isPlaying)
        {
            DudeSound.clip = GreetingSound.PickRandom();
            DudeSound.Play();
            waitingForMokReplySound = true;
        }
    }

    #endregion

    private void Update()
    {
        if(waitingForMokReplySound && !DudeSound.isPlaying)
        {
            waitingForMokReplySound = false;
            DudeSound.clip = MokSound.PickRandom();
            DudeSound.Play();
        }

        // Clearing _running first keeps this branch from firing again on later frames.
        if(_running && Score.Lost)
        {
            _running = false;
            OnLevelWon();
        }
    }
    
    void Start () {
        // Replaces any Score assigned in the inspector with this GameObject's own ScoreManager.
        Score = GetComponent<ScoreManager>();
        
        // Gameplay starts only when the countdown finishes, not when the scene loads.
        Countdown.OnCountdownCompleted += delegate
        {
            IntroOverlay.SetActive(false);
            StartGame();
        };

        Countdown.StartTimer();

        Score.OnTimeOut += delegate {
            QuickTextManager.Spawn("time is up!");
            ShipTapCircle.SetActive(false);
            // Health is set to a tiny nonzero value; the ship is destroyed at once only if it has
            // already landed.
            ShipPrefab.GetComponent<ShipDamageBehavior>().Health = 0.001f;

            if(ShipPrefab.GetComponent<ShipBehavior>().IsLanded)
            {
                ShipPrefab.GetComponent<ShipDamageBehavior>().OnShipDestroyed();
            }
        };

        ShipPrefab.GetComponent<ShipFuelBehavior>().OnFuelOut += delegate {
            QuickTextManager.Spawn("out of fuel!");
            ShipTapCircle.SetActive(false);
        };

        ShipPrefab.GetComponent<ShipFuelBehavior>().OnFuelIn += delegate {
            QuickTextManager.Spawn("close call!");
            ShipTapCircle.SetActive(true);
        };

        // Landing with no fuel left destroys the ship.
        ShipPrefab.GetComponent<ShipBehavior>().OnLanded += delegate {
            if(ShipPrefab.GetComponent<ShipFuelBehavior>().Fuel <= 0f)
            {
                ShipPrefab.GetComponent<ShipDamageBehavior>().OnShipDestroyed();
            }
        };

        

        // The star display refreshes 0.1 seconds after Start and then every second;
        // PerSecondUpdate returns early until the game runs.
        InvokeRepeating("PerSecondUpdate", 0.1f, 1);
    }

    public bool IsGameRunning
    {
        get
        {
            return _running;
        }
    }

    public void StartGame()
    {
        ShipTapCircle.GetComponent<ShipTouchMovement>().enabled = true;
        ShipTapCircle.GetComponent<ShipArrowMovement>().enabled = true;  
        startTime = Time.time;
        Time.timeScale = 1;

        Score.StartCounting();

        this.MusicManager.Init(LevelIndex);
        this.MusicManager.Play();

        _running = true;
    }

    public void OnDudePickedUp(GameObject dude)
    {
        DudePickupCount++;

        

        // Example: with 5 dudes, the third pickup leaves 2 and shows "2 more"; the fifth shows
        // "all on board!".
        var remainingCount = DudeLevelCount - DudePickupCount;

        var dudePickupText = remainingCount > 0 ? (remainingCount + " more") : "all on board!";
        QuickTextManager.Spawn(dudePickupText);
        
        Score.OnDudePickup();
        
        // The check uses equality, so pickups beyond DudeLevelCount do not end the level again.
        if(DudePickupCount == DudeLevelCount)
        {
            OnLevelWon();
        }
    }

    #region Game Actions

    public void RegisterLanding(float impact)
    {
        Score.OnBump(impact);
    }

    public void OnLevelWon()
    {
        // Stopping first freezes Duration, so the recorded points and trophy leave out the fade
        // delay.
        Score.Stop();

        FadeOutPanel.gameObject.SetActive(true);
        FadeOutPanel.FadeIn();

        StartCoroutine(LoadNextLevelDelayed());
    }

    public IEnumerator LoadNextLevelDelayed()
    {
        // The result is registered before the wait; the scene loads after 1.5 scaled seconds.
        GameManager.Instance.LevelManager.RegisterLevelResult(Score, DudeList);

        yield return new WaitForSeconds(1.5f);

        GameManager.Instance.LevelManager.LoadScene(SceneEnum.LevelWon);
    }

    public void InitLevel()
    {
        
    }

    public DudeBehavior GetClosestDude(GameObject ship)
    {
        if(Dudes.Count == 0)
        {
            return null;
        }

        // Dudes that are already picked up, or 100000 units or more away, are never chosen.
        int closestIndex = -1;
        float shortestDistance = 100000;

        for (int i = 0; i < Dudes.Count; i++)
        {
            DudeBehavior dude = Dudes[i];
            if(dude.pickedUp)
            {
                continue;
            }

            var dist = Vector3.Distance(ship.transform.position, dude.transform.position);
            if(dist < shortestDistance)
            {
                shortestDistance = dist;
                closestIndex = i;
            }
        }

        // If every dude is picked up, closestIndex stays -1 and ElementAtOrDefault returns null.
        return Dudes.ElementAtOrDefault(closestIndex);
    }

    GameObject Spawn(GameObject spawnPoint, GameObject prefab)
    {
        // The position is read before the spawn point is destroyed; the prefab instance then takes
        // its place.
        var pos = spawnPoint.transform.position;
        Destroy(spawnPoint.gameObject);
        return Instantiate(prefab, pos, Quaternion.identity);
    }

    #endregion
}
