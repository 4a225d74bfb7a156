/*
 * Builds the unlock-hero popup with two offers: the hero alone, or the hero plus a suit at a
 * reduced combined price. ShowUnlockNewRolePop fills chip counts from ChipManager config and
 * compares prices with the balances in GameRunningData. It then switches each offer between its
 * enough and not-enough state, and stores the combined price on the SuitCharacterPanel as
 * buyTwoCurrency. Every buy button forwards to that panel and hides the popup, so Init must run
 * before any show or click.
 */
using UnityEngine;
using GameLogicNew.RoleLogicNew;

public class UnlockNewRoleTip : MonoBehaviour
{
    public UISprite NewRoleText, RoleChipText;
    //英雄解锁部分数据
    public UILabel HaveChipTxt, AllNeedChipTxt, ChipDescTxt, CandyNotEnough2Role, RoleNeedBuyCandyTxt, RoleNeedBuyCandyTxt2;
    public GameObject RoleCandyEnoughObj, RoleCandyNotEnoughObj;

    //获得英雄+普通套装
    public UISprite NewSuitText;
    public GameObject TwoCandyEnoughObj, TwoCandyNotEnoughObj;
    public UILabel RoleAndSuitTxt, CandyNotEnough, NeedAllCandy1, NeedAllCandy2;

    public UISprite[] CurrencyIcon;

    private SuitCharacterPanel suitCharacterPanel;

    public void Init(SuitCharacterPanel _suitCharacterPanel)
    {
        suitCharacterPanel = _suitCharacterPanel;
    }

    public void ShowUnlockNewRolePop(int _role, string _roleName, SuitInfo _suitInfo)
    {
        // XiaoMing is priced in gold, every other hero in candy; the two icons use different
        // heights.
        if (_role != HeroType.XiaoMing)
        {
            for (int i = 0; i < CurrencyIcon.Length; i++)
            {
                CurrencyIcon[i].spriteName = "Icon_Candy";
                CurrencyIcon[i].height = 43;
            }
        }
        else
        {
            for (int i = 0; i < CurrencyIcon.Length; i++)
            {
                CurrencyIcon[i].spriteName = "Icon_Gold";
                CurrencyIcon[i].height = 36;
            }
        }


        NewRoleText.spriteName = IconTool.GetNewRoleIconName(_role);
        NewSuitText.spriteName = IconTool.GetNewRoleIconName(_role);
        StudyItemType type = ChipManager.m_pIns.ConfigInfo.ConfigInfoMap[_role].ChipNeedInfo.CType;
        RoleChipText.spriteName = IconTool.GetIconName(type);
        HaveChipTxt.SetText(GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[type].ItemCount);
        AllNeedChipTxt.SetText(ChipManager.m_pIns.ConfigInfo.ConfigInfoMap[_role].ChipNeedInfo.CCount);
        ChipDescTxt.SetText("解锁" + _roleName);

        CurrencyTypeValuePair[] roleAndSuitCurrency = GameRunningData.m_pIns.ComputeUnlockNeed(_role);
        // 角色需要的货币
        int roleNeedV = 0;
        CURRENCY_TYPE roleNeedType = CURRENCY_TYPE.GEM;
        // Only the last pair survives the loop, so with several currencies the shown price and
        // type come from the final entry; an empty array leaves 0 in gem.
        for (int i = 0; i < roleAndSuitCurrency.Length; i++)
        {
            roleNeedV = (int)roleAndSuitCurrency[i].CurrencyValue;
            roleNeedType = roleAndSuitCurrency[i].CurrencyType;
        }
        RoleNeedBuyCandyTxt.SetText(roleNeedV);
        RoleNeedBuyCandyTxt2.SetText(roleNeedV);

        // The shortfall is price minus balance, e.g. 120 needed with 80 held gives 40; it is
        // negative when there is enough, but then it is not used.
        int roleAndNoEnough = (int)((Int)roleNeedV - GameRunningData.m_pIns.CurrencyInfoMap[roleNeedType].CurrencyValue);
        //剩余货币不足
        if (!GameRunningData.m_pIns.CurrencyInfoMap.IsCurrencyEnoughForDT(roleAndSuitCurrency))
        {
            RoleCandyNotEnoughObj.SetActive(true);
            RoleCandyEnoughObj.SetActive(false);
            CandyNotEnough2Role.SetText(suitCharacterPanel.GetCurrencyNotEnoughtStr(roleNeedType, roleAndNoEnough, true));
        }
        else//货币足够
        {
            RoleCandyNotEnoughObj.SetActive(false);
            RoleCandyEnoughObj.SetActive(true);
        }
        // 套装需要的货币
        int suitNeedV = 0;
        // As with the hero price, only the last suit currency entry is kept.
        for (int i = 0; i < _suitInfo.CurrencyNeed.Length; i++)
        {
            suitNeedV = (int)_suitInfo.CurrencyNeed[i].CurrencyValue;
        }
        //露出角色名称
        RoleAndSuitTxt.SetText("获得" + _roleName + "+" + _suitInfo.Name + "?");
        //计算将折扣规则应用上后的价钱
        int needAllCandyValue = roleNeedV + suitNeedV / 2;
        if (roleNeedType == CURRENCY_TYPE.GEM)
            needAllCandyValue = needAllCandyValue > 240 ? 240 : needAllCandyValue;
        else
            needAllCandyValue = needAllCandyValue > 98000 ? 98000 : needAllCandyValue;

        NeedAllCandy1.SetText(needAllCandyValue);
        NeedAllCandy2.SetText(needAllCandyValue);
        //获得英雄+普通服 货币不足时的处理
        CURRENCY_TYPE twoBuyCType;
        // The combined purchase currency follows the hero, gold for XiaoMing and gem otherwise,
        // and not roleNeedType.
        if (_role == HeroType.XiaoMing)
            twoBuyCType = CURRENCY_TYPE.GOLD;
        else
            twoBuyCType = CURRENCY_TYPE.GEM;
        int twoBuyNoEnough = (int)((Int)needAllCandyValue - GameRunningData.m_pIns.CurrencyInfoMap[twoBuyCType].CurrencyValue);
        // Stored on the panel so that its buy handlers charge this combined amount.
        suitCharacterPanel.buyTwoCurrency = new CurrencyTypeValuePair[]
        {
            new CurrencyTypeValuePair(twoBuyCType,needAllCandyValue),
        };
        //剩余货币不足
        if (!GameRunningData.m_pIns.CurrencyInfoMap.IsCurrencyEnoughForDT(suitCharacterPanel.buyTwoCurrency))
        {
            TwoCandyNotEnoughObj.SetActive(true);
            TwoCandyEnoughObj.SetActive(false);
            CandyNotEnough.SetText(suitCharacterPanel.GetCurrencyNotEnoughtStr(twoBuyCType, twoBuyNoEnough, false));
        }
        else//货币足够
        {
            TwoCandyNotEnoughObj.SetActive(false);
            TwoCandyEnoughObj.SetActive(true);
        }
        gameObject.SetActive(true);
    }

    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
    }

    public void Invoke_CloseBuyTwo()
    {
        gameObject.SetActive(false);
    }

    public void Invoke_CandyNotEnoughBuyBtn()
    {
        suitCharacterPanel.Invoke_CandyNotEnoughBuyBtn();
        gameObject.SetActive(false);
    }

    public void Invoke_CandyEnoughBuyBtn()
    {
        suitCharacterPanel.Invoke_CandyEnoughBuyBtn();
        gameObject.SetActive(false);
    }

    public void Invoke_BuyNewRoleNotEnough()
    {
        suitCharacterPanel.Invoke_BuyNewRoleNotEnough();
        gameObject.SetActive(false);
    }

    public void Invoke_BuyNewRoleEnough()
    {
        suitCharacterPanel.Invoke_BuyNewRoleEnough();
        gameObject.SetActive(false);
    }

}
