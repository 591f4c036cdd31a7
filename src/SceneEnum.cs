/// <summary>
/// Represents all possible scenes the game can take.
/// </summary>
public enum SceneEnum
{
    /// <summary>
    /// Values are implicit, MainMenu 0 to Dudes 12; inserting a member shifts every value after it.
    /// </summary>
    MainMenu,
    Settings,
    UnlockMore,
    LevelWon,
    LevelLost,
    GameWon,
    WorldMap,
    Comic,
    WaitForRepair,
    Unknown,
    DebugScreen,
	Credits,
	Dudes
}
