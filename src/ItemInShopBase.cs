/*
 * Base for shop buttons. Init reads the price of CurItemType, shows an icon and amount for each
 * currency with a positive cost, and sets the name and description. Subclasses call couldBuyIPItem
 * from their button handlers. It spends the price for the requested count only when all of it is
 * affordable and reports whether it did.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 商店中Button的基类
/// 通过Init获取窗口信息，在子类的Button响应中调用方法
/// 用于各种商店中
/// </summary>
public abstract class ItemInShopBase : MonoBehaviour
{
    public int CurItemType;

    public CurrencyTypeValuePair[] CurrencyNeed;

    /// <summary>
    /// CurrencyIconLst 元素 同 CURRENCY_TYPE 一一对应
    /// </summary>
    public List<UISprite> CurrencyIconLst;
    /// <summary>
    /// CurrencyValueLst 元素 同 CURRENCY_TYPE 一一对应
    /// </summary>
    public List<UILabel> CurrencyValueLst;

    public UILabel ItemName;
    public UILabel ItemDesc;

    public GameObject ButtonObj;
    public GameObject CurrencyObj;
    public GameObject FullLevelObj;

    /// <summary>
    /// 该方法用于商店窗口的逻辑初始化，传入物品类型后，会自动布局该物品价格、名称、描述等信息
    /// </summary>
    public virtual void Init()
    {
        CurrencyNeed = ItemClassManager.m_pIns.GetCurrencyNeed4Purchase(CurItemType);

        for (int i = 0; i < CurrencyNeed.Length; i++)
        {
            // The currency type's numeric value indexes both lists, so they must hold one entry
            // per CURRENCY_TYPE in enum order. For example, a type with value 1 uses element 1 of
            // each.
            int _routeIndex = (int)CurrencyNeed[i].CurrencyType;

            // A zero or negative cost hides the icon and clears the amount. Currency types absent
            // from CurrencyNeed keep whatever state they already had.
            if (CurrencyNeed[i].CurrencyValue <= 0)
            {
                CurrencyIconLst[_routeIndex].enabled = false;
                CurrencyValueLst[_routeIndex].SetText(string.Empty);
                continue;
            }

            CurrencyIconLst[_routeIndex].enabled = true;
            CurrencyValueLst[_routeIndex].SetText(CurrencyNeed[i].CurrencyValue);
        }

        ItemName.SetText(ItemClassManager.m_pIns.GetItemName(CurItemType));
        ItemDesc.SetText(ItemClassManager.m_pIns.GetItemDesc(CurItemType));
    }

    protected virtual bool couldBuyIPItem(int _itemType, int _itemNum = 1)
    {
        CurrencyTypeValuePair[] _currencyNeed4Purchase = ItemClassManager.m_pIns.GetCurrencyNeed4Purchase(_itemType, _itemNum);

        if (!GameRunningData.m_pIns.CurrencyInfoMap.IsCurrencyEnough(_currencyNeed4Purchase))
            return false;

        // Spends before the caller grants anything. A false return leaves currency untouched.
        GameRunningData.m_pIns.CurrencyInfoMap.UseCurrency(_currencyNeed4Purchase);
        return true;
    }
}
