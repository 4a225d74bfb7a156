/*
 * Popup for unlocking a hero with gold or gems. OnEnter reads the unlock cost and fills the cost
 * and chip labels, then chooses one of three routes: confirm buttons when the player can pay, an
 * in-app purchase offer when they cannot, or a direct unlock. Invoke_LockRoleByCurrency,
 * Invoke_IAPBuy and OnExit handle the buttons. The buyRoleIAP flag links these calls: it is set on
 * the purchase route and cleared by OnExit, and while it is set OnEnter skips the confirm route.
 * The 360-named methods start fixed purchases and swap button layouts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameLogicNew;
using System;

public class UnLockCharacterWin : BaseWin,I360SDKLayout {

    /// <summary>
    /// The getter loads the panel only when no instance is stored. Because only Awake assigns
    /// _pInstance, it still returns null unless that load ran Awake.
    /// </summary>
    public static UnLockCharacterWin m_pInstance
    {
        get
        {
            if (_pInstance == null)
            {
                UILogic.m_pIns.LoadPanel("Pop_Handnew");
            }
            return _pInstance;
        }
        private set
        {
            _pInstance = value;
        }
    }
    static UnLockCharacterWin _pInstance = null;

    #region UI
    //Apppurchase
    public GameObject IAPDecaPar;
    public GameObject BuyBtn;
    public GameObject BuyCancelBtn;
    //currency
    public GameObject ComfirmBtn;
    public GameObject ConfirmCancelBtn;
    public GameObject GemSpr;
    public GameObject GoldSpr;

    public UILabel TipInfoLabel;            // 提示信息
    public UILabel BuyPriceLabel;           //价格标签

    public UISprite RoleIconSprite;
    public UILabel BuyRoleNameLabel;        //解锁角色姓名
    public UILabel UnlockCostLabel;         //解锁消耗
    public UILabel CurRoleChipNumLabel;     //当前持有角色碎片数量标签
    public UILabel NeedRoleChipNumLabel;    //之前角色所需碎片数量标签

    public TweenScale PopTween;             //弹出tween

    #endregion


    #region 私有变量
    public CURRENCY_TYPE cType;                //当前需要货币类型

    int m_nNeedCurrency;                //解锁需要的货币量(金币,钻石)

    string m_sCurrencyType;             //当前购买的货币类型（"棒棒糖"还是"金币"）

    int m_nCostNum;                     //购买的货币量(钻石)

    float m_fCostPrice;                 //购买的货币价钱(money)

    string m_curBuyRoleName;            // 当前角色的名字

    int m_CurRoleChipNum;               //当前角色的碎片数量

    int m_NeedChipNum;                  //解锁角色需要的碎片数量

    /// <summary>
    /// Cast to PayType when a purchase is made; set by the shortfall tiers in OnEnter.
    /// </summary>
    int m_nCurBuyIAPIndex;

    /// <summary>
    /// Hero chosen in the last OnEnter; Invoke_LockRoleByCurrency unlocks this one.
    /// </summary>
    public int curBuyRoleIndex = -1;    // 当前的角色序列号

    public bool buyRoleIAP = false;

    public bool gameBuyRole = false;

    public int gameBuyRoleIndex = -1;

    /// <summary>
    /// True when the gems held already cover the gems needed to exchange for the missing gold.
    /// </summary>
    bool enoughToEx;             //透支够兑换的

    /// <summary>
    /// Set for gold costs; Invoke_IAPBuy uses it to choose exchange over a direct gem purchase.
    /// </summary>
    bool needExchange;           //需要透支兑换角色
    #endregion

    #region piublic
    /// <summary>
    /// Set only on the buy-candy-then-exchange route in Invoke_IAPBuy.
    /// </summary>
    public bool BuyCandyExchangRole;   //购买棒棒糖后是否兑换角色

    public IDictionary<int, string> ChipTypeNameMap;
    public IDictionary<StudyItemType, string> StudyItemTypeNameMap;

    #endregion



    #region 360
    #region UI
    public UIButton PurchaseBtn4360;
    public GameObject PurchaseBtn4Common;
    #endregion
    private bool beIn360Mode = false;
    #endregion

    /// <summary>
    /// Both maps are keyed by the hero or chip type. A hero missing from them throws
    /// KeyNotFoundException in OnEnter.
    /// </summary>
    public UnLockCharacterWin()
    {
        ChipTypeNameMap = new Dictionary<int, string>() 
        {
            {GameLogicNew.RoleLogicNew.HeroType.Sugar,"Fragment_Mianhuatang"},
            {GameLogicNew.RoleLogicNew.HeroType.MeiXian,"Fragment_Meixian"},
            {GameLogicNew.RoleLogicNew.HeroType.BHFather,"Fragment_Dad"},
            {GameLogicNew.RoleLogicNew.HeroType.BHMother,"Fragment_Mum"},
            {GameLogicNew.RoleLogicNew.HeroType.XiaoMing,"Fragment_Xiaoming"},
            {GameLogicNew.RoleLogicNew.HeroType.Panada,"Fragment_Panda"}
        };

        StudyItemTypeNameMap = new Dictionary<StudyItemType, string>() 
        {
            {StudyItemType.SugarChip,"棉花糖"},
            {StudyItemType.MeiXianChip,"美仙老师"},
            {StudyItemType.FatherChip,"小头爸爸"},
            {StudyItemType.MotherChip,"围裙妈妈"},
            {StudyItemType.XiaoMingChip,"小明"},
            {StudyItemType.PanadaChip,"熊猫嘟嘟"}
        };
    }

    void Awake()
    {
        m_pInstance = this;
    }

    #region 

    /// <summary>
    /// InitPos shows the purchase panel and buy buttons; the panel is hidden again below, so after
    /// this call only the buy buttons are visible. Both currency icons are hidden until OnEnter
    /// picks one.
    /// </summary>
    void someInit()
    {
        InitPos();
        gameBuyRole = false;
        gameBuyRoleIndex = -1;

        gameObject.SetActive(true);
        PopTween.ResetToBeginning();
        PopTween.PlayForward();

        //popTween
        gameObject.GetComponent<TweenPosition>().PlayForward();
        SoundController.m_pIns.PlaySoundByName("Button");

        //close IAP panel
        IAPDecaPar.SetActive(false);

        //display currency spr
        GemSpr.SetActive(false);
        GoldSpr.SetActive(false);
    }

    /// <summary>
    /// 进入UI
    /// </summary>
    /// <param name="_roleType">角色类型</param>
    public void OnEnter(int _roleType)
    {
        // This hero bypasses the unlock window and shows a package popup.
        if (_roleType == GameLogicNew.RoleLogicNew.HeroType.IronFaceMan)
        {
            PopPackageLogic.m_pIns.ShowIconFacePackage();
            return;
        }
        curBuyRoleIndex = _roleType;
        SuitCharacterPanel.m_pInstance.SwitchRole(_roleType);
        someInit();

        CurrencyTypeValuePair[] _needs = GameRunningData.m_pIns.ComputeUnlockNeed(_roleType);
        // Only the last pair is kept. If the array is empty, the type and amount from the previous
        // call remain.
        foreach (CurrencyTypeValuePair _needCurrency in _needs)
        {
            cType = _needCurrency.CurrencyType;
            m_nNeedCurrency = (int)_needCurrency.CurrencyValue;
        }

        #region UI renew

        if (cType.Equals(CURRENCY_TYPE.GEM))
        {
            GemSpr.SetActive(true);
        }
        else
        {
            GoldSpr.SetActive(true);
        }

        UnlockCostLabel.SetText(m_nNeedCurrency);

        // Shortfall in the cost currency, negative when the player can pay. Example: cost 300,
        // held 120, gives 180.
        int _currencyCalculateToIAP = m_nNeedCurrency - (int)GameRunningData.m_pIns.CurrencyInfoMap[cType].CurrencyValue;

        #region UI chip renewer

        StudyItemType _chipType = ChipManager.m_pIns.ConfigInfo.ConfigInfoMap[_roleType].ChipNeedInfo.CType;

        m_curBuyRoleName = StudyItemTypeNameMap[_chipType];

        RoleIconSprite.spriteName = ChipTypeNameMap[_roleType];

        m_CurRoleChipNum = (int)GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[_chipType].ItemCount;
        m_NeedChipNum = ChipManager.m_pIns.ConfigInfo.ConfigInfoMap[_roleType].ChipNeedInfo.CCount;

        CurRoleChipNumLabel.SetText(m_CurRoleChipNum);
        NeedRoleChipNumLabel.SetText("/" + m_NeedChipNum);

        int _leftChipNum = m_NeedChipNum - m_CurRoleChipNum;

        BuyRoleNameLabel.SetText("还需" + _leftChipNum + "个碎片才能解锁" + m_curBuyRoleName);

        #endregion

        #endregion

        int _currencyValue = (int)GameRunningData.m_pIns.CurrencyInfoMap[cType].CurrencyValue;

        // Enough currency with no purchase in progress: show the confirm buttons and leave the
        // unlock to Invoke_LockRoleByCurrency.
        if (buyRoleIAP == false && _currencyValue >= m_nNeedCurrency)
        {
            canLockRolePos();
            return;
        }

        #region IAP variables

        if (cType.Equals(CURRENCY_TYPE.GEM))
        {
            needExchange = false;

            m_sCurrencyType = "棒棒糖";
            // Gem shortfall tiers: up to 20 gives a 20-candy pack for 5, 21–100 gives 100 for 15,
            // 101–150 gives 150 for 20, and anything larger the 250 pack for 30. Example: a
            // shortfall of 120 picks 150 for 20. A negative shortfall falls in the first tier.
            if (_currencyCalculateToIAP <= 20)
            {
                m_nCostNum = 20;
                m_fCostPrice = 5.0f;
                m_nCurBuyIAPIndex = 9;
            }
            else if (_currencyCalculateToIAP > 20 && _currencyCalculateToIAP <= 100)
            {
                m_nCostNum = 100;
                m_fCostPrice = 15.0f;
                m_nCurBuyIAPIndex = 10;
            }
            else if (_currencyCalculateToIAP > 100 && _currencyCalculateToIAP <= 150)
            {
                m_nCostNum = 150;
                m_fCostPrice = 20.0f;
                m_nCurBuyIAPIndex = 11;
            }
            else
            {
                m_nCostNum = 250;
                m_fCostPrice = 30.0f;
                m_nCurBuyIAPIndex = 17;
            }

        }
        else
        {
            needExchange = true;
            // For gold, the gold shortfall becomes a gem cost and an exchange amount. curNeeds is
            // how many of those gems are still missing.
            int needGem = PopPackageLogic.m_pIns.GetNeedGems(_currencyCalculateToIAP);

            int exchangeCoins = PopPackageLogic.m_pIns.GetExchangeCoins(_currencyCalculateToIAP);
            int curNeeds = (int)(needGem - GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue);
            if (ExMethod.IsCurrencyEnoughNoPop(GameRunningData.m_pIns.CurrencyInfoMap, new CurrencyTypeValuePair[] { new CurrencyTypeValuePair(CURRENCY_TYPE.GEM, needGem) }))
            {
                TipInfoLabel.SetText("金币不足，使用" + needGem + "棒棒糖兑换" + exchangeCoins + "金币");
                BuyPriceLabel.SetText(string.Empty);
                enoughToEx = true;
            }
            else
            {

                int price = 0;
                int purch = 0;
                // Same tiers as the gem branch, applied to the missing gems.
                if (curNeeds <= 20)
                {
                    price = 5;
                    purch = 20;
                    m_nCurBuyIAPIndex = 9;

                }
                else if (curNeeds > 20 && curNeeds <= 100)
                {
                    price = 15;
                    purch = 100;
                    m_nCurBuyIAPIndex = 10;

                }
                else if (curNeeds > 100 && curNeeds <= 150)
                {
                    price = 20;
                    purch = 150;
                    m_nCurBuyIAPIndex = 11;

                }
                else
                {
                    price = 30;
                    purch = 250;
                    m_nCurBuyIAPIndex = 17;
                }
                TipInfoLabel.SetText("金币不足，是否购买" + purch + "棒棒糖，并兑换" + exchangeCoins + "金币");
                BuyPriceLabel.SetText("仅需" + price + "元");
                enoughToEx = false;
            }
        }


        #endregion

        // Stays set until OnExit, so a later OnEnter skips the confirm route and rechecks here
        // instead.
        buyRoleIAP = true;
        #region 判断是否支持IAP

        if (_needs == null)
        {
            return;
        }
        // On a shortfall the purchase panel opens. Otherwise, for example when OnEnter runs again
        // after a purchase, the hero is unlocked with no confirm step.
        if (ExMethod.IsCurrencyEnoughForDT(GameRunningData.m_pIns.CurrencyInfoMap, _needs) == false)
        {
            IAPDecaPar.SetActive(true);
            // Gold tips were already written in the exchange branch, so only the gem case sets the
            // text here.
            if (cType.Equals(CURRENCY_TYPE.GEM))
            {
                TipInfoLabel.SetText(m_sCurrencyType + "不足,是否购买" + m_nCostNum + m_sCurrencyType + "?");
                BuyPriceLabel.SetText("仅需" + m_fCostPrice + "元");
            }


        }
        #endregion

        #region 否则直接解锁角色
        else
        {
            gameObject.SetActive(false);
            //扣除足够的货币
            ExMethod.UseCurrency(GameRunningData.m_pIns.CurrencyInfoMap, _needs);

            //Caching character

            if (UILogic.m_pIns.CurPanelName == PANEL_NAME.CHARACTER_PANEL)
            {
                // On the character panel the hero is also made active and recorded as unlocked.
                // Elsewhere the unlock is kept in gameBuyRole and gameBuyRoleIndex, which someInit
                // resets.
                GameRunningData.m_pIns.LoadedHeroInfoMap[_roleType].RoleRunningInfoObj.ChangeState(HERO_STATE.ACTIVE);
                GameRunningData.m_pIns.ActiveHero(_roleType);
                PopPackageLogic.m_pIns.HandRoleSucesss(_roleType);
                CollectInfoManager.instance.UnlockRole(_roleType);
            }
            else
            {
                GameRunningData.m_pIns.LoadedHeroInfoMap[_roleType].RoleRunningInfoObj.ChangeState(HERO_STATE.ACTIVE);
                PopPackageLogic.m_pIns.HandRoleSucesss(_roleType);
                gameBuyRole = true;
                gameBuyRoleIndex = _roleType;
            }

            if (UILogic.m_pIns.CurPanelName != PANEL_NAME.CHARACTER_PANEL)
            {
                MainPanelLogic.m_pIns.RefreshLockBtn();
            }

        }
        #endregion

        //更新所有角色按钮 new（textTip逻辑） 
        CharacterPanelLogic.m_pIns.UpdateAllHeroBtn();
    }

    /// <summary>
    /// 调用IAP 升级奖励(回调函数要进行播报判断)
    /// </summary>
    public void IAPBuyBack()
    {
        // Passed as the confirm callback from Invoke_IAPBuy; it buys the pack chosen by OnEnter.
        buyRoleIAP = true;
        PayManager.m_pIns.callPluginPurchase((PayType)m_nCurBuyIAPIndex, null, null);
    }

    /// <summary>
    /// 解锁IAP按钮调用函数
    /// </summary>
    public void Invoke_IAPBuy()
    {
        // Three routes: confirm a gem pack purchase, exchange held gems for gold, or buy a candy
        // pack and then exchange. The window closes in every route.
        if (!needExchange)
        {
            PopPackageLogic.m_pIns.ShowSecConfirmTip((int)m_fCostPrice, m_nCostNum + "棒棒糖", IAPBuyBack, false);

        }
        else
        {
            if (enoughToEx)
            {
                SuitCharacterPanel.m_pInstance.Buy2ExchangeRole = true;
                PopPackageLogic.m_pIns.Invoke_GemExCoin();
            }
            else
            {
                SuitCharacterPanel.m_pInstance.Buy2ExchangeRole = true;
                BuyCandyExchangRole = true;
                PopPackageLogic.m_pIns.GetMoreCoinCandyYES((PayType)m_nCurBuyIAPIndex);
            }
        }
        gameObject.SetActive(false);
        SoundController.m_pIns.PlaySoundByName("Button");

    }

    public void OnExit()
    {
        // Clearing the flag lets the next OnEnter show the confirm route again.
        buyRoleIAP = false;
        gameObject.SetActive(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    #region window pos init
    /// <summary>
    /// 位置初始化
    /// </summary> 
    void InitPos()
    {
        // Purchase layout; canLockRolePos shows the opposite set of buttons.
        IAPDecaPar.SetActive(true);
        BuyBtn.SetActive(true);
        BuyCancelBtn.SetActive(true);

        ComfirmBtn.SetActive(false);
        ConfirmCancelBtn.SetActive(false);

    }
    void canLockRolePos()
    {
        IAPDecaPar.SetActive(false);
        BuyBtn.SetActive(false);
        BuyCancelBtn.SetActive(false);

        ComfirmBtn.SetActive(true);
        ConfirmCancelBtn.SetActive(true);
    }
    #endregion

    /// <summary>
    /// 解锁角色调用函数
    /// </summary>
    public void Invoke_LockRoleByCurrency()
    {
        gameObject.SetActive(false);

        //解锁角色
        CurrencyTypeValuePair[] needs = GameRunningData.m_pIns.ComputeUnlockNeed(curBuyRoleIndex);
        ExMethod.UseCurrency(GameRunningData.m_pIns.CurrencyInfoMap, needs);

        //Caching character
        GameRunningData.m_pIns.LoadedHeroInfoMap[curBuyRoleIndex].RoleRunningInfoObj.ChangeState(HERO_STATE.ACTIVE);
        PopPackageLogic.m_pIns.HandRoleSucesss(curBuyRoleIndex);
        CollectInfoManager.instance.UnlockRole(curBuyRoleIndex);
        //判断当前panel，做出响应选择
        if (UILogic.m_pIns.CurPanelName != PANEL_NAME.CHARACTER_PANEL)
        {
            MainPanelLogic.m_pIns.RefreshLockBtn();
        }
        else
        {
            GameRunningData.m_pIns.ActiveHero(curBuyRoleIndex);
        }

        //更新所有角色按钮 new（textTip逻辑） 
        CharacterPanelLogic.m_pIns.UpdateAllHeroBtn();

    }

    #endregion

    #region 360

    public void SwitchIn360Mode(bool _beIn360Mode)
    { 
        // The flag is only stored here.
        beIn360Mode = _beIn360Mode;

        if(_beIn360Mode)
        {
            Debug.LogError("win>>>360Sdk");
        }
    }

    public void Invoke_IAPBuy_360_Gem()
    {

        Debug.LogError("gem");
        buyRoleIAP = true;
        gameObject.SetActive(false);
        // These handlers use fixed PayType values instead of the tier chosen in OnEnter.
        PayManager.m_pIns.callPluginPurchase(PayType.Item17, null, null);
        SoundController.m_pIns.PlaySoundByName("Button");
    }
    public void Invoke_IAPBuy_360_Coin()
    {

        Debug.LogError("Coin");
        buyRoleIAP = true;
        gameObject.SetActive(false);
        PayManager.m_pIns.callPluginPurchase(PayType.Item16, null, null);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    #endregion
    #region 360 Adapter
    void CommonPos()
    {
        // Centres the common purchase button and hides the alternate one; Have360SDKPos shifts it
        // aside and shows both.
        PurchaseBtn4Common.transform.localPosition = new Vector3(0, -180, 0);
        PurchaseBtn4360.gameObject.SetActive(false);
    }
    void Have360SDKPos()
    {
        PurchaseBtn4Common.transform.localPosition = new Vector3(107.0f, -174.1394f, 0);
        PurchaseBtn4360.gameObject.SetActive(true);
    }
    #endregion

}
