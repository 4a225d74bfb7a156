/*
 * Base for payment channels: holds the product list that subclasses fill in InitData and finds
 * items by their PayItem.index. The other virtual methods are defaults for a channel to override,
 * and canMakePayments reports billingSupported.
 */
using System.Collections.Generic;
using UnityEngine;

public class PayBase
{
	public List<PayItem> itemList;

	public PayItem this[PayType _payType]
	{
		get
		{
			// Matches PayItem.index, not list position; the first match wins and a miss returns
			// null.
			for(int i_Item = 0; i_Item < itemList.Count; i_Item ++)
			{
				if(itemList[i_Item].index == (int)_payType)
				{
					return itemList[i_Item];
				}
			}
			return null;
		}
		
		private set
		{ }
	}
	
	public PayItem this[int _payTypeIndex]
	{
		get
		{
			for(int i_Item = 0; i_Item < itemList.Count; i_Item ++)
			{
				if(itemList[i_Item].index == _payTypeIndex)
				{
					return itemList[i_Item];
				}
			}
			return null;
		}
		
		private set
		{ }
	}

	public PayBase()
	{
		// InitData is virtual, so the subclass override runs here, before the subclass constructor
		// body.
		InitData();
	}
	
	public virtual void InitData(){}
	
	public string[] ProductSkus
	{
		get 
		{
			string[] skus = new string[itemList.Count];
			for(int i_item = 0; i_item < itemList.Count; i_item++)
			{
				skus[i_item] = itemList[i_item].id;
			}
			return skus;
		}
	}

	public virtual void InitPlugin(){}
	public virtual void InitPlugin(string _receiverName, string _receiveMethod){}

	//判断设备是否支持交易
	public virtual bool canMakePayments()
	{
		return billingSupported;
	}
	
	public virtual void QueryInventory(){}
	public virtual void Buy(PayItem _item){}

	//呼叫客服支付回调
	public virtual void CollectInfoForPayment(string result)
	{
		Debug.LogError("PayChannel error!");
	}

	public string channelName = "UnKnown";
	public bool billingSupported = false;
}
