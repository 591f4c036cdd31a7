/*
 * Runs the ship repair screen. A countdown taken from the saved RepairTimer ticks once a second,
 * and at zero, or at once if a golden wrench is owned, the done objects are shown and the current
 * level reloads. Spending a saved wrench shortens the wait. Purchases through the GameManager's
 * MyIAP add wrenches or a golden wrench; its events are hooked in Awake and unhooked in OnDestroy.
 * The countdown pauses while the get-more panel is open.
 */
using UnityEngine;

using UnityEngine.Purchasing;

using UnityEngine.UI;


public class RepairScreenBehavior : MonoBehaviour
{
    public Text TipText;
    public WrenchCountBehavior WrenchCount;

    public GameObject[] ShowWhileRepairing;
    public GameObject[] ShowWhenDone;
    public GenericToggleObjectBehavior GetMorePanel;
    public GenericToggleObjectBehavior ErrorPanel;
    public Text ErrorText;
    public GameObject GoldenWrench;
    public GameObject LoadingPanel;

    public GameObject RestorePurchaseButton;

    MyIAPManager _myIAP;

    public string GameId = "YOUR_GAME_ID";

    public int RemainingSeconds { get; private set; }
    public int StartSeconds { get; private set; }
    public bool AdsReady { get; private set; }


    public PulseObjectBehavior RepairBtnPulse;
    public PulseObjectBehavior MoreBtnPulse;

    IStoreController m_StoreController;
    IExtensionProvider m_StoreExtensionProvider;
    bool _repairTimerRunning = true;

    public bool RepairComplete { get; private set; }


    void Awake()
    {
        RestorePurchaseButton.SetActive(false);

        // Hide specific stuff.
        foreach (GameObject go in ShowWhenDone)
        {
            go.SetActive(false);
        }

        RepairComplete = false;

        // Unpause the game
        Time.timeScale = 1.0f;

        AdsReady = false;

        RegisterIapStore();

        int totalSeconds = Singleton<GameManager>.Instance.SaveGame.RepairTimer;
        // Each entry takes one second off the stored timer, clamped to
        // 1..InitialRepairTimerSeconds (a stored 100 becomes 99, a stored 0 becomes 1). The result
        // is saved back for the next entry.
        totalSeconds = Mathf.Clamp(totalSeconds - 1, 1, GameConstants.InitialRepairTimerSeconds);

        RemainingSeconds = totalSeconds;
        StartSeconds = RemainingSeconds;
        Singleton<GameManager>.Instance.SaveGame.RepairTimer = totalSeconds;
    }

    void RegisterIapStore()
    {
        _myIAP = Singleton<GameManager>.Instance.MyIAP;

        // Hook events
        _myIAP.OnPurchaseComplete += OnPurchaseComplete;
        _myIAP.OnInitializeFailedEvent += OnInitializeFailed;
        _myIAP.OnPurchaseFailedEvent += OnPurchaseFailed;
    }

    void UnregisterIapStore()
    {
        // Unhook events
        _myIAP.OnPurchaseComplete -= OnPurchaseComplete;
        _myIAP.OnInitializeFailedEvent -= OnInitializeFailed;
        _myIAP.OnPurchaseFailedEvent -= OnPurchaseFailed;
    }

    void OnDestroy()
    {
        // Unhooking stops the events of the GameManager-held purchase manager from referencing
        // this component after it is destroyed.
        UnregisterIapStore();
    }


    void OnInitializeFailed(InitializationFailureReason error)
    {
        ShowError("Sorry, MOK could not reach the intergalactic in-app purchase federation. Please try again later as they only replied with this weird message: " + error);
    }

    void OnPurchaseFailed(Product i, PurchaseFailureReason error)
    {
        ShowError("Sorry, MOK could not buy the special item [" + i.definition.id + "] you like and he is very sorry about that! The intergalactic in-app purchase federation only replied with this weird message: " + error);
    }

    void ShowError(string text)
    {
        ErrorText.text = text;
        ErrorPanel.ShowObject();
    }

    void Start()
    {
        // Invoke runs on scaled time, so SpeedRepair's timeScale of 20 makes these ticks arrive 20
        // times faster.
        InvokeRepeating("UpdateTime", 0, 1);

        WrenchCount.AddAmount(Singleton<GameManager>.Instance.SaveGame.WrenchCount, true);

        bool hasWrenches = Singleton<GameManager>.Instance.SaveGame.WrenchCount > 0;
        // The repair button pulses when a wrench can be spent; otherwise the get-more button
        // pulses.
        RepairBtnPulse.Pulsing = hasWrenches;
        MoreBtnPulse.Pulsing = !hasWrenches;

        if (Singleton<GameManager>.Instance.SaveGame.HasGoldenWrench)
        {
            // An owned golden wrench skips the countdown entirely.
            OnRepairComplete();
        }

    }

    void Update()
    {
    }

    void UpdateTime()
    {
        if (!RepairComplete && _repairTimerRunning)
        {
            // Only the in-memory count ticks; the saved RepairTimer changes only in Awake and
            // OnClickRepairNow.
            RemainingSeconds--;
            if (RemainingSeconds <= 0)
            {
                OnRepairComplete();
            }
        }
    }

    void OnRepairComplete()
    {
        // Restores normal speed, since SpeedRepair may have set timeScale to 20.
        Time.timeScale = 1.0f;

        RepairComplete = true;
        RemainingSeconds = 0;

        // Show specific stuff.
        foreach (GameObject go in ShowWhenDone)
        {
            go.SetActive(true);
        }

        // Hide specific stuff.
        foreach (GameObject go in ShowWhileRepairing)
        {
            go.SetActive(false);
        }

        GoldenWrench.SetActive(Singleton<GameManager>.Instance.SaveGame.HasGoldenWrench);


        // PREVENT REPAIR LOOP
        OnClickContinue();
    }

    public void OnClickContinue()
    {
        LoadingPanel.SetActive(true);

        Singleton<GameManager>.Instance.LevelManager.LoadLevel(
            Singleton<GameManager>.Instance.LevelManager.CurrentLevelNumber);
    }

    public void SpeedRepair()
    {
        // The wait is capped at 30 seconds: 400 left becomes 30, and at timeScale 20 those pass in
        // about 1.5 real seconds.
        if (RemainingSeconds > 30)
            RemainingSeconds = 30;

        Time.timeScale = 20;
    }

    public void OnClickRepairNow()
    {
        if (Singleton<GameManager>.Instance.SaveGame.WrenchCount < 1)
            return;


        // Both the saved count and the on-screen counter drop by one, so they stay in step.
        Singleton<GameManager>.Instance.SaveGame.WrenchCount -= 1;
        WrenchCount.AddAmount(-1, false);

        SpeedRepair();

        // Saving 5 means the next repair screen starts from 4, after Awake subtracts one.
        Singleton<GameManager>.Instance.SaveGame.RepairTimer = 5;
    }

    public void OnClickBuySmallWrenchPack()
    {
        try
        {
            // An exception from Buy is shown in the error panel; purchase results arrive later
            // through the events hooked in RegisterIapStore.
            _myIAP.Buy(GameConstants.SmallWrenchPackId);
        }
        catch (System.Exception ex)
        {
            ShowError(ex.Message);
        }
    }

    public void OnClickBuyGoldenWrench()
    {
        try
        {
            _myIAP.Buy(GameConstants.GoldenWrenchId);
        }
        catch (System.Exception ex)
        {
            ShowError(ex.Message);
        }
    }

    public void OnPurchaseComplete(PurchaseEventArgs e)
    {
        // Product ids are compared with GameConstants, and an unrecognised id is ignored.
        if (e.purchasedProduct.definition.id == GameConstants.SmallWrenchPackId)
        {
            OnSmallWrenchPackBought();
        }

        if (e.purchasedProduct.definition.id == GameConstants.GoldenWrenchId)
        {
            OnGoldenWrenchBought();
        }
    }

    void OnSmallWrenchPackBought()
    {
        Singleton<GameManager>.Instance.SaveGame.WrenchCount += GameConstants.SmallWrenchPackWrenchCount;

        WrenchCount.AddAmount(GameConstants.SmallWrenchPackWrenchCount, false);
        HideGetMoreWrenchesWindow();
    }

    void OnGoldenWrenchBought()
    {
        Singleton<GameManager>.Instance.SaveGame.HasGoldenWrench = true;
        HideGetMoreWrenchesWindow();
        // Owning the golden wrench finishes the repair immediately, which also reloads the level.
        OnRepairComplete();
    }

    public void ShowGetMoreWrenchesWindow()
    {
        GetMorePanel.ShowObject();
        _repairTimerRunning = false;
    }

    public void HideGetMoreWrenchesWindow()
    {
        GetMorePanel.HideObject();
        _repairTimerRunning = true;
    }

    public void OnClickTV()
    {
        ShowError("Sorry, the TV is experiencing some technical difficulties. Maybe the cord is not plugged in? Please try again later.");
    }

    void OnButtonPressed(string _buttonPressed)
    {

    }

    public void RestorePurchases()
    {

    }
}
