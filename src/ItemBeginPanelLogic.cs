/*
 * Pre-run item panel. On Awake it becomes the static instance, hands its effect object to
 * MagicBoxManager and fits the background and currency widgets. Invoke_StartGame records the
 * lantern count, starts the run in PK or normal road mode and switches to the main panel. Each buy
 * handler charges through couldBuyIBItem, grants one item via ItemClassManager.GetItem and
 * refreshes its label. BindCurStatisticsInfoShow shows gold and gems and keeps them current
 * through change events.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ItemBeginPanelLogic : BaseWin
{
    [SerializeField]
    private GameObject goldObj;

    [SerializeField]
    private GameObject candyObj;

    [SerializeField]
    private UISprite BG;
    #region UnderlyingDatum

    public static ItemBeginPanelLogic m_pIns = null;

    /// <summary>
    /// Slot 0 is plane, 1 is more HP and 2 is dash; RefreshSurplusNumber and the buy handlers rely
    /// on that order.
    /// </summary>
    public UILabel[] SurplusNumber;

    public BeginItemInShop IBMoreHPInShop;
    public BeginItemInShop IBDashInShop;
    public BeginItemInShop IBPlaneInShop;

    public UILabel TotalCoinsTxt;

    public UILabel TotalGemsTxt;

    [SerializeField]
    private GameObject magicBoxEffect;

    #endregion

    #region Events & Delegates
    void Awake()
    {
        m_pIns = this;
        MagicBoxManager.m_pIns.SetMagicBoxEffect(magicBoxEffect);

        UIBackgroundFit.AdaptiveBG(BG);
        UIBackgroundFit.AdaptiveCoinGem(goldObj);
        UIBackgroundFit.AdaptiveCoinGem(candyObj);
    }

    public void Invoke_StartGame()
    {
        // Records the persistent lantern count, cast to int, at the moment the run starts.
        Singleton<LanternLogic>.Instance.curRuningLanternNums = (int)GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[StudyItemType.LANTERN].ItemCount;

        QinZiLogic.m_pIns.QinZiGameStart();

        // PK mode sets the road distance and lane-change count, then starts the role in PK.
        // Otherwise the lane-change setting is restored and any PK progress bar is reset for a
        // normal run.
        if (PKRunningLogic.m_pIns.BeInPKModel)
        {
            PKRunningLogic.m_pIns.SetRoadDistance();
            PKRunningLogic.m_pIns.SetRoadNum2Change();

            RoleControl.m_pIns.PKGameSet();
            RoleControl.m_pIns.PKGameStart();
        }
        else
        {
            PKRunningLogic.m_pIns.RestoreRoadNum2Change();

            if(PKProgressbar.m_pIns!=null)
            {
                PKProgressbar.m_pIns.NonePKInit();
            }
        }

        SoundPlayerController.m_pIns.FadeSoundByType(string.Empty);
        CameraController.m_pIns.CharacterPanelRoleResetCamera();
        GameUIController.m_pIns._invoke_StartGame();
        UILogic.m_pIns.BringIn(PANEL_NAME.MAIN_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.PAUSE_PANEL);
        CharacterManager.m_pIns.HideAll();
        MainPanelLogic.m_pIns.InitShow();
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void RefreshSurplusNumber()
    {
        SurplusNumber[0].SetText(ItemClassManager.m_pIns.GetItemSurplusNumber((int)GameLogicNew.ItemLogic.ItemType.IBPlane));
        SurplusNumber[1].SetText(ItemClassManager.m_pIns.GetItemSurplusNumber((int)GameLogicNew.ItemLogic.ItemType.IBMoreHP));
        SurplusNumber[2].SetText(ItemClassManager.m_pIns.GetItemSurplusNumber((int)GameLogicNew.ItemLogic.ItemType.IBDash));
    }

    public void Invoke_BuyIBPlane()
    {
        if (couldBuyIBItem((int)GameLogicNew.ItemLogic.ItemType.IBPlane))
        {
            // GetItem's result is not checked. The cap test inside couldBuyIBItem has already
            // ensured one more item fits before currency was spent.
            ItemClassManager.m_pIns.GetItem((int)GameLogicNew.ItemLogic.ItemType.IBPlane);
            SurplusNumber[0].SetText(ItemClassManager.m_pIns.GetItemSurplusNumber((int)GameLogicNew.ItemLogic.ItemType.IBPlane));
            CollectInfoManager.instance.FinishBuyItem("IBPlane");
        }
    }

    public void Invoke_BuyIBMoreHP()
    {
        if (couldBuyIBItem((int)GameLogicNew.ItemLogic.ItemType.IBMoreHP))
        {
            ItemClassManager.m_pIns.GetItem((int)GameLogicNew.ItemLogic.ItemType.IBMoreHP);
            SurplusNumber[1].SetText(ItemClassManager.m_pIns.GetItemSurplusNumber((int)GameLogicNew.ItemLogic.ItemType.IBMoreHP));
            CollectInfoManager.instance.FinishBuyItem("IBMoreHP");
        }
    }

    public void Invoke_BuyIBDash()
    {
        if (couldBuyIBItem((int)GameLogicNew.ItemLogic.ItemType.IBDash))
        {
            ItemClassManager.m_pIns.GetItem((int)GameLogicNew.ItemLogic.ItemType.IBDash);
            SurplusNumber[2].SetText(ItemClassManager.m_pIns.GetItemSurplusNumber((int)GameLogicNew.ItemLogic.ItemType.IBDash));
            CollectInfoManager.instance.FinishBuyItem("IBDash");
        }
    }

    /// <summary>
    /// Spends the currency as soon as the check passes; a count that the caller's GetItem would
    /// refuse at its maximum is refused first, so nothing is spent for it.
    /// </summary>
    private bool couldBuyIBItem(int _itemType, int _itemNum = 1)
    {
        // The price is looked up for _itemNum items before any check runs.
        CurrencyTypeValuePair[] _currencyNeed4Purchase = ItemClassManager.m_pIns.GetCurrencyNeed4Purchase(_itemType, _itemNum);

        // For example, with a cap of 5 and 5 already held, 5 + 1 > 5 refuses without spending.
        // With 4 held, 4 + 1 passes.
        if (ItemClassManager.m_pIns.GetItemSurplusNumber(_itemType) + _itemNum > ItemClassManager.ItemConfig.MAX_COUNT)
        {
            MyDebug.LogError("Item count has been Max!!");
            return false;
        }

        if (!GameRunningData.m_pIns.CurrencyInfoMap.IsCurrencyEnough(_currencyNeed4Purchase))
        {
            MyDebug.LogError("Currency Not Enough To Buy " + _itemNum + " Item(s)");
            SoundController.m_pIns.PlaySoundByName("Button");
            return false;
        }

        // Currency is taken here, before the caller's GetItem, so the caller must grant the item
        // whenever this returns true.
        GameRunningData.m_pIns.CurrencyInfoMap.UseCurrency(_currencyNeed4Purchase);
        SoundController.m_pIns.PlaySoundByName("GetProp");

        return true;
    }

    public void InitShow()
    {
        // Each shop button lays out its price, name and count, then the magic box settings are
        // shown.
        IBMoreHPInShop.Init();
        IBDashInShop.Init();
        IBPlaneInShop.Init();
        MagicBoxManager.m_pIns.ShowSetting();
    }

    public void BindCurStatisticsInfoShow(IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> _currencyInfoMap)
    {
        TotalCoinsTxt.SetText(_currencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue);

        TotalGemsTxt.SetText(_currencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue);

        // Handlers are added, not replaced, each time this method is called.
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

    #region Functions
    public void Invoke_AddCoin()
    {
        // Opens the powerups panel, pushes this panel and focuses the gold option; Invoke_AddCandy
        // does the same for candy.
        UILogic.m_pIns.BringIn(PANEL_NAME.POWERUPS_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.ITEMBEGIN_PANEL);
        PowerupsPanelLogic.m_pIns.InitShow();
        PowerupsPanelLogic.m_pIns.ShowOneOptionItem(OptionItem.Gold);
    }

    public void Invoke_AddCandy()
    {
        UILogic.m_pIns.BringIn(PANEL_NAME.POWERUPS_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.ITEMBEGIN_PANEL);
        PowerupsPanelLogic.m_pIns.InitShow();
        PowerupsPanelLogic.m_pIns.ShowOneOptionItem(OptionItem.Candy);
    }

    private void OnEnable()
    {
        // Labels are re-read from ItemClassManager whenever the panel is enabled.
        RefreshSurplusNumber();
    }

    public void Invoke_BringLastPanelIn()
    {
        UILogic.m_pIns.BringLastPanelIn();
    }

    /// <summary>
    /// 保作答版本开始游戏
    /// </summary>
    public void Invoke_PrewarAnswer()
    {
        MagicBoxManager.m_pIns.Invoke_RandomMB();
    }

    #endregion
}
