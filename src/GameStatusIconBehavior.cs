/*
 * Drives one HUD status icon in the flight scene. Start finds an Image, or failing that a Text, on
 * the first child, connects to FlightSceneManager and the ship's damage and fuel components, then
 * polls every half second. GetValue maps the icon type to a number that either fills the image or
 * is printed as text, and the optional pulse effect switches on below 0.2. With no
 * FlightSceneManager the icon logs a warning and never updates.
 */
using UnityEngine.UI;

public class GameStatusIconBehavior : UnityEngine.MonoBehaviour
{
    public EIconType IconType;
    private bool IsText;
    private ScoreManager Score;
    private Image Image;
    private Text Text;
    private FlightSceneManager fs;
    private ShipDamageBehavior shipDamage;
    private ShipFuelBehavior shipFuel;
    private bool connected;
    private PulseObjectBehavior _pulseObjectBehavior;

    public enum EIconType
    {
        Timer,
        Dudes,
        Health,
        Fuel
    };

    private void Start()
    {
        _pulseObjectBehavior = GetComponent<PulseObjectBehavior>();
        // The first child must carry either an Image or a Text; a null Image selects text mode.
        Image = transform.GetChild(0).GetComponent<Image>();
        if (Image == null)
        {
            Text = transform.GetChild(0).GetComponent<Text>();
            IsText = true;
        }
        fs = FlightSceneManager.Instance;
        
        if (fs == null)
        {
            UnityEngine.Debug.LogWarningFormat("Could not connect FlightSceneManager Instance to {0}", GetType());
            return;
        }
        
        
        shipDamage = fs.ShipPrefab.GetComponent<ShipDamageBehavior>();
        shipFuel = fs.ShipPrefab.GetComponent<ShipFuelBehavior>();
        connected = true;

        // Polling by name keeps updates at two per second instead of every frame.
        InvokeRepeating("UpdateIcons", 0.0f, 0.5f);
    }

    private float GetValue()
    {
        if (!connected)
        {
            return 0f;
        }

        switch (IconType)
        {
            case EIconType.Timer:
                // One minus the remaining fraction, so the bar fills as time runs out; a
                // TimeRemainingPercent of 0.75 gives 0.25.
                return 1f - fs.Score.TimeRemainingPercent;
            case EIconType.Dudes:
                // Returns an absolute count rather than a fraction: 5 dudes with 3 picked up gives
                // 2, so the pulse below 0.2 only starts at zero.
                return fs.DudeLevelCount - fs.DudePickupCount;
            case EIconType.Health:
                return shipDamage.HealthPercent;
            case EIconType.Fuel:
                // Dividing by 100 makes a full tank of 100 read as 1.
                return shipFuel.Fuel/100f;
            default:
                return 0f;
        }
    }
    
    private void UpdateIcons()
    {
        float value = GetValue();
        
        if (_pulseObjectBehavior != null)
        {
            _pulseObjectBehavior.Pulsing = value < 0.2f;
        }
        
        if (IsText)
        {
            // Text mode prints the raw value, which suits the dude count.
            Text.text = value + string.Empty;
        }
        else
        {
            Image.fillAmount = value;
        }
    }
}
