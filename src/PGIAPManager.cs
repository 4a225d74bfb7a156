/*
 * Runs in-app purchases through one payment channel object and reports results through static
 * events and per-purchase callbacks. Awake registers the shared instance, keeps it across scene
 * loads and builds the channel from payChannel. BuyItemTrigger records the pending item index and
 * callbacks, then either fakes a result in debugMode or hands the item to the channel. Results
 * come back through SMSPurchaseResult, PurchaseSuccess or PurchaseFailed, and each of these ends
 * in PurchaseResultProc, which fires the callbacks and clears the pending state. Update raises a
 * timeout event while an index stays pending.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PGIAPManager : PGIAPManagerBase
{
	public static PGIAPManager sharedInstance;

	public PAY_CHANNEL payChannel = PAY_CHANNEL.PC_THREENET;

	public bool debugMode = false;
	public bool debugIsFailed = false;
	public DB_ENV dbEnv = DB_ENV.DBE_SANDBOX;
	public int MobileType = 1;

	public bool clearData = false;

	//回调
	public static event EventResultWithPayItem OnCannotPay;//无法支付
	public static event EventResultWithPayItem OnBillingStart;//开始付钱
	public static event EventResultWithPayItemResult OnBillingFinished;//完成付钱
	public static event EventResultNoParam OnBillingTimeOut;//计费超时

	public static event EventResult OnRestoreFinished;

	/// <summary>
	/// Static, so restore callbacks outlive this instance; keyed by product id and looked up in
	/// PurchaseResultProc after every result.
	/// </summary>
	static Dictionary<string, EventResultWithPayItem> restoreCallBackDict;	//每次恢复一件商品都会进行回调

	EventResultWithPayItem successCallBack;
	EventResultWithPayItem failedCallBack;

	public PayBase payInfo;
	
	string smsCallResultMethodName = "SMSPurchaseResult";	//在安卓平台，此项必须和游戏控制器物体上加载的PGIAPManager的方法名一致
	/// <summary>
	/// Index of the PayItem being bought, matched against PayItem.index rather than a list
	/// position; -1 means nothing is pending and stops the timeout clock in Update.
	/// </summary>
	int currentPurchaseIndex = -1;

	float currentBuyTime = 0;

	#region 初始化支付信道
	public override void InitApplePayChannel()
	{
	}

	public void Restore()
	{
	}

	public void RestoreResult(bool _isSuccess)
	{
		currentPurchaseIndex = -1;

		Debug.Log("RestoreResult>>>>>>>>>>>>" + _isSuccess + ", "+ Time.time);
		OptionPanelLogic.m_pIns.OnRestoreFinished(_isSuccess);
	}
	
	public void AddRestoreProductCallback(string productId, EventResultWithPayItem callback)
	{
		if(productId == string.Empty || callback == null)
		{
			Debug.Log("AddRestoreProductCallback:productId or callback is null.");
			return;
		}
		
		if(restoreCallBackDict == null)
		{
			restoreCallBackDict = new Dictionary<string, EventResultWithPayItem>();
		}
		
		// Only the first callback registered for an id is kept; later ones for the same id are
		// ignored.
		if(!restoreCallBackDict.ContainsKey(productId))
		{
			restoreCallBackDict.Add(productId, callback);
			Debug.Log("Add Restore Product Callback :" + productId);
		}
	}
	
	public void ClearRestoreCallback()
	{
		if(restoreCallBackDict != null)
		{
			restoreCallBackDict.Clear();
			restoreCallBackDict = null;
		}
	}
	
	//短信支付
	public override void InitSMSPayChannel()
	{
		switch(payChannel)
		{
		case PAY_CHANNEL.PC_THREENET:
			payInfo = new PayThreeNet();
			break;
		case PAY_CHANNEL.PC_APPLE:
			payInfo = new PayApple();
			break;
		}
		
		// Any other channel value leaves payInfo null, so SetBillingSupported, which dereferences
		// payInfo, is reached only when a channel was built; it marks billing supported even when
		// the plugin itself did not.
		if(payInfo != null)
		{
			payInfo.InitPlugin(gameObject.name, smsCallResultMethodName);
			SetBillingSupported(true);
		}
	}

	public void SMSPurchaseResult(string result)
	{
		Debug.Log("Unity PurchaseResult:" + result + ",currentPurchaseIndex:" + currentPurchaseIndex);
		
		if(payInfo == null || result == null || result == string.Empty)
		{
			Debug.Log("SMSPurchaseResult  payInfo is null.");
			PurchaseResultProc(false, null);
			return;
		}

		// Only failures are passed to the channel's CollectInfoForPayment, which reads the second
		// ';'-separated field.
		if(!result.StartsWith("SUCCESS"))
		{
			payInfo.CollectInfoForPayment(result);
		}
		
		// The third ';'-separated field is the purchase index; a result whose third field is "9"
		// resolves to the PayItem whose index is 9 through the PayBase indexer.
		currentPurchaseIndex = Int32.Parse(result.Split(';')[2]);
		
		PurchaseResultProc(result.StartsWith("SUCCESS"), payInfo[currentPurchaseIndex]);
	}
	#endregion
	
	void Awake()
	{
		sharedInstance = this;
		
		DontDestroyOnLoad(gameObject);

		if(clearData)
			PlayerPrefs.DeleteAll();
		
		Init();
	}
	
	void Init()
	{
		// InitGooglePayChannel is not overridden here, so the Google channel leaves payInfo null.
		if(payChannel == PAY_CHANNEL.PC_GOOGLE)
			InitGooglePayChannel();
		else
			InitSMSPayChannel();
	}
	
	public void QueryInventory()
	{		
		//只有GOOGLE支付通道需要查询
		if(payInfo != null)
		{
			payInfo.QueryInventory();
		}
		else
		{
			Debug.Log(gameObject.name + ">>>>> payInfo is null!");
		}
	}

	public void SetBillingSupported(bool _support)
	{
		payInfo.billingSupported = _support;
	}
	
	public bool canMakePayments(PayItem product)
	{
		if(debugMode)
			return true;
		
		bool canBuy = false;
		if(payInfo != null)
		{
			canBuy = payInfo.canMakePayments();
		}
		else
		{
			Debug.Log("payInfo is null    ++++++++++++++++++++++++++++++++++++");
		}

		if(!canBuy)
		{
			if(OnCannotPay != null)
				OnCannotPay(product);
		}
		return canBuy;
	}
	
	//取消购买
	public void CancelBuy()
	{
		currentPurchaseIndex = -1;
	}

	//获得当前支付渠道名
	public string GetChannelName()
	{
		return payInfo.channelName;
	}

	//typeIndex为需要传入的payType在PayBase中的 index 值
	public void BuyItemTrigger(int typeIndex, EventResultWithPayItem success = null, EventResultWithPayItem failed = null)
	{
		if(payInfo == null)
		{
			Debug.Log("payInfo is null");
			if(failed != null)
				failed(null);
			return;
		}
		
		// Looks the item up by its PayItem.index; an unknown index gives null and fails at once.
		PayItem typeItem = payInfo[typeIndex];
		if(typeItem == null)
		{
			Debug.Log("BuyItemTrigger: typeIndex=" + typeIndex + ", product is null.");

			if(failed != null)
				failed(null);

			return;
		}
		
		if(!canMakePayments(typeItem))
		{
			Debug.Log("BuyItemTrigger : can't payment!");
			if(failed != null)
				failed(null);
			return;
		}
		
		typeItem.CreateOrderID();
		currentPurchaseIndex = typeIndex;

		successCallBack = success;
		failedCallBack = failed;

		if(OnBillingStart != null)	//调用开始付款回调方法
			OnBillingStart(typeItem);
		
		if(debugMode)
		{
			if(debugIsFailed)
				PurchaseResultProc(false, typeItem);
			else
				PurchaseResultProc(true, typeItem);
		}
		else
		{
			payInfo.Buy(typeItem);
		}
	}
	
	//购买成功
	public void PurchaseSuccess(string productId)
	{
		if(productId == string.Empty || payInfo == null)
		{
			Debug.Log("PurchaseSuccess productId:" + productId + ", payInfo:" + payInfo);
			PurchaseResultProc(false, null);
			return;
		}
		
		PayItem product = null;
		// Linear search by product id; product is reset to null after every non-match, so it stays
		// null after the loop unless an id matched, and the first matching item wins.
		for(int i_Item = 0; i_Item < payInfo.itemList.Count; i_Item ++)
		{
			product = payInfo.itemList[i_Item];
			if(product != null && product.id != string.Empty && product.id.Equals(productId))
			{
				break;
			}
			product = null;
		}
		
		if(product != null)
			PurchaseResultProc(true, product);
		else
			PurchaseFailed();
	}
	
	//购买失败
	public void PurchaseFailed()
	{
		if(payInfo == null)
		{
			Debug.Log("PurchaseFailed  payInfo is null.");
			PurchaseResultProc(false, null);
			return;
		}
		
		// Uses the pending index; after CancelBuy or a finished purchase it is -1, which matches
		// no item unless one has index -1, giving the null-product path.
		PayItem product = payInfo[currentPurchaseIndex];
		Debug.Log("PurchaseFailed: currentPurchaseIndex:" + currentPurchaseIndex);
		PurchaseResultProc(false, product);
	}

	public void PurchaseResultProc(bool result, PayItem product)
	{
		if(product != null)
		{
			// Per-purchase callbacks fire only when both were supplied to BuyItemTrigger.
			if(successCallBack != null && failedCallBack != null)
			{
				if(result)
					//保证只回调一次
					successCallBack(product);
				else
					failedCallBack(product);      
			}

			if(OnBillingFinished != null)	OnBillingFinished(product, result);	//调用付款完成回调方法

			if(restoreCallBackDict != null && restoreCallBackDict.ContainsKey(product.id))
			{
				Debug.Log (">>>>>>PurchaseResultProc restoreCallBackDict:" + result + ",product:" + product.id);
				EventResultWithPayItem callback = restoreCallBackDict[product.id];
				if(callback != null)
				{
					callback(product);
				}
			}

			product.orderId = string.Empty;
		}
		else
		{
			if(failedCallBack != null)
				failedCallBack(null);
			Debug.Log("Unity PurchaseResult:" + result + ",product is null!");
		}

		// Clearing the index and callbacks after every result keeps a late or repeated result from
		// firing this purchase's callbacks again.
		currentPurchaseIndex = -1;

		successCallBack = null;
		failedCallBack = null;

	}
	
	void Update()
	{
		if(currentPurchaseIndex != -1)
		{
			currentBuyTime += Time.deltaTime;
			// After 600 seconds with a purchase pending, OnBillingTimeOut is raised; the clock
			// then restarts, so it fires again every 600 s while the index stays set.
			if(currentBuyTime >= 600)
			{
				if(OnBillingTimeOut != null)
					OnBillingTimeOut();
				currentBuyTime = 0;
			}
		}
	}
}
