/*
 * Fills and shows the popup for buying a new suit, choosing between a direct purchase and a
 * currency shortfall path. ShowBuyNewSuitPop reads the suit's cost against the player's currency
 * map. On a shortfall it asks SuitCharacterPanel or PopPackageLogic for a top-up offer and stores
 * its candy count and money in tbuyCandyNum and tbuyCandyMoney. It then rebinds the single buy
 * button to one of three handlers. Those handlers read the stored amounts and the enoughToEx and
 * BuySuitIAP flags that it shares with SuitCharacterPanel, so Init must run before any popup is
 * shown.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuyNewSuitTip : MonoBehaviour
{
    public GameObject BuySuitCandyNotEnoughObj;
    public GameObject BuySuitCandyEnoughObj;
    public GameObject BuySuitCandyEnoughCancelObj;
    public UILabel SuitTxt;
    public UISprite SuitIcon;
    public UILabel SuitSpecialEff;
    public UILabel CandyNum;
    public UILabel BuySuitNeedCandyToBuy;
    public UILabel BuySuitNeedMoney;
    public UISprite BuySuitCurrencyIcon;

    SuitCharacterPanel suitCharacterPanel;

    /// <summary>
    /// Top-up offer from the latest ShowBuyNewSuitPop; both reset to 0 on each show and stay 0 when
    /// currency is already enough.
    /// </summary>
    private int tbuyCandyNum = 0;
    private int tbuyCandyMoney = 0;

    public UIButton BuyButton;
    /// <summary>
    /// Also registers this popup's currency icon with SuitPreviewLogic's icon list.
    /// </summary>
    public void Init(SuitCharacterPanel _suitCharacterPanel)
    {
        this.suitCharacterPanel = _suitCharacterPanel;
        SuitPreviewLogic.m_pIns.CurrencyIconLst.Add(BuySuitCurrencyIcon);
    }

    private bool needExchange;

    public void ShowBuyNewSuitPop(
        string _spriteName, 
        string _roleName, 
        SuitInfo _suitInfo,
        IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> _currencyInfoMap)
    {
        // Defaults used when CurrencyNeed is empty: zero cost in GEM.
        int tNeedCandy = 0;
        CURRENCY_TYPE currencyType = CURRENCY_TYPE.GEM;
        ExMethod.SetText(this.SuitTxt, _roleName + "的" + _suitInfo.Name);
        string tSpriteName = _spriteName;
        // Suits with SuitNumber 3 use the icon sprite whose name has " New" appended.
        if (_suitInfo.SuitNumber == 3)
        {
            tSpriteName += " New";
        }
        this.SuitIcon.spriteName = tSpriteName;
        ExMethod.SetText(this.SuitSpecialEff, _suitInfo.SpecialEffStr.Replace("X", _suitInfo.ConfigValue.ToString()) + "!");
        // Each pass overwrites the amount and type, so the last CurrencyNeed entry sets the
        // displayed cost and the currency used below.
        for (int i = 0; i < _suitInfo.CurrencyNeed.Length; i++)
        {
            {
                tNeedCandy = (int)(_suitInfo.CurrencyNeed[i].CurrencyValue);
                currencyType = _suitInfo.CurrencyNeed[i].CurrencyType;
            }
        }
        ExMethod.SetText(this.CandyNum, tNeedCandy);
        // tNeedCandy now holds the shortfall. For example, a cost of 300 with 120 held gives 180;
        // it is zero or negative when enough is held.
        tNeedCandy = (int)(tNeedCandy - _currencyInfoMap[currencyType].CurrencyValue);
        tbuyCandyNum = 0;
        tbuyCandyMoney = 0;
        if (ExMethod.IsCurrencyEnoughNoPop(_currencyInfoMap, _suitInfo.CurrencyNeed))
        {
            this.BuySuitCandyNotEnoughObj.SetActive(false);
            this.BuySuitCandyEnoughObj.SetActive(true);
            this.BuySuitCandyEnoughCancelObj.SetActive(true);
        }
        else
        {
            this.BuySuitCandyNotEnoughObj.SetActive(true);
            this.BuySuitCandyEnoughObj.SetActive(false);
            this.BuySuitCandyEnoughCancelObj.SetActive(false);

            // GEM shortfall: offer a candy purchase sized to the missing amount and record its pay
            // type on the panel.
            if (currencyType == CURRENCY_TYPE.GEM)
            {
                int tCandy = suitCharacterPanel.GetSuitPay(tNeedCandy).CouldGetCandy;
                int tMoney = suitCharacterPanel.GetSuitPay(tNeedCandy).NeedMoney;

                suitCharacterPanel.curBuyIndex2Suit = suitCharacterPanel.GetSuitPay(tNeedCandy).PayTypeNum;
                ExMethod.SetText(this.BuySuitNeedCandyToBuy, "棒棒糖不足，是否购买" + tCandy + "棒棒糖？");
                BuySuitCurrencyIcon.spriteName = "Icon_Candy";
                BuySuitCurrencyIcon.width = 27;
                BuySuitCurrencyIcon.height = 35;
                ExMethod.SetText(this.BuySuitNeedMoney, "仅需" + tMoney + "元");

                tbuyCandyNum = tCandy;
                tbuyCandyMoney = tMoney;
            }
            else
            {
                // Non-GEM shortfall: the missing coins are converted into the gems needed for an
                // exchange and the coins that exchange yields.
                int tNeedGem = PopPackageLogic.m_pIns.GetNeedGems(tNeedCandy);
                int tCoin = PopPackageLogic.m_pIns.GetExchangeCoins(tNeedCandy);

                ExMethod.SetText(this.BuySuitNeedCandyToBuy, "金币不足，使用" + tNeedGem + "棒棒糖兑换" + tCoin + "金币");
                BuySuitCurrencyIcon.spriteName = "Icon_Gold";
                BuySuitCurrencyIcon.width = 26;

                // Gems still missing after the exchange. For example, needing 50 while holding 80
                // gives -30, so no purchase is required.
                int tRemainGem = (int)(tNeedGem - _currencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue);

                // Enough gems to exchange directly: the money line is cleared and enoughToEx tells
                // rebindOnClick to use the direct exchange handler.
                if (tRemainGem <= 0)
                {
                    ExMethod.SetText(this.BuySuitNeedMoney, string.Empty);
                    suitCharacterPanel.enoughToEx = true;
                }
                else
                {
                    int tMoney = suitCharacterPanel.GetSuitPay(tRemainGem).NeedMoney;
                    int tCandy = suitCharacterPanel.GetSuitPay(tRemainGem).CouldGetCandy;

                    suitCharacterPanel.curBuyIndex2Suit = suitCharacterPanel.GetSuitPay(tRemainGem).PayTypeNum;
                    PopPackageLogic.m_pIns.curBuyIndex = (PayType)suitCharacterPanel.curBuyIndex2Suit;
                    ExMethod.SetText(this.BuySuitNeedMoney, "花费" + tMoney + "元购买" + tCandy + "棒棒糖？");

                    tbuyCandyNum = tCandy;
                    tbuyCandyMoney = tMoney;

                    suitCharacterPanel.enoughToEx = false;
                }
                BuySuitCurrencyIcon.height = 28;
            }

        }

        // Must follow the branches above, because rebindOnClick reads the enoughToEx value they
        // just set.
        rebindOnClick(currencyType);

        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// Clears old handlers so only one action fires. GEM always binds the purchase handler; other
    /// currencies bind an exchange handler and set BuySuitIAP. EventDelegate finds the method by
    /// its string name, so renaming a handler breaks the binding.
    /// </summary>
    void rebindOnClick(CURRENCY_TYPE _currencyType)
    {
        BuyButton.onClick.Clear();
        if (_currencyType == CURRENCY_TYPE.GEM)
            BuyButton.onClick.Add(new EventDelegate(this, "Invoke_BuyNewSuitBtn"));
        else 
        {
            if (suitCharacterPanel.enoughToEx)
            {
                suitCharacterPanel.BuySuitIAP = true;
                BuyButton.onClick.Add(new EventDelegate(this, "Invoke_GetExCoinEnough"));
            }
            else
            {
                suitCharacterPanel.BuySuitIAP = true;
                BuyButton.onClick.Add(new EventDelegate(this, "Invoke_GetExCoinNotEnough"));
            }
        }
    }

    void Invoke_GetExCoinEnough()
    {
        PopPackageLogic.m_pIns.Invoke_GemExCoin4Suit();
        this.gameObject.SetActive(false);
    }
    /// <summary>
    /// Hides the popup and asks for a second confirmation, using the money and candy count stored
    /// by ShowBuyNewSuitPop.
    /// </summary>
    void Invoke_GetExCoinNotEnough()
    {
        this.gameObject.SetActive(false);
        PopPackageLogic.m_pIns.ShowSecConfirmTip
        (
            tbuyCandyMoney,
            tbuyCandyNum + "棒棒糖",
            GetExCoinNotEnough_Back
        );
    }

    /// <summary>
    /// Runs on confirmation and sets NeedExchangeCoin before starting the candy purchase.
    /// </summary>
    public void GetExCoinNotEnough_Back()
    {
        PopPackageLogic.m_pIns.NeedExchangeCoin = true;
        PopPackageLogic.m_pIns.Invoke_GetMoreCoinCandyYES();
    }

    /// <summary>
    /// Passes the stored offer, which is 0 and 0 when the player already had enough currency.
    /// </summary>
    public void Invoke_BuyNewSuitBtn()
    {
        suitCharacterPanel.Invoke_BuyNewSuitBtn(tbuyCandyMoney, tbuyCandyNum);
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Clears BuySuitIAP. When the suit was shown just before starting a game, closing still
    /// applies the suit change and starts the game.
    /// </summary>
    public void Invoke_CloseBuyNewSuitPop()
    {
        suitCharacterPanel.BuySuitIAP = false;
        if (CharacterPanelLogic.m_pIns.ShowCurSuitBeforeStartGame)
        {
            SuitPreviewLogic.m_pIns.Invoke_ChangeSuitBtn();
            CharacterPanelLogic.m_pIns.Invoke_StartGame();
        }
        this.gameObject.SetActive(false);
    }

    public void Show(bool _state)
    {
        this.gameObject.SetActive(_state);
    }
}
