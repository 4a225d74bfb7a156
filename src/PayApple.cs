/*
 * Supplies the product table for the Apple channel: each PayItem pairs a PayType value with a
 * store product id, a display name and a price, and channelName is set. PayBase's constructor
 * calls InitData, so the table exists once the object is built. InitPlugin, Buy and
 * CollectInfoForPayment are not overridden, so PayBase's versions apply.
 */
using UnityEngine;
using System.Collections.Generic;

public class PayApple : PayBase
{
	public PayApple() : base()
	{
		
	}
	
	public override void InitData()
	{
		// Test and Item1 share one product id, so PurchaseSuccess, which matches by id, resolves
		// both to the Test entry listed first.
		channelName = "Apple";
		
		//in_app_purchase
		itemList = new List<PayItem>()
		{
			new PayItem((int)PayType.Test, "com.SolreMex.BigHead.Test", "测试购买", 0),
			new PayItem((int)PayType.Item1, "com.SolreMex.BigHead.Test", "免费礼包", 0),
			new PayItem((int)PayType.Item2, "SolreMex.BigHead.Package.Love", "爱心大礼包", 1.00f),
			new PayItem((int)PayType.Item4, "SolreMex.BigHead.Package.TuHao", "土豪大礼包", 25f),
			new PayItem((int)PayType.Item9, "SolreMex.BigHead.LittleBangBang20", "20棒棒糖", 3f),
			new PayItem((int)PayType.Item10,"SolreMex.BigHead.BangBang100", "100棒棒糖", 12f),
			new PayItem((int)PayType.Item11,"SolreMex.BigHead.VeryMoreBangBang", "150棒棒糖", 18f),
			new PayItem((int)PayType.Item12,"SolreMex.BigHead.PackageTieMian17", "铁面英雄礼包", 12f),
			new PayItem((int)PayType.Item13,"SolreMex.BigHead.Package.Revive", "复活", 1f),
			new PayItem((int)PayType.Item14,"SolreMex.BigHead.Super.Revive", "超强复活", 3f),
			new PayItem((int)PayType.Item15,"SolreMex.BigHead.OneToFull", "一键满级", 12f),
			new PayItem((int)PayType.Item21,"SolreMex.BigHead.SuperCharactor17", "超级角色大礼包", 25f),
			new PayItem((int)PayType.Item23, "SolreMex.BigHead.BangBang250", "250棒棒糖", 30),
			new PayItem((int)PayType.Item30, "SolreMex.BigHead.NewSpring", "新春特惠", 1f),
			new PayItem((int)PayType.Item31, "SolreMex.BigHead.VIPGold1", "黄金VIP", 6f),
			new PayItem((int)PayType.Item32, "SolreMex.BigHead.VIPPlatinum1", "白金VIP", 6f),
			new PayItem((int)PayType.Item33, "SolreMex.BigHead.VIPDiamond1", "钻石VIP", 6f)
		};
		Debug.Log("PayApple Init Data END!");
	}
}
