/*
 * Builds a flight level in the scene. Awake clears objects that carry any configured tag.
 * Initialize then loads the level prefab named after GameManager.NextLevel and fits the boundary
 * clipper to its sprite. It turns spawn points into the ship position and random unlocked dudes,
 * registers the dudes with FlightSceneManager and points the camera at the ship. Finally it
 * applies the prefab's LevelSettings to the save flags, ship, score and status icons. The later
 * steps read LevelObject and LevelSettings, so InitLevelPrefab must run first.
 */
using Assets;
using Assets.GameBase;
using UnityEngine;
using UnityStandardAssets.Utility;

public class LevelLoaderBehavior : MonoBehaviour {

	public GameObject Ship;
    private GameObject LevelObject;
    public GameObject[] DudePrefabs;
    public GameObject StatusIconPanel;

    public FlightSceneManager FSM;
    public LevelSettings LevelSettings;
    public BoundaryClipperBehavior Clipper;
    public DudeListBehavior DudeList;

    [Tooltip("All objects with this tag will be destroyed on load")]
    public string[] DestroyOnLoadByTag;

    public void Awake()
    {
        // Destroy takes effect at the end of the frame, so tagged objects still exist for the rest
        // of this frame.
        foreach (var tag in DestroyOnLoadByTag)
        {
            var objects = GameObject.FindGameObjectsWithTag(tag);
            foreach (var obj in objects)
            {
                Destroy(obj);
            }
        }
    }

    // Use this for initialization
    public void Initialize () {
        // Caches the scene's FlightSceneManager, which every later step reads through FSM.
        FSM = FlightSceneManager.Instance;

        InitLevelPrefab();
        InitClippingPlanes();
        // Dudes are spawned before InitDudes so its tag search finds them.
        InitSpawnPoints();
        InitDudes();
        InitShip();
        InitLevelSettings();
	}

    public void InitLevelPrefab()
    {
        // The prefab is looked up in Resources by name; NextLevel 3 loads "Level3".
        var levelPhysicPrefab = Resources.Load("Level" + GameManager.Instance.NextLevel);
        LevelObject = (GameObject)Instantiate(levelPhysicPrefab, Vector3.zero, Quaternion.identity);
        LevelObject.transform.SetParent(transform);
        // The prefab's LevelSettings replaces any inspector value and feeds InitLevelSettings.
        LevelSettings = LevelObject.GetComponent<LevelSettings>();
    }

    public void InitClippingPlanes()
    {
        // The first SpriteRenderer in the level hierarchy serves as the level bounds.
        var level = LevelObject.GetComponentInChildren<SpriteRenderer>();
        Clipper.AlignAroundLevel(level);
    }

    public void InitSpawnPoints()
    {
        // Copied to an array once, so every spawn point picks from the same unlocked set.
        var unlockedDudePrefabs = DudeList.GetUnlockedDudes(GameManager.Instance.SaveGame).ToArray();
        var spawnPoints = LevelObject.GetComponentsInChildren<SpawnPointBehavior>();
        foreach (var spawnPoint in spawnPoints)
        {
            // A ship spawn point moves the Ship, and every other spawn point produces one randomly
            // picked unlocked dude. If there are several ship points, the ship ends up at the last
            // one.
            if (spawnPoint.IsShip)
            {
                Ship.transform.position = spawnPoint.transform.position;
            }
            else
            {
                var dudePrefab = unlockedDudePrefabs.PickRandom();

                var newDude = Instantiate(dudePrefab.gameObject, Vector3.zero, Quaternion.identity);
                newDude.transform.position = spawnPoint.transform.position;
            }
            // Each spawn point marker is removed once it has been used.
            Destroy(spawnPoint.gameObject);
        }
    }

    public void InitDudes()
    {
        var dudes = GameObject.FindGameObjectsWithTag("Dude");
        // DudeLevelCount is the total from which the Dudes HUD icon subtracts pickups.
        FSM.DudeLevelCount = dudes.Length;
        foreach (var dude in dudes) {
            FSM.Dudes.Add(dude.GetComponent<DudeBehavior>());
        }
    }

    public void InitShip()
    {
        var ship = FSM.ShipPrefab;
        var followTarget = Camera.main.GetComponent<FollowTarget>();
        followTarget.target = ship.transform;
    }

    public void InitLevelSettings()
    {
        // The icon flags are written into the save object, so they follow the level just loaded.
        var settings = GameManager.Instance.SaveGame;
        settings.TimerIconEnabled = LevelSettings.TimerEnabled;
        settings.DudeIconEnabled = LevelSettings.DudeCounterEnabled;
        settings.DamageIconEnabled = LevelSettings.DamageEnabled;
        settings.FuelIconEnabled = LevelSettings.FuelEnabled;
        
        var shipDamage = FSM.ShipPrefab.GetComponent<ShipDamageBehavior>();
        shipDamage.UsingDamage = LevelSettings.DamageEnabled;
        shipDamage.SetStartHealth(LevelSettings.StartHealth);

        var shipFuel = FSM.ShipPrefab.GetComponent<ShipFuelBehavior>();
        shipFuel.UsingFuel = LevelSettings.FuelEnabled;
        shipFuel.Fuel = LevelSettings.StartFuel;

        var score = FSM.GetComponent<ScoreManager>();
        // ScoreManager receives the whole settings object, including start time, points and trophy
        // cuts.
        score.Init(LevelSettings);


        var statusIcons = StatusIconPanel.GetComponentsInChildren<GameStatusIconBehavior>();
        // Each HUD icon is shown or hidden by the flag that matches its type, mirroring the save
        // flags set above.
        foreach (var statusIcon in statusIcons)
        {
            switch (statusIcon.IconType)
            {
                case GameStatusIconBehavior.EIconType.Timer:
                    statusIcon.gameObject.SetActive(LevelSettings.TimerEnabled);
                    break;                    
                case GameStatusIconBehavior.EIconType.Dudes:
                    statusIcon.gameObject.SetActive(LevelSettings.DudeCounterEnabled);
                    break;                    
                case GameStatusIconBehavior.EIconType.Health:
                    statusIcon.gameObject.SetActive(LevelSettings.DamageEnabled);
                    break;                    
                case GameStatusIconBehavior.EIconType.Fuel:
                    statusIcon.gameObject.SetActive(LevelSettings.FuelEnabled);
                    break;
            }
        }
    }
}
