/*
 * Shown when the player lacks gold or gems. For gold, it offers to exchange gems for coins if the
 * player holds enough gems, and otherwise offers to buy the missing gems. For gems, it offers a
 * gem pack covering the cost. logic picks the shop item and stores its amount and price in costNum
 * and costPrice and its id in PopPackageLogic.curBuyIndex, and the confirm step later reads these.
 * Init must run first.
 */
using UnityEngine;

public class NeedMoreCoinCandyTip : MonoBehaviour
{
    private PopPackageLogic popPackageLogic;
    public TweenScale NeedMoreCoinCandyTween;
    public GameObject[] CoinOrCandy;
    public GameObject DesObj;
    public UILabel NeedNumber;
    public UILabel text_Tips;
    public UILabel text_Money;

    //需要补充棒棒糖
    public GameObject BuyGemIAPBtn;

    //糖果兑换资产提示相关
    public GameObject GemExCoinDes_Obj;
    public GameObject GemExCoinBtn;
    public UILabel GemNum_Text;
    public UILabel CoinNum_Text;
    public Transform CandyNoButtonObj;

    public GameObject BuyGemIAPDes_Obj;
    public UILabel BuyGemNum_Text;
    public UILabel BuyGemPrice_Text;

    /// <summary>
    /// Set only by logic and read by Invoke_GetMoreCoinCandyYES, so they always reflect the most
    /// recent ShowNeedMoreCoinCandy call.
    /// </summary>
    private int costNum;
    private float costPrice;
    public void Init(PopPackageLogic _popPackageLogic)
    {
        popPackageLogic = _popPackageLogic;
    }

    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
        if (_state)
        {
            NeedMoreCoinCandyTween.PlayForward();
        }
    }

    public void MoreCoinCandyYES()
    {
        popPackageLogic.Invoke_GetMoreCoinCandyYES();
    }

    /// <summary>
    /// Hides this tip and opens a second confirmation with the price truncated to an integer (6.0
    /// gives 6). Confirming calls MoreCoinCandyYES, which forwards to PopPackageLogic.
    /// </summary>
    public void Invoke_GetMoreCoinCandyYES()
    {
        gameObject.SetActive(false);
        PopPackageLogic.m_pIns.ShowSecConfirmTip((int)costPrice, costNum + "棒棒糖", MoreCoinCandyYES, false);
    }
    public void Invoke_GetMoreCoinCandyNO()
    {
        popPackageLogic.Invoke_GetMoreCoinCandyNO();
    }

    public void Invoke_GemExCoin()
    {
        popPackageLogic.Invoke_GemExCoin();
    }

    /// <summary>
    /// 显示需要购买棒棒糖的提示
    /// </summary>
    /// <param name="_type">0增加金币，1增加棒棒糖</param>
    public void ShowNeedMoreCoinCandy(CURRENCY_TYPE _type,int _curCost,int _needGems,int _coinNum,bool _beIn360Model)
    {
        // Restores the default layout before branching, because an earlier call may have moved or
        // hidden these buttons.
        BuyGemIAPDes_Obj.SetActive(false);
        GemExCoinBtn.SetActive(false);
        BuyGemIAPBtn.SetActive(true);

        CandyNoButtonObj.localPosition = new Vector3(-91, -82.8f, 0);
        BuyGemIAPBtn.transform.localPosition = new Vector3(79, -82.8f);
        GemExCoinBtn.transform.localPosition = new Vector3(79, -82.8f);

        if (_type == CURRENCY_TYPE.GOLD)
        {
            text_Tips.SetText("好可惜，金币不够了……");
            DesObj.SetActive(false);
            GemExCoinDes_Obj.SetActive(true);
            int gemNum = _needGems;
            popPackageLogic.NeedExchangeCoin = true;
            // If the player holds enough gems, the exchange button replaces the purchase button on
            // the single-row layout.
            if (ExMethod.IsCurrencyEnoughNoPop(GameRunningData.m_pIns.CurrencyInfoMap, new CurrencyTypeValuePair(CURRENCY_TYPE.GEM, gemNum)))
            {
                GemNum_Text.SetText(gemNum);
                CoinNum_Text.SetText(_coinNum);
                GemExCoinBtn.SetActive(true);
                BuyGemIAPBtn.SetActive(false);
                BuyGemIAPDes_Obj.SetActive(false);
                CandyNoButtonObj.localPosition = new Vector3(-91, -82.8f, 0);
                GemExCoinBtn.transform.localPosition = new Vector3(79, -82.8f);

            }
            else
            {
                GemNum_Text.SetText(gemNum);
                // Only the shortfall is bought. Needing 30 gems while holding 12 passes 18 to
                // logic.
                gemNum -= (int)GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue;
                logic(gemNum, PayType.Item9, PayType.Item11, _type);
                CoinNum_Text.SetText(_coinNum);
                BuyGemIAPDes_Obj.SetActive(true);
                // The purchase description adds a row, so the No button and the buy button move
                // from y = -82.8 down to -181.
                CandyNoButtonObj.localPosition = new Vector3(-91, -181, 0);
                BuyGemNum_Text.SetText("棒棒糖不足，是否购买" + costNum + "棒棒糖？");
                BuyGemPrice_Text.SetText("仅需" + costPrice + "元");
                GemExCoinBtn.SetActive(false);
                BuyGemIAPBtn.SetActive(true);
                BuyGemIAPBtn.transform.localPosition = new Vector3(79, -181);
                GemExCoinBtn.transform.localPosition = new Vector3(79, -181);
            }
            gameObject.SetActive(true);
            NeedMoreCoinCandyTween.PlayForward();
            return;
        }
        // Gem case. Unlike the gold branch, the full cost is passed to logic, not the shortfall.
        DesObj.SetActive(true);
        GemExCoinDes_Obj.SetActive(false);
        DesObj.transform.localPosition = new Vector3(-75.77515f, 17.99927f, 0.0f);
        logic(_curCost, PayType.Item9, PayType.Item11, _type);
        CoinOrCandy[0].SetActive(false);
        CoinOrCandy[1].SetActive(true);
        text_Tips.SetText("好可惜，棒棒糖不够了……");
        text_Money.SetText(costPrice + "元");
        NeedNumber.SetText(costNum);
        gameObject.SetActive(true);
        NeedMoreCoinCandyTween.PlayForward();
    }

    private void logic(int _curCost,PayType _dwonLimit,PayType _upperLimit,CURRENCY_TYPE _type)
    {
        int price = (int)_dwonLimit;
        // Walks the PayType integer values from _dwonLimit to _upperLimit and stops at the first
        // item whose Value covers _curCost. Each value in that range must be a key in ShopItemMap,
        // or the lookup throws.
        for (; price <= (int)_upperLimit; price++)
        {
            if (_curCost <= PayManager.m_pIns.ShopItemMap[(PayType)price].Value)
                break;
        }
        // When no item covers the cost, price ends at _upperLimit + 1 and the fallback pack is
        // chosen by currency: BuyGem5 for gold, BuyGem6 otherwise.
        PayType itemIndex = price > (int)_upperLimit ? (_type == CURRENCY_TYPE.GOLD ? PayType.BuyGem5 : PayType.BuyGem6) : (PayType)price;
        costNum = PayManager.m_pIns.ShopItemMap[itemIndex].Value;
        popPackageLogic.curBuyIndex = itemIndex;
        // The displayed price comes from PGIAPManager's payInfo, indexed by the chosen item's enum
        // integer value.
        costPrice = (float)PGIAPManager.sharedInstance.payInfo[(int)itemIndex].cash;
    }
}
