/*
 * Settings panel that flips the music, sound and tutorial flags held in GameRunningData's config
 * and switches between the settings page and the about page. Each Invoke_Enable handler only
 * recolors its label and writes the new flag. BindGameConfigSetting applies the config to audio
 * volume, the tutorial switch and the on-markers, then installs callbacks so later changes are
 * applied the same way. OnEnable refreshes the account block every time the panel is shown.
 * Restore results arrive through OnRestoreFinished, which shows a tip registered the first time it
 * is needed.
 */
using UnityEngine;

public class OptionPanelLogic : BaseWin
{
    public GameObject SystemSettings_Obj, About_Obj, AboutEgame_Obj;
    public UILabel nomalAboutVer_Lal, EGameAboutVer_Lal;
    [SerializeField]
    private UISprite BG;
    [SerializeField]
    private GameObject RestoreBtn;

    public static OptionPanelLogic m_pIns = null;

    /// <summary>
    /// Labels use activeColor while their setting is on and disActiveColor while it is off.
    /// </summary>
    private Color activeColor = new Color(19f / 255, 118f / 255, 86f / 255);
    private Color disActiveColor = new Color(93f / 255, 168f / 255, 176f / 255);

    public GameObject MusicOn, SoundOn, TutorialOn;
    public UILabel text_Sound, text_Music, text_Tutorial;
    public GameObject UserInfoObj;
    public Transform DescObj;

    public UILabel UserName;

    public UILabel UserID;

    [SerializeField]
    private GameObject redeemBtn;
    
    private bool mIsRestoring = false;

    void Awake()
    {
        m_pIns = this;

        // These starting colors do not read the saved config; each label only matches its state
        // after its Invoke_Enable handler runs.
        text_Sound.color = activeColor;
        text_Music.color = activeColor;
        text_Tutorial.color = disActiveColor;
        UIBackgroundFit.AdaptiveBG(BG);

        RestoreBtn.SetActive(false);
    }

    /// <summary>
    /// Resets the panel to the settings page with both about pages hidden; Invoke_CloseAout reuses
    /// it to leave the about page.
    /// </summary>
    public void SomeInit()
    {
        SystemSettings_Obj.SetActive(true);
        About_Obj.SetActive(false);
        AboutEgame_Obj.SetActive(false);
    }

    public void Invoke_About()
    {
        SystemSettings_Obj.SetActive(false);
        About_Obj.SetActive(true);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_CloseAout()
    {
        SomeInit();
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_SetColorFalse()
    {
        text_Sound.color = disActiveColor;
        text_Music.color = disActiveColor;
        text_Tutorial.color = disActiveColor;
    }

    public void Invoke_EnableMusic()
    {
        // Reads the current flag, writes its opposite and colors the label for the new state; for
        // example MusicState true gives disActiveColor and SetMusicState(false).
        if (GameRunningData.m_pIns.GameConfigInfo.MusicState)
        {
            text_Music.color = disActiveColor;
            GameRunningData.m_pIns.GameConfigInfo.SetMusicState(false);
        }
        else
        {
            text_Music.color = activeColor;
            GameRunningData.m_pIns.GameConfigInfo.SetMusicState(true);
        }

        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_EnableSound()
    {
        if (GameRunningData.m_pIns.GameConfigInfo.SoundState)
        {
            text_Sound.color = disActiveColor;
            GameRunningData.m_pIns.GameConfigInfo.SetSoundState(false);
        }
        else
        {
            text_Sound.color = activeColor;
            GameRunningData.m_pIns.GameConfigInfo.SetSoundState(true);
        }

        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_EnableTutorial()
    {
        if (GameRunningData.m_pIns.GameConfigInfo.TutorialState)
        {
            text_Tutorial.color = disActiveColor;
            GameRunningData.m_pIns.GameConfigInfo.SetTutorialState(false);
        }
        else
        {
            text_Tutorial.color = activeColor;
            GameRunningData.m_pIns.GameConfigInfo.SetTutorialState(true);
        }

        SoundController.m_pIns.PlaySoundByName("Button");
    }

    void updateUserInfo()
    {
        // With the account block shown, the description sits at y 94; with it hidden, at y 52.
        if (UserAccount.Instance.IsRegisted)
        {
            UserInfoObj.SetActive(true);
            DescObj.localPosition = new Vector3(0f, 94f, 0f);
            ExMethod.SetText(UserID, UserAccount.Instance.UID);
            ExMethod.SetText(UserName, UserAccount.Instance.UName);
        }
        else
        {
            UserInfoObj.SetActive(false);
            DescObj.localPosition = new Vector3(0f, 52f, 0f);
        }
    }

    void OnEnable()
    {
        updateUserInfo();
    }

    void OnDisable()
    {
    }

    /// <summary>
    /// Applies the current values at once, then assigns each change callback with =, which replaces
    /// any handler already on that config object instead of adding to it.
    /// </summary>
    public void BindGameConfigSetting(SimpleGameConfigBase _gameConfigInfo)
    {
        setMusicState(_gameConfigInfo.MusicState);
        setSoundState(_gameConfigInfo.SoundState);
        setTutorialState(_gameConfigInfo.TutorialState);

        _gameConfigInfo.OnMusicStateChange = (_musicState) =>
        {
            setMusicState(_musicState);
        };

        _gameConfigInfo.OnSoundStateChange = (_soundState) =>
        {
            setSoundState(_soundState);
        };

        _gameConfigInfo.OnTutorialStateChange = (_tutorialState) =>
        {
            setTutorialState(_tutorialState);
        };
    }

    void setMusicState(bool _musicState)
    {
        // Music on maps to volume 0.35 and sound on to 1.0; off maps to 0 for both.
        AudioManager.m_pIns.UpdateMusicVolume(_musicState ? 0.35f : 0f);

        MusicOn.SetActive(_musicState);
    }

    void setSoundState(bool _soundState)
    {
        AudioManager.m_pIns.UpdateSoundVolume(_soundState ? 1.0f : 0f);

        SoundOn.SetActive(_soundState);
    }

    void setTutorialState(bool _tutorialState)
    {
        // The tutorial flag is pushed straight into TutorialManager's m_Enable, so the tutorial
        // follows this setting.
        TutorialManager.m_pIns.m_Enable = _tutorialState;

        TutorialOn.SetActive(_tutorialState);
    }

    public void Invoke_BringInLastPanel()
    {
        UILogic.m_pIns.BringLastPanelIn();
    }

    public void Invoke_OpenRedeemPanel()
    {
        PopPackageLogic.m_pIns.Invoke_OpenRedeemPanel();
    }

    void initRedeemBtn()
    {
        // The && short-circuit keeps TutorialManager.m_pIns from being dereferenced when it is
        // null. The button then shows only when the tutorial is off or TutorialDialogManager
        // reports its key node finished.
        bool _active = null != TutorialManager.m_pIns;
        _active = _active && (!(TutorialManager.m_pIns.m_Enable) || TutorialDialogManager.m_pIns.FinishKeyNode());

        redeemBtn.SetActive(_active);
    }

    #region restore

    RestoreTip _restoreTipObj;
    /// <summary>
    /// The first read registers the RestoreTip through PopPackageLogic and caches it; later reads
    /// return the cached tip.
    /// </summary>
    RestoreTip restoreTipObj
    {
        get
        {
            if (null == _restoreTipObj)
            {
                _restoreTipObj = PopPackageLogic.m_pIns.RegistTip<RestoreTip>("RestoreTip");
            }

            return _restoreTipObj;
        }
    }

    public void Inovke_RestoreBtn()
    {
    }

    public void OnRestoreFinished(bool _success)
    {
        mIsRestoring = false;

        // A successful restore shows the tip only when PayManager reports every item restored; a
        // failed one always shows it, with false as the second argument.
        if (_success)
        {
            if (PayManager.m_pIns.IsAllItemsRestored())
                restoreTipObj.Show(true, true);
        }
        else
        {
            restoreTipObj.Show(true, false);
        }
    }

    #endregion
}
