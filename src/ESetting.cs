/// <summary>
/// Identifies one player setting: music, sound or inverted controls.
/// </summary>
public enum ESetting
{
    Music,
    Sound,
    ControlsInverted
}
