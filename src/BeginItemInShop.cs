using UnityEngine;
/// <summary>
/// 游戏开始前购买 BeginItem的 Button的逻辑代码
/// </summary>
public class BeginItemInShop : ItemInShopBase
{
	public UILabel SurplusNumber;

	public override void Init ()
	{
        base.Init();
		SurplusNumber.SetText(ItemClassManager.m_pIns.GetItemSurplusNumber(CurItemType));
	}
	
	public virtual void Invoke_BuyBeginItem()
	{
		// A count at its maximum is refused before the currency is spent, as GetItem would refuse it.
		if(ItemClassManager.m_pIns.GetItemSurplusNumber(CurItemType) >= ItemClassManager.ItemConfig.MAX_COUNT
			|| couldBuyIPItem(CurItemType) && !ItemClassManager.m_pIns.GetItem(CurItemType))
			MyDebug.LogError("Item count has been Max!!");
	}
}
