// Part of the start (stubs/UnityPlayer): the layouts of the start screen and the settings panel,
// the tutorial's skip button (a prefab the start screen instantiates), and the hidden state of the
// share pop-up the back key looks at. Blank objects carrying the components the scripts use.
using UnityEngine;

public static partial class Prefabs
{
    static partial void RegisterFramework()
    {
        Host.RegisterPrefab("Prefabs/StepBtn", () => new GameObject("StepBtn", typeof(UISprite), typeof(UIButton)));

        // The skip button is a prefab of its own, not a child of the start screen.
        AddSetup("InitPanel", panel => Scenes.Set(panel.GetComponent<InitPanelLogic>(), "StepBtnPrefab", Load("Prefabs/StepBtn").GetComponent<UIButton>()));

        // The settings page carries the switches' handlers of its own.
        AddSetup("OptionsPanel", panel =>
            panel.GetComponent<OptionPanelLogic>().SystemSettings_Obj = Scenes.Child(panel, "SystemSettings", typeof(SettingPanelLogic)));

        // The share pop-up is saved hidden: the back key looks it up (and so creates it) to close it.
        Load("Tip/HighScoreShareTip").SetActive(false);
    }
}
