// Part of the start (stubs/UnityPlayer): the layouts of the start screen and the settings panel,
// the tutorial's skip button (a prefab the start screen instantiates), and the hidden state of the
// windows the back key looks at. Blank objects carrying the components the scripts use.
using System;
using UnityEngine;

public static partial class Prefabs
{
    static partial void RegisterFramework()
    {
        Host.RegisterPrefab("Prefabs/StepBtn", () => new GameObject("StepBtn", typeof(UISprite), typeof(NGUIButton)));

        // The skip button is a prefab of its own, not a child of the start screen.
        FrameworkSetup("InitPanel", panel => Scenes.Set(panel.GetComponent<InitPanelLogic>(), "StepBtnPrefab", Load("Prefabs/StepBtn").GetComponent<NGUIButton>()));

        // The settings page carries the switches' handlers of its own.
        FrameworkSetup("OptionsPanel", panel =>
            panel.GetComponent<OptionPanelLogic>().SystemSettings_Obj = Scenes.Child(panel, "SystemSettings", typeof(SettingPanelLogic)));

        // The quiz window starts hidden until a quiz opens it: the back key closes it while it shows.
        FrameworkSetup("PreAnswerPanel", panel =>
        {
            PreWarAnswerPanelLogic answer = panel.GetComponent<PreWarAnswerPanelLogic>();
            if (answer.PreWarAnsPanel == null)
                answer.PreWarAnsPanel = Scenes.Child(panel, "PreWarAnsPanel");
            answer.PreWarAnsPanel.SetActive(false);
        });

        // The share pop-up is saved hidden: the back key looks it up (and so creates it) to close it.
        Load("Tip/HighScoreShareTip").SetActive(false);
    }

    /// <summary>Adds a layout step to a panel's setup, after those that other parts registered.</summary>
    static void FrameworkSetup(string name, Action<GameObject> setup)
    {
        Action<GameObject> before;
        PanelSetups.TryGetValue(name, out before);
        PanelSetups[name] = before + setup;
    }
}
