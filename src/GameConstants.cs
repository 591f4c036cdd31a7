/// <summary>
/// Shared tuning values, store product ids, share-text formats and a platform flag, all read across
/// the game.
/// </summary>
public static class GameConstants
{
    public static int WatchAdResultsInWrenchCount = 5;
    public static int SmallWrenchPackWrenchCount = 25;

    public static int InitialRepairTimerSeconds = 10;
    public static int InitialWrenchCount = 3;

    /// <summary>
    /// MyIAPManager.Init registers these ids, the small pack as consumable and the golden wrench as
    /// non-consumable.
    /// </summary>
    public static string SmallWrenchPackId = "small_wrench_pack";
    public static string GoldenWrenchId = "golden_wrench";

    public static string MokGameUrl = "http://games.example/games/mok";
    public static string ShareTextCrash = "MOK{0} crashed after {1} seconds in level {2}. Get the game here: {3}";
    /// <summary>
    /// The argument order differs from ShareTextCrash: seconds is {0}, the level {1} and the link
    /// {2}.
    /// </summary>
    public static string ShareTextLevelWon = "Made it through level {1} in {0} seconds! Get the game here: {2}";
    public static string AdMobAppId = "ADMOB_APP_ID_PLACEHOLDER"; 
    public static string AdMobInterstitialId = "ADMOB_INTERSTITIAL_ID_PLACEHOLDER";
    public static string AdMobBannerId = "ADMOB_BANNER_ID_PLACEHOLDER";

    /// <summary>
    /// Decides whether FlightSceneManager.Awake shows the mobile or the desktop info panels.
    /// </summary>
    public static bool IsMobile = true;

    public static int TotalStarCount = 135;     // LevelsPerWorld * NumberOfWorlds * NumberOfStars = 9 * 5 * 3
}
