/*
 * Runs the lantern exchange screen, which has a clothes tab and a gift tab shown one at a time.
 * Awake binds each suit slot and gift slot to LanternLogic by its array index. Each OnEnable
 * returns to the clothes tab and rereads the lantern count and which slots are already used up.
 * Slots whose suit is unlocked, or whose one-time gift was claimed, are hidden and their grid is
 * repositioned. The three popup tips are registered through PopPackageLogic on first use and kept
 * in private fields for reuse.
 */
using System.Collections.Generic;
using UnityEngine;
using HeroType = GameLogicNew.RoleLogicNew.HeroType;

public class LanternShopPanelLogic : BaseWin
{
    #region Title
    public UILabel lanternNumText;
    [SerializeField]
    private UISprite BG;
    [SerializeField]
    private GameObject refreshRoot;
    #endregion

    #region OptionItem
    public GameObject[] OptionItems;
    public UISprite[] OptionCards;
    public GameObject[] OptionNamesLabel;
    public GameObject[] OptionNamesPic;
    #endregion

    #region Clothes
    public SuitItemInLanternShop[] SuitItemInLanternShop;
    
    [SerializeField]
    private UIGrid clothesGrid;
    private ExchangeClothSuccessTip _exchangeClothSuccessTipObj;

    //全部兑换完毕的处理
    public GameObject NewSuitIsMakeObj;
    #endregion

    #region Gift
    public GiftInLanternShop[] GiftItemInLanternShop;
    
    [SerializeField]
    private UIGrid giftGrid;
    #endregion

    #region ExchangeTip
    ExchangeAwardFailTip _exchangeFailTipObj = null;
    ExchangeAwardSuccessTip _exchangeAwardSuccessTipObj = null;
    #endregion

    private void Awake()
    {
        //Init
        for (int i = 0; i < SuitItemInLanternShop.Length; i++)
        {
            SuitItemInLanternShop[i].InitSuitShow(this, Singleton<LanternLogic>.Instance, i);
        }

        for (int i = 0; i < GiftItemInLanternShop.Length; i++)
        {
            GiftItemInLanternShop[i].InitGiftShow(this, Singleton<LanternLogic>.Instance, i);
        }

        UIBackgroundFit.AdaptiveBG(BG);

        // When the panel's position tween ends, the shared popup layer is refreshed against
        // refreshRoot.
        EventDelegate.Set(GetComponent<TweenPosition>().onFinished, delegate()
        {
            PopPackageLogic.m_pIns.CallBack_RefreshUI(refreshRoot);
        });
    }

    private void OnEnable()
    {
       Invoke_NewClothes();
       RefreshLanternNum();
       ClothesExchangeStateInit();
       GiftsExchangeStateInit();
    }

    //更新显示逻辑
    public void Invoke_NewClothes()
    {
        ShowOneOptionItem(LanTernOptionItems.NewClothes);
    }

    public void Invoke_SpringFestivalGift()
    {
        ShowOneOptionItem(LanTernOptionItems.SpringFestivalGift);
    }

    public void ShowOneOptionItem(LanTernOptionItems option)
    {
        // OptionItems, OptionNamesPic, OptionNamesLabel and OptionCards are parallel arrays
        // indexed by the option's integer value, so they must have equal length with one entry per
        // option used.
        for (int i = 0; i < OptionItems.Length; ++i)
        {
            OptionItems[i].SetActive(false);
            OptionNamesPic[i].SetActive(true);
            OptionNamesLabel[i].SetActive(false);
            OptionCards[i].spriteName = "UI_Down";
            OptionCards[i].gameObject.GetComponent<UIButton>().normalSprite = "UI_Down";
        }

        int idx = (int)option;
        OptionItems[idx].SetActive(true);
        OptionNamesPic[idx].SetActive(false);
        OptionNamesLabel[idx].SetActive(true);
        OptionCards[idx].spriteName = "UI_Up";
        OptionCards[idx].gameObject.GetComponent<UIButton>().normalSprite = "UI_Up";
        // Each switch starts the shown list from the same scroll position; the option object must
        // carry a UIScrollView with a vertical scroll bar.
        OptionItems[idx].gameObject.GetComponent<UIScrollView>().verticalScrollBar.value = 0;
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_Return()
    {
        UILogic.m_pIns.BringLastPanelIn();
    }

    ExchangeClothSuccessTip exchangeClothSuccessTipObj
    {
        get
        {
            if (null == _exchangeClothSuccessTipObj)
            {
                _exchangeClothSuccessTipObj = PopPackageLogic.m_pIns.RegistTip<ExchangeClothSuccessTip>("GetClothesSuccessPopTip");
            }
            return _exchangeClothSuccessTipObj;
        }
    }

    public void ClothesExchangeStateInit()
    {
        int alreadyUnlockClothesTimes = 0;
        for (int i = 0; i < SuitItemInLanternShop.Length; i++)
        {
            // RoleClothesMap is read by the same index, so it needs an entry for every suit slot;
            // slots hidden here are never reactivated by this method.
            if (Singleton<ChangeSuitManager>.Instance.RoleThisSuitIsUnlock(Singleton<LanternLogic>.Instance.RoleClothesMap[i].RoleNum, 
                    Singleton<LanternLogic>.Instance.RoleClothesMap[i].SuitNum))
            {
                SuitItemInLanternShop[i].gameObject.SetActive(false);
                alreadyUnlockClothesTimes++;
            }
        }
        clothesGrid.repositionNow = true;
        // The all-done marker shows only when every slot was hidden, for example when 4 of 4 suits
        // are unlocked.
        NewSuitIsMakeObj.SetActive(alreadyUnlockClothesTimes == SuitItemInLanternShop.Length);
    }

    //创建提示框
    ExchangeAwardFailTip exchangeFailTipObj
    {
        get
        {
            if (null == _exchangeFailTipObj)
            {
                _exchangeFailTipObj = PopPackageLogic.m_pIns.RegistTip<ExchangeAwardFailTip>("ExchangeFailTip");
            }
            return _exchangeFailTipObj;
        }
    }

    public void ShowExPanel()
    {
        exchangeFailTipObj.ShowExPanel();

    }

    ExchangeAwardSuccessTip exchangeAwardSuccessTipObj
    {
        get
        {
            if (null == _exchangeAwardSuccessTipObj)
            {
                _exchangeAwardSuccessTipObj = PopPackageLogic.m_pIns.RegistTip<ExchangeAwardSuccessTip>("ExchangeAwardSuccessTip");
                // Init(this) runs once, when the tip is first registered, so the tip keeps this
                // panel for later calls.
                _exchangeAwardSuccessTipObj.Init(this);
            }
            return _exchangeAwardSuccessTipObj;
        }
    }

    public void Bind(IDictionary<ChipType, int> _awardMap)
    {
        exchangeAwardSuccessTipObj.Bind(_awardMap);
    }

    public void Invoke_CloseExPanel()
    {
        // Each getter registers its tip if none exists yet, so closing may create tips that were
        // never opened.
        exchangeFailTipObj.Close();
        exchangeAwardSuccessTipObj.Close();
        exchangeClothSuccessTipObj.Close();
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void GiftsExchangeStateInit()
    {
        for (int i = 0; i < Singleton<LanternLogic>.Instance.ExOneTimesGift.Count; i++)
        {
            // The local key is Gifts plus the gift index, for example Gifts4. A stored 1 means
            // that one-time gift was already exchanged, and the same index picks the slot to hide.
            string giftType = "Gifts" + Singleton<LanternLogic>.Instance.ExOneTimesGift[i].ToString();
            if(LocalInfoLogic.m_pIns.GetInt(giftType, 0) == 1)
            {
                GiftItemInLanternShop[Singleton<LanternLogic>.Instance.ExOneTimesGift[i]].gameObject.SetActive(false);
            }
        }
        giftGrid.repositionNow = true;
    }

    public void RefreshLanternNum()
    {
        CharacterPanelLogic.m_pIns.RefeshExChangeNum();
        // After the character panel updates its own exchange figure, the label shows the
        // persistent LANTERN collection count.
        lanternNumText.SetText(GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[StudyItemType.LANTERN].ItemCount);
    }

    public void Invoke_GetLantern()
    {
        Singleton<WebView>.Instance.OpenUrl(RoleControl.m_pIns.LanternActivityUrl);
    }
}
