/*
 * Builds the repair waiting screen. A RepairScreenBehavior on the canvas receives the tip, wrench
 * count, ship image, panels and buttons, and most buttons call straight into its methods. The
 * wrench status switches between a normal panel and a golden panel. The get-more window offers a
 * pack tab and a golden wrench tab, and the error panel holds a label and a close button. One
 * loading panel is shared by the repair screen and the ad controller.
 */
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Puts the placeholder text on a label and tags it with the replacement type, e.g. "{0}
    /// wrenches" with SmallWrenchPackWrenchCount.
    /// </summary>
    static Text Replaced(string name, GameObject parent, string text, TextReplacementBehavior.ReplacementTypes type)
    {
        var label = Label(name, parent, text);
        label.gameObject.AddComponent<TextReplacementBehavior>().ReplacementType = type;
        return label;
    }

    /// <summary>
    /// A panel is a picture named after itself, carries a toggle behaviour and starts inactive
    /// until shown.
    /// </summary>
    static GenericToggleObjectBehavior Panel(string name, GameObject parent)
    {
        var panel = Picture(name, parent).gameObject;
        var toggle = panel.AddComponent<GenericToggleObjectBehavior>();
        panel.SetActive(false);
        return toggle;
    }

    static void WaitForRepair()
    {
        MainCamera();
        var canvas = Obj("Canvas");
        var buttons = Buttons(canvas);
        var repair = Obj("RepairScreen", canvas).AddComponent<RepairScreenBehavior>();
        repair.TipText = Label("Tip", canvas, "tip: land gently");

        var wrenches = Obj("Wrenches", canvas);
        var normal = Obj("NormalWrenchPanel", wrenches);
        repair.WrenchCount = Label("WrenchCount", normal, "0").gameObject.AddComponent<WrenchCountBehavior>();
        var golden = Obj("GoldenWrenchPanel", wrenches);
        Label("GoldenWrenchText", golden, "golden wrench");
        var status = wrenches.AddComponent<WrenchStatusDisplayController>();
        status.NormalWrenchPanel = normal;
        status.GoldenWrenchPanel = golden;

        var shipImage = Obj("RepairShip", canvas);
        shipImage.AddComponent<Image>().sprite = Art("ship in repair");
        shipImage.AddComponent<RepairShipImageBehavior>().RepairScreen = repair;
        Label("RemainingTime", canvas, string.Empty).gameObject.AddComponent<RemainingTimeBehavior>().RepairScreen = repair;

        // RepairNow and GetMore also pass the button sound, and each gets a pulse that the repair
        // screen holds.
        var repairNow = Button("RepairNow", canvas, buttons.PlayButtonSound, repair.OnClickRepairNow);
        repair.RepairBtnPulse = repairNow.gameObject.AddComponent<PulseObjectBehavior>();
        var getMore = Button("GetMore", canvas, buttons.PlayButtonSound, repair.ShowGetMoreWrenchesWindow);
        repair.MoreBtnPulse = getMore.gameObject.AddComponent<PulseObjectBehavior>();
        Button("TV", canvas, repair.OnClickTV);
        Replaced("TVText", canvas, "watch the TV for {0} wrenches", TextReplacementBehavior.ReplacementTypes.WatchAdResultsInWrenchCount);
        // The repair and get-more buttons form the set shown while repairing, and Continue alone
        // forms the set shown when done.
        repair.ShowWhileRepairing = new[] { repairNow.gameObject, getMore.gameObject };

        var done = Button("Continue", canvas, repair.OnClickContinue).gameObject;
        repair.ShowWhenDone = new[] { done };
        repair.GoldenWrench = Obj("GoldenWrench", canvas);
        repair.GoldenWrench.AddComponent<Image>().sprite = Art("golden wrench");
        repair.GoldenWrench.SetActive(false);
        repair.RestorePurchaseButton = Button("RestorePurchases", canvas, repair.RestorePurchases).gameObject;

        repair.GetMorePanel = Panel("GetMorePanel", canvas);
        var more = repair.GetMorePanel.gameObject;
        var tabs = more.AddComponent<GetMoreButtonsBehavior>();
        var pack = Obj("PackPanel", more);
        Replaced("PackCount", pack, "{0} wrenches", TextReplacementBehavior.ReplacementTypes.SmallWrenchPackWrenchCount);
        Replaced("PackPrice", pack, "{0}", TextReplacementBehavior.ReplacementTypes.SmallWrenchPackPrice);
        Button("BuyPack", pack, repair.OnClickBuySmallWrenchPack);
        var goldenPanel = Obj("GoldenPanel", more);
        Replaced("GoldenPrice", goldenPanel, "{0}", TextReplacementBehavior.ReplacementTypes.GoldenWrenchPrice);
        Button("BuyGoldenWrench", goldenPanel, repair.OnClickBuyGoldenWrench);
        // The golden panel starts hidden, so the pack panel shows first. The tabs index Panels: 0
        // for the pack and 1 for golden.
        goldenPanel.SetActive(false);
        tabs.Panels = new[] { pack, goldenPanel };
        Button("PackTab", more, () => tabs.OnChangePanel(0));
        Button("GoldenTab", more, () => tabs.OnChangePanel(1));
        Button("CloseGetMore", more, repair.HideGetMoreWrenchesWindow);

        repair.ErrorPanel = Panel("ErrorPanel", canvas);
        repair.ErrorText = Label("ErrorText", repair.ErrorPanel.gameObject, string.Empty);
        // Close calls the error panel's own HideObject.
        Button("CloseError", repair.ErrorPanel.gameObject, repair.ErrorPanel.HideObject);

        var mechanic = Obj("Mechanic", canvas);
        mechanic.AddComponent<SpriteRenderer>().sprite = Art("mechanic", 0.6f, 1);
        Obj("MechanicDust", mechanic).AddComponent<ParticleSystem>();
        var walker = mechanic.AddComponent<MechanicBehavior>();
        // The mechanic walks between x = -3 and x = 3.
        walker.MovementLeftBorder = -3;
        walker.MovementRightBorder = 3;

        var loading = Obj("LoadingPanel", canvas);
        loading.AddComponent<Image>().sprite = Art("loading");
        loading.AddComponent<FadeInOutOpacity>();
        repair.LoadingPanel = loading;
        // The same loading panel object goes to both the repair screen and the ad controller.
        Obj("AdController", canvas).AddComponent<GoogleAdController>().LoadingPanel = loading;
    }
}
