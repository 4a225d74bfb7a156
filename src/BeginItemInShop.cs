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
		// Currency is spent before GetItem runs; if GetItem returns false, only a max-count error
		// is logged.
		if(couldBuyIPItem(CurItemType) && !ItemClassManager.m_pIns.GetItem(CurItemType))
			MyDebug.LogError("Item count has been Max!!");
	}
}
