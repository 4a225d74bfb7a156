/*
 * Hero upgrade panel. InitShow fills both property views and the skill text for the current hero
 * and registers the panel with GameRunningData. Invoke_UpgradeNormal raises the HP property and
 * starts a timed effect chain. The one-click max upgrade goes through a confirm tip and a Item15
 * purchase, and UpgradeAllByOneClickSuccess redraws after it. During the forced-upgrade tutorial,
 * ForceUpgradeRole turns off the panel's close tweens and Invoke_UpgradeNormal turns them back on.
 * The coin and gem labels follow currency change events once bound.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 升级面板
/// </summary>
public class UpgradePanelLogic : BaseWin
{
    /// <summary>
    /// Assigned in Awake; other code reaches the panel through it.
    /// </summary>
    public static UpgradePanelLogic m_pIns = null;

    //〖生态装备〗的升级光效(该光效可并回)
    [HideInInspector]
    GameObject levelUpEffectRoot;

    //Animation
    public Animation IntroduceAnim;



    #region view
    /// <summary>
    /// Sibling component on this object, fetched in Awake.
    /// </summary>
    UpgradeView upgradeView;

    #region 〖force close panel〗
    [SerializeField]
    UIPlayTween[] forceColseTweenArr;
    #endregion

    [SerializeField]
    PropertyViewManager propertyViewManager;

    
    public UILabel TotalCoinsTxt;
    
    public UILabel TotalGemsTxt;

    [SerializeField]
    GameObject freshRoot;


    [SerializeField]
    GameObject goldObj;

    [SerializeField]
    GameObject gemObj;

    [SerializeField]
    UISprite BG;    

    /// <summary>
    /// Chooses which tutorial dialog follows the forced upgrade.
    /// </summary>
    bool FirstUpgrade;
    #endregion
    public UpgradePanelLogic()
    {
    }


    void Awake()
    {
        m_pIns = this;

        levelUpEffectRoot = RoleModel.m_pIns.LevelUpEffectRoot;

        upgradeView = GetComponent<UpgradeView>();
        #region Register a invoke --- After BringIn

        // The UI refresh runs each time the panel's position tween finishes.
        EventDelegate.Add(GetComponent<TweenPosition>().onFinished, () =>
            {
                PopPackageLogic.m_pIns.CallBack_RefreshUI(freshRoot);
            });
        #endregion

        for (int i = 0; i < forceColseTweenArr.Length; i++)
        {
            if (forceColseTweenArr[i] != null)
                InitPanelLogic.m_pIns.RegistTween(forceColseTweenArr[i]);
        }
    }
    void Start()
    {
        UIBackgroundFit.AdaptiveBG(BG);
        UIBackgroundFit.AdaptiveCoinGem(goldObj);
        UIBackgroundFit.AdaptiveCoinGem(gemObj);
    }

    /// <summary>
    /// 初始化面板显示
    /// </summary>
    public void InitShow()
    {
        upgradeView.ShowProInfo(GameRunningData.m_pIns.CurHeroType);
        propertyViewManager.ShowProInfo(GameRunningData.m_pIns.CurHeroType);

        upgradeView.ShowSkillDescTxt(GameRunningData.m_pIns.CurHeroType);
        // Registering last means the views are already filled when GameRunningData first reaches
        // the panel.
        GameRunningData.m_pIns.RegistUpgrade(this);
    }
    /// <summary>
    /// 普通升级
    /// </summary>
    public void Invoke_UpgradeNormal()
    {
        // Blocked while a forced powerup step is active.
        if (Singleton<PowerupLogic>.Instance.IsForcePowerup)
            return;

        // Only a successful upgrade plays the effect and redraws; a failure just plays the button
        // sound.
        if (GameRunningData.m_pIns.UpgradeHeroSkill(GameRunningData.m_pIns.CurHeroType,
            GameLogicNew.RoleLogicNew.RolePropertyType.HP))
        {
            
            levelUpSpecialEffect();

            SoundController.m_pIns.PlaySoundByName("LevelUp");
            //升级属性
            
            propertyViewManager.ShowProInfo(GameRunningData.m_pIns.CurHeroType);
            upgradeView.ShowProInfo(GameRunningData.m_pIns.CurHeroType);
            CharacterPanelLogic.m_pIns.ShowCouldUpdateNumber();
            CollectInfoManager.instance.UpgradeRole(GameRunningData.m_pIns.CurHeroType);

            if (upgradeView.AchieveMaxLevel(GameRunningData.m_pIns.CurHeroType))
            {
                PopPackageLogic.m_pIns.ShowMaxLevel();
            }
        }
        else
        {
            SoundController.m_pIns.PlaySoundByName("Button");
        }

        //第一次强制升级
        if (Singleton<PowerupLogic>.Instance.IsForceUpgradeRole)
        {
            TutorialDialogManager.m_pIns.ResetForceClick();

            Singleton<PowerupLogic>.Instance.IsForceUpgradeRole = false;
            GameRunningData.m_pIns.m_bIsTutorialUpgrade = false;
            OpenTween();
            if (FirstUpgrade)
            {
                SoundPlayerController.m_pIns.PlaySoundByName("Mum_", "Upgrade Again");
                TutorialDialogManager.m_pIns.TutorialDialogLogic(15);
            }
            else
            {
                SoundPlayerController.m_pIns.PlaySoundByName("Dad_", "Prop upgrade");
                TutorialDialogManager.m_pIns.TutorialDialogLogic(16);
            }
        }
            
    }


    /// <summary>
    /// 一键满级
    /// </summary>
    public void Invoke_UpgradeAllByOneClick()
    {
        SoundController.m_pIns.PlaySoundByName("Button");
        // With the tutorial on, the purchase is blocked during either forced step.
        if (TutorialManager.m_pIns.m_Enable)
        {
            if (Singleton<PowerupLogic>.Instance.IsForceUpgradeRole
                || Singleton<PowerupLogic>.Instance.IsForcePowerup)
                return;
        }

        // Nothing is bought until the player confirms; UpgradeAllByOneBack then starts the
        // purchase.
        PopPackageLogic.m_pIns.ShowSecConfirmTip(12.0f, "一键满级", UpgradeAllByOneBack, false);
    }
    public void UpgradeAllByOneBack()
    {
        PayManager.m_pIns.callPluginPurchase(
        PayType.Item15, null, null);
    }
    /// <summary>
    /// Takes the hero type from the caller rather than CurHeroType.
    /// </summary>
    public void UpgradeAllByOneClickSuccess(int _heroType)
    {
        levelUpSpecialEffect();
        upgradeView.ShowProInfo(_heroType);
        propertyViewManager.ShowProInfo(_heroType);
    }




    #region 

    /// <summary>
    /// 升级光效
    /// </summary>
    void levelUpSpecialEffect()
    {
        levelUpEffectRoot.SetActive(true);
        var eff1 = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_ROLELEVELUP);
        eff1.transform.parent = levelUpEffectRoot.transform;
        eff1.transform.localPosition = Vector3.zero;
        Destroy(eff1, 1.2f);


        var eff2 = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_ROLELEVELUP2);
        eff2.transform.parent = levelUpEffectRoot.transform;
        // The second effect sits one unit up and one forward from the root.
        eff2.transform.localPosition = new Vector3(0,1,1);
        Destroy(eff2, 1.0f);

        // Invoke looks the method up by its name, so renaming introduceAnim, ChangeDesc or
        // DestroyLevelUpEff stops them from running.
        Invoke("introduceAnim", 0.5f);
        Invoke("DestroyLevelUpEff", 2.0f);
    }
    public void DestroyLevelUpEff()
    {
        levelUpEffectRoot.SetActive(false);
        IntroduceAnim.gameObject.SetActive(false);
    }
    void introduceAnim()
    {
        IntroduceAnim.gameObject.SetActive(true);
        IntroduceAnim.Play();
        Invoke("ChangeDesc", 0.2f);
    }
    void ChangeDesc()
    {
        upgradeView.ShowSkillDescTxt(GameRunningData.m_pIns.CurHeroType);
    }
    #endregion

    #region Normal - public

    /// <summary>
    /// 绑定实时货币更新（绑定后永不解绑）
    /// </summary>
    /// <param name="_currencyInfoMap"></param>
    public void BindCurStatisticsInfoShow(IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> _currencyInfoMap)
    {
        TotalCoinsTxt.SetText(_currencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue);
        TotalGemsTxt.SetText(_currencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue);

        _currencyInfoMap[CURRENCY_TYPE.GOLD].OnCurrencyNumChange += (int _currencyValue) =>
        {
            TotalCoinsTxt.SetText(_currencyValue);
        };
        _currencyInfoMap[CURRENCY_TYPE.GEM].OnCurrencyNumChange += (int _currencyValue) =>
        {
            TotalGemsTxt.SetText(_currencyValue);
        };
    }

    #endregion

    #region 加金币（只在时间间断面板）
    public void Invoke_AddCoin()
    {
        if (TutorialManager.m_pIns.m_Enable)
        {
            if (Singleton<PowerupLogic>.Instance.IsForceUpgradeRole
                || Singleton<PowerupLogic>.Instance.IsForcePowerup)
                return;
        }

        // Opens the powerups panel on a single option and pushes this panel's name.
        UILogic.m_pIns.BringIn(PANEL_NAME.POWERUPS_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.UPGRADE_PANEL);
        PowerupsPanelLogic.m_pIns.InitShow();
        PowerupsPanelLogic.m_pIns.ShowOneOptionItem(OptionItem.Gold);
    }

    public void Invoke_AddCandy()
    {
        if (TutorialManager.m_pIns.m_Enable)
        {
            if (Singleton<PowerupLogic>.Instance.IsForceUpgradeRole
                || Singleton<PowerupLogic>.Instance.IsForcePowerup)
                return;
        }

        UILogic.m_pIns.BringIn(PANEL_NAME.POWERUPS_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.UPGRADE_PANEL);
        PowerupsPanelLogic.m_pIns.InitShow();
        PowerupsPanelLogic.m_pIns.ShowOneOptionItem(OptionItem.Candy);
    }
    #endregion

    #region 强制升级
    
    #region public

    /// <summary>
    /// 强制升级角色
    /// </summary>
    public void ForceUpgradeRole(bool _first)
    {
        // The flag set here is what Invoke_UpgradeNormal checks to finish the forced step.
        Singleton<PowerupLogic>.Instance.IsForceUpgradeRole = true;
        FirstUpgrade = _first;
        // The finger hint appears at a fixed UI position.
        TutorialDialogManager.m_pIns.ForceClick(new Vector3(127, 556, 0), "FingerAnim");
        // Every entry of this public array must be assigned; unlike the Awake loop, there is no
        // null check.
        for (int i = 0; i < ForceColseTween.Length; i++)
		{
            ForceColseTween[i].enabled = false;
		}
    }

    /// <summary>
    /// A different array from forceColseTweenArr; only this one is switched by the forced-upgrade
    /// steps.
    /// </summary>
    public UIPlayTween[] ForceColseTween;

    public void OpenTween()
    {
        for (int i = 0; i < ForceColseTween.Length; i++)
        {
            ForceColseTween[i].enabled = true;
        }
    }

    #endregion

    #region CALLBACK
    public void Invoke_Return()
    {
        // Returns to whichever panel UILogic brings back as the last one.
        UILogic.m_pIns.BringLastPanelIn();
    }
    #endregion


    #endregion
}
