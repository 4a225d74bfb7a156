// Part of the start (stubs/UnityPlayer): the prefabs that a Unity project keeps under Resources/,
// built in code for Resources.Load. A tip with no builder here comes from the engine stand-in as a
// fresh prefab carrying the component asked for.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Prefabs
{
    /// <summary>Panel/NAME: each panel's prefab and the components on its root (UILogic.RegistPanel/LoadPanel).</summary>
    static readonly Dictionary<string, Type[]> Panels = new Dictionary<string, Type[]>
    {
        { "InitPanel", new[] { typeof(InitPanelLogic) } },
        { "MainPanel", new[] { typeof(MainPanelLogic) } },
        { "PausePanel", new[] { typeof(PausePanelLogic) } },
        { "OptionsPanel", new[] { typeof(OptionPanelLogic) } },
        { "DailyLogPanel", new[] { typeof(DailyLogPanel) } },
        { "FinishPanel", new[] { typeof(FinishPanelLogic) } },
        { "CharacterPanel", new[] { typeof(CharacterBase), typeof(CharacterPanelLogic) } },
        { "PowerupsPanel", new[] { typeof(PowerupsPanelLogic) } },
        { "UpgradePanel", new[] { typeof(UpgradeView), typeof(UpgradePanelLogic) } },
        { "ItemBeginPanel", new[] { typeof(ItemBeginPanelLogic) } },
        { "LotteryPanel", new[] { typeof(UI_SlotMachine), typeof(LotteryPanelLogic) } },
        { "QuestionPanel", new[] { typeof(QuestionPanelLogic) } },
        { "QinZiPanel", new[] { typeof(QinZiPanelLogic) } },
        { "QinZiResultPanel", new[] { typeof(QinZiResultPanelLogic) } },
        { "RankPanel", new[] { typeof(RankPanelLogic) } },
        { "PKEntrancePanel", new[] { typeof(PKEntrancePanelLogic) } },
        { "PKTreeViewPanel", new[] { typeof(UIExtension.PKTreeViewPanelLogic) } },
        { "PKContrastPanel", new[] { typeof(PKContrastPanelLogic) } },
        { "PKChampionPanel", new[] { typeof(PKChampingPanel) } },
        { "PKLoseOrGiveUpPanel", new[] { typeof(PKLoseOrGiveUpPanelLogic) } },
        { "MailPanel", new[] { typeof(MailPanel) } },
        { "MailDetailPanel", new[] { typeof(MailDetailPanel) } },
        { "LanternShopPanel", new[] { typeof(LanternShopPanelLogic) } },
        { "RegistPanel", new[] { typeof(NetLogic.RegistPanel) } },
        { "IconSelectPanel", new[] { typeof(IconSelectPanel) } },
        { "CurRankPanel", new[] { typeof(RankPanel) } },
        { "RankDetailPanel", new[] { typeof(Panel.RankDetailPanel) } },
        { "RankUpPanel", new[] { typeof(RankUpPanel) } },
        { "PKLotteryPanel", new[] { typeof(AudioSource), typeof(PKLotteryPanel) } },
        { "PKDetailPanel", new[] { typeof(PKDetailPanelLogic) } },
        { "VIPInfoPannel", new[] { typeof(VipSystemPanelLogic) } },
        { "CurRankRulePanel", new[] { typeof(CurRankRulePanelLogic) } },
        { "ActivityCenterPanel", new[] { typeof(ActivityCenterPanel) } },
        { "Pop_Handnew", new[] { typeof(UnLockCharacterWin) } },
        { "PreAnswerPanel", new[] { typeof(PreWarAnswerPanelLogic) } },
        { "QZLotteryPanel", new[] { typeof(QZSlotManager) } },
    };

    /// <summary>Arrays that a panel's scripts index at once, with the sizes its layout has.</summary>
    static readonly Dictionary<string, Action<GameObject>> PanelSetups = new Dictionary<string, Action<GameObject>>();

    /// <summary>The tutorial's dialog bubbles: Prefabs/Dialog0 and on.</summary>
    public const int DialogCount = 10;

    /// <summary>Adds a layout step to a panel's setup, after those added before: several parts of the game lay out the same panel.</summary>
    static void AddSetup(string name, Action<GameObject> setup)
    {
        Action<GameObject> before;
        PanelSetups.TryGetValue(name, out before);
        PanelSetups[name] = before + setup;
    }

    public static void Register()
    {
        foreach (KeyValuePair<string, Type[]> panel in Panels)
            RegisterPanel(panel.Key, panel.Value);
        // The main panel's tweens that the start screen closes; registering them brings the start screen's panel in.
        AddSetup("MainPanel", panel => Scenes.Set(panel.GetComponent<MainPanelLogic>(), "forceColseTweenArr",
            new[] { Scenes.Child(panel, "ForceCloseTween", typeof(UIPlayTween)).GetComponent<UIPlayTween>() }));
        for (int i = 0; i < DialogCount; i++)
        {
            string name = "Dialog" + i;
            Host.RegisterPrefab("Prefabs/" + name, () =>
            {
                GameObject dialog = new GameObject(name, typeof(Animation));
                Scenes.Child(dialog, "Content", typeof(UILabel));
                Scenes.Child(dialog, "Mask", typeof(UISprite), typeof(UIButton));
                return dialog;
            });
        }
        RegisterRun();
        RegisterAreas();
    }

    // Each part of the game adds its prefabs and panel layouts in a file of its own.
    static void RegisterAreas()
    {
        RegisterData();
        RegisterModes();
        RegisterQinZi();
        RegisterOnline();
        RegisterPurchases();
        RegisterSuits();
        // Last: it hides a tip that RegisterPurchases registers.
        RegisterFramework();
    }

    static partial void RegisterFramework();
    static partial void RegisterData();
    static partial void RegisterModes();
    static partial void RegisterQinZi();
    static partial void RegisterOnline();
    static partial void RegisterPurchases();
    static partial void RegisterSuits();

    /// <summary>A panel: its logic on the root with a TweenPosition that plays when UILogic brings it in.</summary>
    static void RegisterPanel(string name, Type[] components)
    {
        Host.RegisterPrefab("Panel/" + name, () =>
        {
            GameObject panel = new GameObject(name, components);
            panel.AddComponent<TweenPosition>().enabled = false;
            Action<GameObject> setup;
            if (PanelSetups.TryGetValue(name, out setup))
                setup(panel);
            return panel;
        });
    }

    /// <summary>Children NAME0, NAME1, ... of the parent, carrying the given components.</summary>
    static GameObject[] Children(GameObject parent, string name, int count, params Type[] components)
    {
        GameObject[] children = new GameObject[count];
        for (int i = 0; i < count; i++)
            children[i] = Scenes.Child(parent, name + i, components);
        return children;
    }

    /// <summary>The T on each of Children(parent, name, count, others): T is added after the others.</summary>
    static T[] Components<T>(GameObject parent, string name, int count, params Type[] others) where T : Component
    {
        return Array.ConvertAll(Children(parent, name, count, others), child => child.AddComponent<T>());
    }

    /// <summary>A label NAME on each of the icons.</summary>
    static UILabel[] IconLabels(UISprite[] icons, string name)
    {
        return Array.ConvertAll(icons, icon => Scenes.Child(icon.gameObject, name, typeof(UILabel)).GetComponent<UILabel>());
    }

    public static GameObject Load(string path)
    {
        return Resources.Load(path) as GameObject;
    }

    public static List<GameObject> LoadAll(params string[] paths)
    {
        List<GameObject> prefabs = new List<GameObject>();
        foreach (string path in paths)
            prefabs.Add(Load(path));
        return prefabs;
    }
}
