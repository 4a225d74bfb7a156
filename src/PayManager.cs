/*
 * Handles the game's purchases: UI entry points either grant rewards directly when debugMode is
 * set, or pass the pay type to the PGIAPManager plugin, whose success callback switches on the
 * returned pay type and credits coins, gems, items, heroes, suits or VIP. Rewards come from two
 * tables: PurchaseConfigMap for multi-item packages and ShopItemMap for single currency packs, and
 * AcceptPurchaseItem looks a pay type up in them in that order. One-time flags such as FirstBuyGem
 * and FirstBuyRelive are stored through LocalInfoLogic, and the class calls into many other
 * singletons that must already exist.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using GameLogicNew.ItemLogic;

using LitJson;

public class PayManager : MonoBehaviour
{
    /// <summary>
    /// Static access point set in Awake; if several PayManager components wake, the last one to run
    /// Awake is the one other code reaches.
    /// </summary>
    public static PayManager m_pIns;

    /// <summary>
    /// When true, the Invoke_ methods that check it skip the plugin and call the matching Success
    /// method or reward path at once, so rewards can be tested without a store.
    /// </summary>
    [SerializeField]
    private bool debugMode;
    /// <summary>
    /// Set to true by callbackPurchaseCurrencySuccess before it credits the pack, and nothing in
    /// this class sets it back to false. Once a currency purchase has happened, the gem doubling in
    /// AcceptPurchaseItem depends only on the FirstBuyGem flag.
    /// </summary>
    public bool purchaseSuccess = false;

    /// <summary>
    /// Pay types checked by IsAllItemsRestored, each against a persisted "Restored" + name key.
    /// </summary>
    private PayType[] _restoreItems = { PayType.Item12, PayType.Item21, PayType.Item30, PayType.Item31, PayType.Item32, PayType.Item33 };
    /// <summary>
    /// Pseudo item ids for the two currencies. AcceptPurchaseItem compares against them before
    /// treating a key as an ItemType id, so they must not equal any real item id.
    /// </summary>
    public static readonly int CoinID = 10000;
    public static readonly int GemID = 20000;
    /// <summary>
    /// Package contents: each pay type maps item or currency id to amount. For example, Item2
    /// grants 800 coins plus one each of IPDash, IPHealHP and IPShield, and these are credited one
    /// pair at a time by AcceptPurchaseItem.
    /// </summary>
    public readonly IDictionary<PayType, IDictionary<int, int>> PurchaseConfigMap = new Dictionary<PayType, IDictionary<int, int>>
    {
        { PayType.Item1, new Dictionary<int, int>{ { ItemType.IPDash, 1 }, { ItemType.IPShield, 1 } } }, 
        { PayType.Item2, new Dictionary<int, int>{ { CoinID, 800 }, { ItemType.IPDash, 1 }, { ItemType.IPHealHP, 1 }, { ItemType.IPShield, 1 } } }, 
        { PayType.Item3, new Dictionary<int, int>{ { CoinID, 8000 }, { GemID, 15 }, { ItemType.IBDash, 1 }, { ItemType.IBMoreHP, 1 }, { ItemType.IBPlane, 1 } } }, 
        { PayType.Item4, new Dictionary<int, int>{ { CoinID, 45000 }, { GemID, 80 }, { ItemType.IPDash, 3 }, { ItemType.IPHealHP, 3 }, { ItemType.IPShield, 3 } } }, 
        { PayType.Item5, new Dictionary<int, int>{ { CoinID, 30000 }, { GemID, 100 }} },
        { PayType.Item12, new Dictionary<int, int>{ { GemID, 50 }, { ItemType.IBDash, 3 }, { ItemType.IBMoreHP, 3 }, { ItemType.IBPlane, 3 } } }, 
        { PayType.Item18, new Dictionary<int, int>{ { CoinID, 45000 }, { GemID, 80 }, { ItemType.IPDash, 3 }, { ItemType.IPHealHP, 3 }, { ItemType.IPShield, 3 } } },
        { PayType.Item30, new Dictionary<int, int>{ { CoinID, 3000 }, { ItemType.IBDash, 2 }, { ItemType.IBMoreHP, 2 }, { ItemType.IBPlane, 2 } } }, 
        { PayType.Item31, new Dictionary<int, int>{ { CoinID, 30000 }, { GemID, 100 } } },
        { PayType.Item32, new Dictionary<int, int>{ { GemID, 10 }, { CoinID, 3000 }, { ItemType.IBDash, 1 }, { ItemType.IBMoreHP, 1 }, { ItemType.IBPlane, 1 } } }
    };

    /// <summary>
    /// Single-currency packs: each pay type maps to one (currency id, amount) pair. The amount is
    /// both what is credited and what ShowSuccessBuy displays. AcceptPurchaseItem checks this map
    /// before PurchaseConfigMap.
    /// </summary>
    public readonly IDictionary<PayType, KeyValuePair<int, int>> ShopItemMap = new Dictionary<PayType, KeyValuePair<int, int>>
    {
        { PayType.Item6, new KeyValuePair<int, int>(CoinID, 5000) }, 
        { PayType.Item7, new KeyValuePair<int, int>(CoinID, 18000) }, 
        { PayType.Item8, new KeyValuePair<int, int>(CoinID, 45000) }, 
        { PayType.Item9, new KeyValuePair<int, int>(GemID, 20) }, 
        { PayType.Item10, new KeyValuePair<int, int>(GemID, 100) }, 
        { PayType.Item11, new KeyValuePair<int, int>(GemID, 150) }, 
        { PayType.Item16, new KeyValuePair<int, int>(CoinID, 45000) }, 
        { PayType.Item17, new KeyValuePair<int, int>(GemID, 250) }, 
        { PayType.Item22, new KeyValuePair<int, int>(CoinID, 80000) }, 
        { PayType.Item23, new KeyValuePair<int, int>(GemID, 250) },
    };

    /// <summary>
    /// Backing field for the lazily registered specialOfferPackageTipObj property; use the
    /// property, not this field.
    /// </summary>
    private SpecialOfferPackageTip _specialOfferPackageTipObj;

    void Awake()
    {
        m_pIns = this;
    }

    /// <summary>
    /// Free package: there is no plugin call in either mode, so rewards are granted straight away.
    /// </summary>
    public void Invoke_BuyFreePackage()
    {
        SuccessBuyFreePackage();
        SoundController.m_pIns.PlaySoundByName("GetProp");
    }

    /// <summary>
    /// With no callback while the main panel is showing, the method calls itself with the resurrect
    /// continuation. That second call has a non-null callback, so it goes to
    /// callPluginPurchase(Item2) and the player continues the run once the package is granted.
    /// </summary>
    public void Invoke_BuySpecialOfferPackage(Action _callBack = null)
    {
        // Debug mode always replaces the callback with the resurrect continuation when the main
        // panel is current, even if the caller passed one.
        if (debugMode)
        {
            if (UILogic.m_pIns.CurPanelName == PANEL_NAME.MAIN_PANEL)
                _callBack = MainPanelLogic.m_pIns.Invoke_ResurrectYesGoOn;

            SuccessBuySpecialOfferPackage(_callBack);
            SoundController.m_pIns.PlaySoundByName("GetProp");
        }
        else
        {
            if (null == _callBack && UILogic.m_pIns.CurPanelName == PANEL_NAME.MAIN_PANEL)
                Invoke_BuySpecialOfferPackage(MainPanelLogic.m_pIns.Invoke_ResurrectYesGoOn);
            else
                callPluginPurchase(PayType.Item2, _callBack);
        }
    }

    /// <summary>
    /// The debug branch plays the reward sound; the store branch plays only the button sound,
    /// because the reward sound comes later from the plugin's success path.
    /// </summary>
    public void Invoke_BuyOverValuePackage()
    {
        if (debugMode)
        {
            SuccessBuyOverValuePackage();
            SoundController.m_pIns.PlaySoundByName("GetProp");
        }
        else
        {
            SoundController.m_pIns.PlaySoundByName("Button");
            callPluginPurchase(PayType.Item3);
        }
    }

    /// <summary>
    /// Store path uses Item4. The debug path gives the same rewards through SuccessBuySuperPackage.
    /// </summary>
    public void Invoke_BuySuperPackage()
    {
        if (debugMode)
        {
            SuccessBuySuperPackage();
            SoundController.m_pIns.PlaySoundByName("GetProp");
        }
        else
        {
            SoundController.m_pIns.PlaySoundByName("Button");
            callPluginPurchase(PayType.Item4);
        }
    }

    /// <summary>
    /// Store path uses Item5, whose plugin success case, like SuccessBuyMonthPackage, only calls
    /// GetMonthPackage and does not pass the PurchaseConfigMap entry to AcceptPurchaseItem.
    /// </summary>
    public void Invoke_BuyMonthPackage()
    {
        if (debugMode)
        {
            SuccessBuyMonthPackage();
            SoundController.m_pIns.PlaySoundByName("GetProp");
        }
        else
        {
            SoundController.m_pIns.PlaySoundByName("Button");
            callPluginPurchase(PayType.Item5);
        }
    }

    /// <summary>
    /// Grants the Item1 contents, then hides the finish-panel package and closes the free package
    /// popup.
    /// </summary>
    public void SuccessBuyFreePackage()
    {
        AcceptPurchaseItem(PayType.Item1);
        FinishPanelLogic.m_pIns.HidePackage();
        PopPackageLogic.m_pIns.Invoke_CloseFreePackage();
    }

    /// <summary>
    /// Credits Item2 and hands the optional continuation to the special offer tip, which decides
    /// when to run it.
    /// </summary>
    public void SuccessBuySpecialOfferPackage(Action _callBack = null)
    {
        AcceptPurchaseItem(PayType.Item2);
        specialOfferPackageTipObj.GetSpecialOfferPackage(_callBack);
    }

    public void SuccessBuyOverValuePackage()
    {
        AcceptPurchaseItem(PayType.Item3);
        PopPackageLogic.m_pIns.GetOverValuePackage();
    }

    public void SuccessBuySuperPackage()
    {
        AcceptPurchaseItem(PayType.Item4);
        PopPackageLogic.m_pIns.GetSuperPackage();
    }

    public void SuccessBuyMonthPackage()
    {
        PopPackageLogic.m_pIns.GetMonthPackage();
    }

    /// <summary>
    /// The coin and candy buttons below differ only in the pay type they pass. The ShopItemMap
    /// entry decides the currency and amount.
    /// </summary>
    public void Invoke_BuyCoin1()
    {
        purchaseCurrency(PayType.Item6);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_BuyCoin2()
    {
        purchaseCurrency(PayType.Item7);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_BuyCoin3()
    {
        purchaseCurrency(PayType.Item8);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_BuyCoin4()
    {
        purchaseCurrency(PayType.Item22);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_BuyCandy1()
    {
        purchaseCurrency(PayType.Item9);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_BuyCandy2()
    {
        purchaseCurrency(PayType.Item10);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_BuyCandy3()
    {
        purchaseCurrency(PayType.Item11);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    /// <summary>
    /// _callBack runs after a successful purchase. _callBack4Pop is stored on PopPackageLogic by
    /// the success handler. The first-buy double tip is hidden as soon as the purchase starts,
    /// whatever its outcome.
    /// </summary>
    public void Invoke_BuyCandy4(Action _callBack = null, Action _callBack4Pop = null)
    {
        purchaseCurrency(PayType.Item23, _callBack, _callBack4Pop);
        SoundController.m_pIns.PlaySoundByName("Button");
        PowerupsPanelLogic.m_pIns.SetFirstBuyGemDoubleTipShow(false);
    }

    public void Invoke_BuyCandy4360()
    {
        purchaseCurrency(PayType.Item17);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    /// <summary>
    /// Store path uses Item18, whose entry in PurchaseConfigMap has the same contents as Item4, so
    /// the debug path can reuse SuccessBuySuperPackage.
    /// </summary>
    public void Invoke_BuySuperPackage4360()
    {
        if (debugMode)
        {
            SuccessBuySuperPackage();
            SoundController.m_pIns.PlaySoundByName("GetProp");
        }
        else
        {
            SoundController.m_pIns.PlaySoundByName("Button");
            callPluginPurchase(PayType.Item18);
        }
    }

    /// <summary>
    /// Item16 is sent only through the plugin; there is no debug shortcut here.
    /// </summary>
    public void Invoke_BuyAllHeroPackage4360()
    {
        callPluginPurchase(PayType.Item16);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    /// <summary>
    /// In debug mode the caller's callback runs before the currency is credited, and _callBack4Pop
    /// is dropped. In store mode both go to callPluginPurchase and are used only on success.
    /// </summary>
    private void purchaseCurrency(PayType _payType, Action _callBack = null, Action _callBack4Pop = null)
    {
        if (debugMode)
        {
            if (null != _callBack)
                _callBack();

            callbackPurchaseCurrencySuccess(_payType);
        }
        else
            callPluginPurchase(_payType, _callBack, _callBack4Pop);
    }

    /// <summary>
    /// Shared success path for currency packs. The pay type must be in ShopItemMap, because the
    /// indexer lookups below throw for a missing key.
    /// </summary>
    private void callbackPurchaseCurrencySuccess(PayType _payType)
    {
        // Set before crediting so AcceptPurchaseItem can apply the first-gem-purchase doubling to
        // this pack.
        purchaseSuccess = true;

        AcceptPurchaseItem(_payType);

        int _type = ShopItemMap[_payType].Key;

        CharacterPanelLogic.m_pIns.ShowCouldUpdateNumber();

        if (_type == CoinID)
        {
            // The popup index is the enum's integer value minus 6, so Item6, Item7 and Item8 give
            // consecutive slots if their values are consecutive. Item22 is fixed at slot 3 and
            // Item16 at slot 2.
            int _buyIdx = _payType == PayType.Item22 ? 3 : (int)_payType - 6;

            if (_payType == PayType.Item16)
                _buyIdx = 2;

            PopPackageLogic.m_pIns.ShowSuccessBuy(CURRENCY_TYPE.GOLD, ShopItemMap[_payType].Value, _buyIdx);
        }
        else if (_type == GemID)
        {
            // Same scheme for gems, offset by 9 from the enum value. Item23 and Item17 both show
            // in slot 3.
            int _buyIdx = _payType == PayType.Item23 ? 3 : (int)_payType - 9;

            if (_payType == PayType.Item17)
                _buyIdx = 3;

            PopPackageLogic.m_pIns.ShowSuccessBuy(CURRENCY_TYPE.GEM, ShopItemMap[_payType].Value, _buyIdx);
        }
        else
            Debug.LogError("_payType = " + _payType + "\t\ttType = " + _type);
        SoundController.m_pIns.PlaySoundByName("GetProp");

        // Refreshes the upgrade count after the new currency has been added.
        PowerupsPanelLogic.m_pIns.CouldUpgradeItemNumber();
    }

    /// <summary>
    /// Reopens the unlock window on the role being bought, but only while the IAP flag is set, and
    /// then clears the flag so a repeated call does nothing.
    /// </summary>
    public void ShowBuyRoleSuccess()
    {
        if (UnLockCharacterWin.m_pInstance.buyRoleIAP)
        {
            UnLockCharacterWin.m_pInstance.OnEnter(UnLockCharacterWin.m_pInstance.curBuyRoleIndex);
            UnLockCharacterWin.m_pInstance.buyRoleIAP = false;
        }
    }

    public void ShowBuySuitSuccess()
    {
    }

    /// <summary>
    /// Returns true only the first time it is called for a pay type, persisting 1 under "Restored"
    /// + the enum's name (for example "RestoredItem12"). Later calls return false.
    /// </summary>
    private bool CheckRestoredItem(PayType _payType)
    {
        string _strItem = "Restored" + _payType;

        if (LocalInfoLogic.m_pIns.GetInt(_strItem, 0) == 0)
        {
            LocalInfoLogic.m_pIns.SetInt(_strItem, 1);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Stops at the first pay type whose Restored key is still 0. The index then stays below the
    /// length and the result is false. It is true only when every entry is marked, or when the
    /// array is empty.
    /// </summary>
    public bool IsAllItemsRestored()
    {
        int _i;
        for (_i = 0; _i < _restoreItems.Length; _i++)
        {
            string _strItem = "Restored" + _restoreItems[_i];

            if (LocalInfoLogic.m_pIns.GetInt(_strItem, 0) == 0)
            {
                Debug.Log(_restoreItems[_i] + " not restore");
                break;
            }
        }

        return _i >= _restoreItems.Length ? true : false;
    }

    public void AddRestoreProductCallback()
    {
    }

    /// <summary>
    /// Registers the "SpecialOffer_Package" tip through PopPackageLogic on first access and reuses
    /// the cached instance after that.
    /// </summary>
    public SpecialOfferPackageTip specialOfferPackageTipObj
    {
        get
        {
            if (null == _specialOfferPackageTipObj)
            {
                _specialOfferPackageTipObj = PopPackageLogic.m_pIns.RegistTip<SpecialOfferPackageTip>("SpecialOffer_Package");
            }

            return _specialOfferPackageTipObj;
        }
    }

    /// <summary>
    /// The pay type's integer value is sent to the plugin, and the success delegate casts
    /// payItem.index back to PayType to choose the reward. The two Action arguments are captured by
    /// the closure and are used only by the cases that read them.
    /// </summary>
    public void callPluginPurchase(PayType _payType, Action _callBack = null, Action _callBack4Pop = null)
    {
        PGIAPManager.sharedInstance.BuyItemTrigger((int)_payType,
        delegate(PayItem payItem)
           {
               //IAP成功回调 
               switch ((PayType)payItem.index)
               {
                   // Cases that call AcceptPurchaseItem credit the table contents first and then
                   // update the UI that shows them.
                   case PayType.Item1:
                       AcceptPurchaseItem(PayType.Item1);
                       PopPackageLogic.m_pIns.GetFreePackage();
                       FinishPanelLogic.m_pIns.HidePackage();
                       break;
                   // Forwards the caller's continuation so the special offer tip can, for example,
                   // resume the run after the purchase.
                   case PayType.Item2:
                       AcceptPurchaseItem(PayType.Item2);
                       specialOfferPackageTipObj.GetSpecialOfferPackage(_callBack);
                       FinishPanelLogic.m_pIns.HidePackage();
                       break;
                   case PayType.Item3:
                       AcceptPurchaseItem(PayType.Item3);
                       PopPackageLogic.m_pIns.GetOverValuePackage();
                       FinishPanelLogic.m_pIns.HidePackage();
                       break;
                   case PayType.Item4:
                       AcceptPurchaseItem(PayType.Item4);
                       PopPackageLogic.m_pIns.GetSuperPackage();
                       break;
                   // Month package only opens its popup here; no table rewards are credited in
                   // this case.
                   case PayType.Item5:
                       PopPackageLogic.m_pIns.GetMonthPackage();
                       break;
                   case PayType.Item6:
                       callbackPurchaseCurrencySuccess(PayType.Item6);
                       break;
                   case PayType.Item7:
                       callbackPurchaseCurrencySuccess(PayType.Item7);
                       break;
                   case PayType.Item8:
                       callbackPurchaseCurrencySuccess(PayType.Item8);
                       break;
                   // The FirstBuyGem flag is set after crediting. The pack therefore still gets
                   // doubled gems when it is the first gem purchase, and any later gem grant is
                   // credited at the normal amount.
                   case PayType.Item9:
                       callbackPurchaseCurrencySuccess(PayType.Item9);
                       LocalInfoLogic.m_pIns.SetInt("FirstBuyGem", 1);
                       break;
                   case PayType.Item10:
                       callbackPurchaseCurrencySuccess(PayType.Item10);
                       LocalInfoLogic.m_pIns.SetInt("FirstBuyGem", 1);
                       break;
                   case PayType.Item11:
                       callbackPurchaseCurrencySuccess(PayType.Item11);
                       LocalInfoLogic.m_pIns.SetInt("FirstBuyGem", 1);
                       break;
                   case PayType.Item12:
                       AcceptPurchaseItem(PayType.Item12);
                       CharacterPanelLogic.m_pIns.BuyIconFaceSuccess();
                       // Stored before _callBack runs, so the popup logic already holds the
                       // follow-up action when the caller continues.
                       PopPackageLogic.m_pIns.callBack = _callBack4Pop;
                       FinishPanelLogic.m_pIns.HidePackage();
                       //购买成功,回调 
                       if (null != _callBack)
                           _callBack();
                       break;
                   case PayType.Item13: //复活
                       MainPanelLogic.m_pIns.Invoke_ResurrectYesGoOn();

                       //钻石赠送 
                       if (LocalInfoLogic.m_pIns.GetInt("FirstBuyRelive", 0) == 0)
                       {
                           GameRunningData.m_pIns.UpdateGem(20);
                           LocalInfoLogic.m_pIns.SetInt("FirstBuyRelive", 1);
                       }
                       break;
                   case PayType.Item14: //超级复活
                       MainPanelLogic.m_pIns.Invoke_ResurrectYesSuper();
                       break;
                   //一键升级购买
                   case PayType.Item15:
                       GameRunningData.m_pIns.UpgradeAllByOneClickSuccess();
                       break;
                   // Item16 unlocks heroes here instead of going through
                   // callbackPurchaseCurrencySuccess, so its ShopItemMap coin entry is not
                   // credited on this path.
                   case PayType.Item16:
                       GameRunningData.m_pIns.UnlockAllHero();
                       PopPackageLogic.m_pIns.GetAllHeroPackage();
                       FinishPanelLogic.m_pIns.HidePackage();

                       PopPackageLogic.m_pIns.callBack = _callBack4Pop;

                       //购买成功,回调 
                       if (null != _callBack)
                           _callBack();
                       break;
                   case PayType.Item17:
                       callbackPurchaseCurrencySuccess(PayType.Item17);
                       PowerupsPanelLogic.m_pIns.CloseDoubleAdPanel();
                       LocalInfoLogic.m_pIns.SetInt("FirstBuyGem", 1);

                       PopPackageLogic.m_pIns.callBack = _callBack4Pop;

                       //购买成功,回调 
                       if (null != _callBack)
                           _callBack();
                       break;
                   case PayType.Item18:
                       AcceptPurchaseItem(PayType.Item18);
                       PopPackageLogic.m_pIns.GetSuperPackage();
                       break;
                   // Item19 has no entry in either reward table, so AcceptPurchaseItem logs an
                   // error and credits nothing.
                   case PayType.Item19:
                       AcceptPurchaseItem(PayType.Item19);
                       CharacterPanelLogic.m_pIns.BuyIconFaceSuccess();
                       FinishPanelLogic.m_pIns.HidePackage();
                       break;
                   case PayType.Item20:
                       PopPackageLogic.m_pIns.GetMonthPackage();
                       break;
                   case PayType.Item21:
                       GameRunningData.m_pIns.UnlockAllHero();
                       PopPackageLogic.m_pIns.GetAllHeroPackage();
                       FinishPanelLogic.m_pIns.HidePackage();
                       CharacterPanelLogic.m_pIns.RefreshBtnStateForAllHeroPackage();

                       PopPackageLogic.m_pIns.callBack = _callBack4Pop;

                       //购买成功,回调 
                       if (null != _callBack)
                           _callBack();
                       break;
                   case PayType.Item22:
                       callbackPurchaseCurrencySuccess(PayType.Item22);
                       break;
                   case PayType.Item23:
                       callbackPurchaseCurrencySuccess(PayType.Item23);
                       PowerupsPanelLogic.m_pIns.CloseDoubleAdPanel();
                       LocalInfoLogic.m_pIns.SetInt("FirstBuyGem", 1);

                       PopPackageLogic.m_pIns.callBack = _callBack4Pop;

                       //购买成功,回调 
                       if (null != _callBack)
                           _callBack();
                       break;
                   // Credits the Item30 coins and boosters, then unlocks suit 2 for BHSon and
                   // dresses it, refreshes the suit button, and persists hasBuyPreferencePackage.
                   case PayType.Item30:
                       AcceptPurchaseItem(PayType.Item30);
                       PopPackageLogic.m_pIns.BuyPreferencePackageSuccess();
                       Singleton<ChangeSuitManager>.Instance.UnlockRoleOneSuit(GameLogicNew.RoleLogicNew.HeroType.BHSon, 2);
                       Singleton<ChangeSuitManager>.Instance.DressRoleOneSuit(GameLogicNew.RoleLogicNew.HeroType.BHSon, 2);
                       SuitPreviewLogic.m_pIns.UpdateSuitButton();
                       LocalInfoLogic.m_pIns.SetInt("hasBuyPreferencePackage", 1);
                       break;
                    // The three VIP pay types share one handler, and their table contents are not
                    // credited in these cases.
                    case PayType.Item31:
                       BuyVipSuccessHandle();
                       break;
                    case PayType.Item32:
                       BuyVipSuccessHandle();
                       break;
                    case PayType.Item33:
                       BuyVipSuccessHandle();
                       break;
               }
               // Runs after every success case, even for unmatched pay types, so counts are
               // refreshed once the rewards have been applied. The pending gem-to-coin exchange
               // runs only after any new gems are in place.
               PowerupsPanelLogic.m_pIns.CouldUpgradeItemNumber();
               if (PopPackageLogic.m_pIns.NeedExchangeCoin)
               {
                   PopPackageLogic.m_pIns.Invoke_GemExCoin();
               }

           },
        delegate(PayItem payItem)
           {
               //IAP失败回调 
               Debug.LogError("pay faield");
               // Clears every in-progress purchase flag on the other panels, so a failed or
               // cancelled purchase does not leave them waiting in a buying state.
               UnLockCharacterWin.m_pInstance.buyRoleIAP = false;
               SuitCharacterPanel.m_pInstance.m_bIsBuying = false;
               SuitCharacterPanel.m_pInstance.BuySuitIAP = false;
               PopPackageLogic.m_pIns.NeedExchangeCoin = false;
               SuitCharacterPanel.m_pInstance.Buy2ExchangeRole = false;
           });
    }

    /// <summary>
    /// Raises the VIP level first, so the success popup and the refreshed PK free times read the
    /// new level.
    /// </summary>
    private void BuyVipSuccessHandle()
    {
        Singleton<VipRunningData>.Instance.UpdateVipLevel();

        PopPackageLogic.m_pIns.ShowVipUpgradeSuccess();
        PKEntrancePanelLogic.m_pIns.VipUpgradeRefreshFreeTimes();
        // The PK entrance panel is hidden unless it is the current panel. On the main panel the
        // resurrect tip is shown again with the VIP state.
        if (UILogic.m_pIns.CurPanelName != PANEL_NAME.PKENTERANCEPANEL)
        {
            PKEntrancePanelLogic.m_pIns.gameObject.SetActive(false);
        }
        if (UILogic.m_pIns.CurPanelName == PANEL_NAME.MAIN_PANEL)
        {
            MainPanelLogic.m_pIns.ShowResurrectTipReal();
        }
    }

    /// <summary>
    /// ShopItemMap wins if a pay type is in both tables. Only package grants call
    /// surplusNumberInit. A pay type in neither table is logged and grants nothing.
    /// </summary>
    public void AcceptPurchaseItem(PayType _payType)
    {
        if (ShopItemMap.ContainsKey(_payType))
            AcceptPurchaseItem(ShopItemMap[_payType]);
        else if (PurchaseConfigMap.ContainsKey(_payType))
        {
            AcceptPurchaseItem(PurchaseConfigMap[_payType]);
            MainPanelLogic.m_pIns.surplusNumberInit();
        }
        else
            Debug.LogError("_payType = " + _payType);
    }

    /// <summary>
    /// Coins are added as they are. For gems, when FirstBuyGem is still 0 and purchaseSuccess is
    /// true, a 100-gem pack adds 200 gems. Any other id is treated as an ItemType and granted only
    /// if ItemType has a name for it.
    /// </summary>
    public void AcceptPurchaseItem(KeyValuePair<int, int> _pair)
    {
        if (_pair.Key == CoinID)
        {
            GameRunningData.m_pIns.UpdateGold(_pair.Value);
        }
        else if (_pair.Key == GemID)
        {
            if ((LocalInfoLogic.m_pIns.GetInt("FirstBuyGem", 0) == 0) && purchaseSuccess)
            {
                GameRunningData.m_pIns.UpdateGem(_pair.Value * 2);
            }
            else
            {
                GameRunningData.m_pIns.UpdateGem(_pair.Value);
            }
        }
        else
            if (!ItemType.GetNameByType(_pair.Key).Equals(string.Empty))
            {
                //增加道具 
                ItemClassManager.m_pIns.GetItem(_pair.Key, _pair.Value, false);
            }
            else
                Debug.LogError("_pair = " + _pair);
    }

    /// <summary>
    /// Applies each (id, amount) pair in turn through the single-pair overload, so a package can
    /// mix currencies and items.
    /// </summary>
    public void AcceptPurchaseItem(IDictionary<int, int> _map)
    {
        foreach (var _pair in _map)
            AcceptPurchaseItem(_pair);
    }

    /// <summary>
    /// Hides the icon face package and asks for confirmation. Only confirming reaches
    /// BuyIronMan_Back and the Item12 purchase.
    /// </summary>
    public void Invoke_BuyIronMan(Action _callBack = null, Action _callBack4Pop = null)
    {
        PopPackageLogic.m_pIns.IconFaceMainPackage.SetActive(false);
        PopPackageLogic.m_pIns.ShowSecConfirmTip(15, "铁面英雄礼包", BuyIronMan_Back, false);
    }

    /// <summary>
    /// Debug mode grants Item12 at once. Otherwise the plugin path runs the Item12 case, which also
    /// sets PopPackageLogic.callBack and hides the finish-panel package.
    /// </summary>
    public void BuyIronMan_Back()
    {
        if (debugMode)
        {
            SuccessBuyIronMan();
            SoundController.m_pIns.PlaySoundByName("GetProp");
        }
        else
        {
            callPluginPurchase(PayType.Item12);
        }
    }

    /// <summary>
    /// Credits the Item12 table contents before unlocking the icon face, matching the order used in
    /// the plugin success case.
    /// </summary>
    public void SuccessBuyIronMan()
    {
        AcceptPurchaseItem(PayType.Item12);
        //获得铁人头像 
        CharacterPanelLogic.m_pIns.BuyIconFaceSuccess();
    }

    public void Invoke_BuyDisIronMan()
    {
    }

    public void Invoke_BuyDisMonth()
    {
    }

    /// <summary>
    /// Both callbacks are forwarded so that the Item21 success case can store _callBack4Pop and run
    /// _callBack.
    /// </summary>
    public void Invoke_BuyAllHeroPackage(Action _callBack = null, Action _callBack4Pop = null)
    {
        callPluginPurchase(PayType.Item21, _callBack, _callBack4Pop);
    }

    public void Invoke_BuyPreferencePackage()
    {
        callPluginPurchase(PayType.Item30);
    }

    /// <summary>
    /// Checks run in order and the first match wins: a tutorial revive is free and clears its flag;
    /// a pending VIP relive is free and is used up; an answer chance opens the quiz; otherwise the
    /// special offer is shown until it has been bought once, and after that a confirmation leads to
    /// the paid Item13 revive.
    /// </summary>
    public void Invoke_BuyRevive()
    {
        SoundController.m_pIns.PlaySoundByName("Button");
        if (TutorialManager.m_pIns.m_Enable  || GameUIController.m_pIns.IsTutorialRevive)
        {
            MainPanelLogic.m_pIns.Invoke_ResurrectYesGoOn();
            CollectInfoManager.instance.GuideEvent("Guide_Fuhuo");
            GameUIController.m_pIns.IsTutorialRevive = false;
            return;
        }

        if (MainPanelLogic.m_pIns.b_mIsVipRelive)
        {
            MainPanelLogic.m_pIns.Invoke_ResurrectYesGoOn();
            MainPanelLogic.m_pIns.b_mIsVipRelive = false;
            return;
        }

        if (GamePlayerPrefsData.Instance.ReviveAnswerChance == 1)
        {
            PreWarAnswerPanelLogic.m_pInstance.ReviveOnEnter();

        }
        else
        {
            if (LocalInfoLogic.m_pIns.GetInt("HaveBuySpecialOfferPackage", 0) == 0)
            {
                specialOfferPackageTipObj.ShowSpecialOfferPackage(true);
            }
            else
            {
                PopPackageLogic.m_pIns.ShowSecConfirmTip(2f, "复活", ReviveBack, false);
            }
        }
    }

    public void ReviveBack()
    {
        callPluginPurchase(PayType.Item13);
    }

    /// <summary>
    /// Does nothing during the tutorial. Otherwise a confirmation tip leads to SuperReviveBack and
    /// the Item14 purchase.
    /// </summary>
    public void Invoke_BuySuperRevive()
    {
        if (TutorialManager.m_pIns.m_Enable)
            return;
        SoundController.m_pIns.PlaySoundByName("Button");
        PopPackageLogic.m_pIns.ShowSecConfirmTip(4, "超级复活", SuperReviveBack, false);
    }

    public void SuperReviveBack()
    {
        callPluginPurchase(PayType.Item14);
    }

    //一键升级
    public void Invoke_UpgradeAllByOneClick()
    {
        // Debug mode applies the upgrade directly. The store path reaches the same
        // UpgradeAllByOneClickSuccess call through the Item15 case.
        if (debugMode)
        {
            GameRunningData.m_pIns.UpgradeAllByOneClickSuccess();
        }
        else
        {
            callPluginPurchase(PayType.Item15);
        }

    }

    private void PlayVideoFail()
    {
        Debug.LogError("PlayVideoFail!");
    }

    /// <summary>
    /// Opens the unlock window on the Panada hero and starts that window's own IAP purchase, then
    /// closes the panda package popup. Rewards are handled by the unlock window, not by this
    /// class's reward tables.
    /// </summary>
    public void Invoke_BuyPandaPackage()
    {
        UnLockCharacterWin.m_pInstance.OnEnter(GameLogicNew.RoleLogicNew.HeroType.Panada);

        UnLockCharacterWin.m_pInstance.Invoke_IAPBuy();
        PopPackageLogic.m_pIns.ClosePandaPackage();
    }

}
