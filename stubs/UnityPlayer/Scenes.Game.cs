// Part of the start (stubs/UnityPlayer): scene "game", the roots that a Unity scene file would hold.
// Objects are created in the order their Awake calls need (each reads the m_pIns of those before it).
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    public const int HeroCount = 8;

    static void BuildGame()
    {
        // Data, saves, settings and sound first: the others read them as they wake.
        // A channel build's inspector values, from the setting GAME_CHANNEL (AloneEgame, Baidu or Kugou).
        GameRunningData data = Root("GameRunningData", typeof(GameRunningData)).GetComponent<GameRunningData>();
        string channel = System.Environment.GetEnvironmentVariable("GAME_CHANNEL");
        data.m_bIsAloneEgame = channel == "AloneEgame";
        data.m_bIsBaiduChannel = channel == "Baidu";
        data.m_bIsKugouChannel = channel == "Kugou";
        Root("AudioManager", typeof(AudioManager));
        MusicController music = Root("MusicController", typeof(AudioSource), typeof(MusicController)).GetComponent<MusicController>();
        music.MusicClipArr = Clips("Music", 7);
        Set(music, "musicSource", music.GetComponent<AudioSource>());
        Root("SoundController", typeof(SoundController)).GetComponent<SoundController>().SoundClipArr = new[] { Clip("LightnDown"), Clip("Rotation"), Clip("Button") };
        Root("TutorialManager", typeof(TutorialManager));

        // The interface: its root, its camera and the panel logic.
        GameObject uiRoot = Root("UI Root");
        GameObject uiCamera = Child(uiRoot, "Camera", typeof(Camera), typeof(UICamera));
        GameObject pop = Child(uiRoot, "PopPackage");
        Root("UILogic", typeof(UILogic));

        // Purchases and the server.
        Root("PGIAPManager", typeof(PGIAPManager));
        Root("PayManager", typeof(PayManager));
        Root("ActivityControl", typeof(ActivityControl));
        Root("ServerControl", typeof(ServerControl));
        Root("ServerTime", typeof(ServerTime));
        Root("ActivityLogic", typeof(ActivityLogic));
        Root("ActivityView", typeof(ActivityView));
        Root("ActivityCenter", typeof(ActivityCenter));
        Root("DayilyLoginLogic", typeof(DayilyLoginLogic));

        // The camera that follows the runner.
        GameObject cameraRoot = Root("CameraRoot", typeof(CameraFocus), typeof(CameraController));
        GameObject mainCamera = Child(cameraRoot, "Main Camera", typeof(Camera));
        mainCamera.tag = "MainCamera";
        cameraRoot.GetComponent<CameraFocus>().m_ChildObj = mainCamera;
        cameraRoot.GetComponent<CameraController>().MainCamera = mainCamera.GetComponent<Camera>();
        cameraRoot.GetComponent<CameraController>().UICamera = uiCamera.GetComponent<Camera>();

        BuildRun(uiRoot);

        // The heroes shown in the menus, then the runner with its models.
        GameObject roleModel = Root("RoleModel", typeof(RoleModel));
        roleModel.GetComponent<RoleModel>().HeroModelLst = new List<GameObject>();
        for (int i = 1; i <= HeroCount; i++)
            roleModel.GetComponent<RoleModel>().HeroModelLst.Add(MenuModel(HeroModel(roleModel, "MenuHero" + i, i)));
        Root("CharacterManager", typeof(CharacterManager));

        GameObject role = Root("RoleControl", typeof(CharacterController), typeof(RoleControl), typeof(TouchScreenInput), typeof(SpeedManager), typeof(RoleLookBack), typeof(Animation));
        role.GetComponent<RoleLookBack>().m_animation = role.GetComponent<Animation>();
        role.layer = 2; // Ignore Raycast: the ground ray of RoleControl.Revive clears what it hits, never the runner
        BuildPaperPlane(role.GetComponent<RoleControl>());
        GameObject roleLogic = Child(role, "RoleLogic", typeof(RoleLogic), typeof(RoleRunLogic));
        for (int i = 1; i <= HeroCount; i++)
        {
            GameObject model = HeroModel(roleLogic, "Hero" + i, i, typeof(Hero));
            model.GetComponent<Hero>().HeroType = i;
            AttackClips(model.GetComponent<Animation>());
        }
        roleLogic.GetComponent<RoleLogic>().m_CurrentRolePosTransform = roleLogic.transform;
        roleLogic.GetComponent<RoleLogic>().m_CurrentAnimEvent = roleLogic.transform.GetChild(0).GetComponent<RoleAnimEvent>();
        Root("Shadow", typeof(MeshRenderer), typeof(Shadow));
        GameObject voices = Root("SoundPlayerController");
        for (int i = 0; i < HeroCount; i++)
            voices.AddComponent<AudioSource>();
        voices.AddComponent<SoundPlayerController>();

        // The flow of the game and its pop-ups.
        Root("GameUIController", typeof(GameUIController));
        GameObject popLogic = Root("PopPackageLogic", typeof(PopPackageLogic));
        // The gift-code failure pop-ups (wrong code, no network), hidden until a redeem fails.
        popLogic.GetComponent<PopPackageLogic>().RedeemFailedPanel = Child(popLogic, "RedeemFailedPanel");
        popLogic.GetComponent<PopPackageLogic>().RedeemNetFailedPanel = Child(popLogic, "RedeemNetFailedPanel");
        popLogic.GetComponent<PopPackageLogic>().RedeemFailedPanel.SetActive(false);
        popLogic.GetComponent<PopPackageLogic>().RedeemNetFailedPanel.SetActive(false);
        Root("ScoreMultipleLogic", typeof(ScoreMultipleLogic));
        Root("SuitSkillLogic", typeof(SuitSkillLogic));
        GameObject suitPreview = Child(uiRoot, "SuitPreviewLogic", typeof(SuitPreviewLogic));
        // The buttons of suits 2 and 3 (SuitButtonItem.Init pictures the previewed hero's).
        SuitButtonItem[] suitButtons = { Child(suitPreview, "SuitButton2", typeof(SuitButtonItem)).GetComponent<SuitButtonItem>(), Child(suitPreview, "SuitButton3", typeof(SuitButtonItem)).GetComponent<SuitButtonItem>() };
        suitButtons[0].SuitIndex = 2;
        suitButtons[1].SuitIndex = 3;
        Set(suitPreview.GetComponent<SuitPreviewLogic>(), "suitButtonItem", suitButtons);
        Child(uiRoot, "SuitCharacterPanel", typeof(SuitCharacterPanel));
        Child(uiRoot, "MagicBoxManager", typeof(MagicBoxManager));
        // The pre-run quiz's price.
        MagicBoxView magicBox = Child(uiRoot, "MagicBoxView", typeof(MagicBoxView)).GetComponent<MagicBoxView>();
        PriceTags(magicBox.gameObject, out magicBox.CurrencyIconLst, out magicBox.CurrencyValueLst);
        Child(uiRoot, "MailAwardIconTools", typeof(MailAwardIconTools));
        Child(uiRoot, "RolePossAnimController", typeof(RolePossAnimController));
        Child(uiRoot, "UIDialogShow", typeof(UIDialogShow));
        // The record totals and bests, bound by GameRunningData.Start.
        Child(uiRoot, "RecordPanelLogic", typeof(RecordPanelLogic));
        Child(pop, "PKTutorialDialogManager", typeof(PKTutorialDialogManager));
        GameObject dialogs = Child(pop, "TutorialDialogManager", typeof(TutorialDialogManager));
        dialogs.GetComponent<TutorialDialogManager>().DialogPrefabLst = Dialogs();
    }

    /// <summary>A hero's model: animation, suit textures and the scripts that switch them.</summary>
    static GameObject HeroModel(GameObject parent, string name, int heroType, params System.Type[] extra)
    {
        GameObject model = Child(parent, name, typeof(Animation), typeof(RoleTexture), typeof(RoleAnimEvent), typeof(HeroSuitManager));
        foreach (System.Type type in extra)
            model.AddComponent(type);
        HeroSuitManager suits = model.GetComponent<HeroSuitManager>();
        suits.RoleType = heroType;
        suits.HeroBody = Child(model, "HeroBody", typeof(MeshRenderer));
        suits.HeroSuitText = new List<Texture> { Blank(name + "Suit0"), Blank(name + "Suit1"), Blank(name + "Suit2") };
        // A mount for each suit part ("hero_suit_part" in HeroSuitNameMap), suit after suit, named after its prefab.
        List<string> parts = new List<string>(suits.HeroSuitNameMap.Keys).FindAll(key => key.StartsWith(heroType + "_"));
        parts.Sort(string.CompareOrdinal);
        suits.HeroSuitRoot = parts.ConvertAll(part => Child(model, suits.HeroSuitNameMap[part]));
        return model;
    }

    /// <summary>A menu model: its pose script plays the model's animation with an ExpressionLogic of its own.</summary>
    public static GameObject MenuModel(GameObject model)
    {
        CharacterPanelRolePossAnim poses = model.AddComponent<CharacterPanelRolePossAnim>();
        poses.m_Animation = model.GetComponent<Animation>();
        poses.ExpressionLogicObj = model.AddComponent<ExpressionLogic>();
        return model;
    }

    /// <summary>A price tag for each CURRENCY_TYPE, in its order: an icon and an amount.</summary>
    public static void PriceTags(GameObject owner, out List<UISprite> icons, out List<UILabel> values)
    {
        icons = new List<UISprite>();
        values = new List<UILabel>();
        foreach (CURRENCY_TYPE currency in System.Enum.GetValues(typeof(CURRENCY_TYPE)))
        {
            icons.Add(Child(owner, currency + "Icon", typeof(UISprite)).GetComponent<UISprite>());
            values.Add(Child(owner, currency + "Value", typeof(UILabel)).GetComponent<UILabel>());
        }
    }

    /// <summary>The tutorial's dialog bubbles: a "Content" label and a "Mask" button each.</summary>
    static List<GameObject> Dialogs()
    {
        List<GameObject> dialogs = new List<GameObject>();
        for (int i = 0; i < Prefabs.DialogCount; i++)
            dialogs.Add(Prefabs.Load("Prefabs/Dialog" + i));
        return dialogs;
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    static AudioClip[] Clips(string name, int count)
    {
        AudioClip[] clips = new AudioClip[count];
        for (int i = 0; i < count; i++)
            clips[i] = Clip(name + i);
        return clips;
    }
}
