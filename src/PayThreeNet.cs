/*
 * Implements the Android SMS channel: InitData builds its product table, InitPlugin initializes
 * the activity-side plugin and records the device type on the shared PGIAPManager, and the other
 * methods forward single calls to the activity. Each wrapper does nothing, or returns a fixed
 * fallback, when Content is null. Four of the getters also return fixed values while
 * GameRunningData.m_pIns.m_bIsUnityVer is true.
 */
using UnityEngine;
using System.Collections.Generic;

public class PayThreeNet : PaySMSBase
{	
	public PayThreeNet() : base()
	{
		
	}
	
	public override void InitData()
	{
		channelName = "ThreeNet";
		
		// Product ids are the strings sent to the activity and do not follow the PayType
		// numbering; for example Item16 uses "100" and Item22 uses "16".
		itemList = new List<PayItem>()
		{
			new PayItem((int)PayType.Test, "0", "测试购买", 0),
			new PayItem((int)PayType.Item1, "1", "免费礼包", 0),
			new PayItem((int)PayType.Item2,"2", "爱心大礼包", 0.1f),
			new PayItem((int)PayType.Item3,"3", "超级大礼包", 5f),
			new PayItem((int)PayType.Item4,"4", "土豪大礼包", 20f),
			new PayItem((int)PayType.Item5,"5", "七天周卡", 25f),
			new PayItem((int)PayType.Item6,	"6", "5000金币", 3f),
			new PayItem((int)PayType.Item7, "7", "18000金币", 6f),
			new PayItem((int)PayType.Item8,	"8", "45000金币", 12f),
			new PayItem((int)PayType.Item9,"9", "20棒棒糖", 5),
			new PayItem((int)PayType.Item10,"10", "100棒棒糖", 15),
			new PayItem((int)PayType.Item11,"11", "150棒棒糖", 20),
			new PayItem((int)PayType.Item12,"12", "铁面英雄礼包", 15),
			new PayItem((int)PayType.Item13,"13", "复活", 2),
		    new PayItem((int)PayType.Item14, "14", "超级复活", 4),
			new PayItem((int)PayType.Item15,"15", "一键满级", 12),
			new PayItem((int)PayType.Item22, "16", "80000金币", 20),
			new PayItem((int)PayType.Item23, "17", "250棒棒糖", 30),
			new PayItem((int)PayType.Item16, "100", "超级角色大礼包", 25),
			new PayItem((int)PayType.Item17, "101", "250棒棒糖", 30),
			new PayItem((int)PayType.Item18, "102", "土豪大礼包", 12),
			new PayItem((int)PayType.Item19, "200", "打折铁面侠", 10),
			new PayItem((int)PayType.Item20, "201", "打折周卡", 19),
			new PayItem((int)PayType.Item21, "202", "超级角色大礼包", 25),
			new PayItem((int)PayType.Item30, "230", "新春特惠", 1),
			new PayItem((int)PayType.Item31, "231", "黄金VIP", 6),
			new PayItem((int)PayType.Item32, "232", "白金VIP", 6),
			new PayItem((int)PayType.Item33, "233", "钻石VIP", 6)
		};
	}
	
	public override void InitPlugin(string _receiverName, string _receiveMethod) 
	{
		// The base call must run first, since it sets Content, which the "Init" call and the
		// billingSupported update depend on.
		base.InitPlugin(_receiverName, _receiveMethod);

		// billingSupported becomes true here only after the "Init" call is made; PGIAPManager then
		// sets it true in either case.
		if(Content != null){Content.Call("Init", _receiverName, _receiveMethod); billingSupported = true;}
		// Relies on PGIAPManager.sharedInstance already being set, which holds when this runs from
		// PGIAPManager's Awake.
		PGIAPManager.sharedInstance.MobileType = GetMobileType();
	}
	
	public override void Buy(PayItem _item)
	{
		if(Content != null)
		{
			Debug.Log ("Billing--------------------");
			// Unlike PaySMSBase.Buy, this sends only the product id, without a quantity.
			Content.Call("Billing", _item.id);
		}
	}
	
	public void More()
	{
		if(Content != null)
		{
			Debug.Log ("More--------------------");
			Content.Call("More");
		}	
	}
	
	public void Exit()
	{
		if(Content != null)
		{
			Debug.Log ("Exit--------------------");
			Content.Call("Exit");
		}	
	}

	
	public int isMusicEnabled()
	{
		// In that mode this returns -1, while a missing Content gives 1.
		if(GameRunningData.m_pIns.m_bIsUnityVer)
			return -1;
		
		if(Content != null)
		{
			Debug.Log("isMusicEnabled--------------------");
			return Content.Call<int>("isMusicEnabled");
		}
		return 1;
	}
	
	public int GetMobileType()
	{
		if(GameRunningData.m_pIns.m_bIsUnityVer)
			return 1;
		
		if(Content != null)
		{
			Debug.Log("GetMobileType--------------------");
			return Content.Call<int>("GetMobileType");
		}
		return 1;
	}
	
	public string GetVersionName()
	{
		if(GameRunningData.m_pIns.m_bIsUnityVer)
			return "1.7";
		
		if(Content != null)
		{
			Debug.Log("GetVersionName--------------------");
			return Content.Call<string>("GetVersionName");
		}
		return "1.0";
	}
	
	public int GetVersionCode()
	{
		if(GameRunningData.m_pIns.m_bIsUnityVer)
			return 9;
		
		if(Content != null)
		{
			Debug.Log("GetVersionCode--------------------");
			return Content.Call<int>("GetVersionCode");
		}
		return 1;
	}
	
	public string GetChannelID()
	{
		if(Content != null)
		{
			Debug.Log("GetChannelID--------------------");
			return Content.Call<string>("GetChannelID");
		}
		// GetChannelID does not check m_bIsUnityVer; without Content it returns a fixed fallback
		// id.
		return "Shenbao";
	}
	
	public void SetPayChannelID(int _Paychannel)
	{
		if(GameRunningData.m_pIns.m_bIsUnityVer)
			return;
		
		if(Content != null)
		{
			Debug.Log("SetPayChannelID--------------------");
			Content.Call("SetPayChannelID", _Paychannel);
		}
	}
	
	public bool ShowAllShareBtn()
	{
		if(Content != null)
		{
			Debug.Log ("ShowAllShare--------------------");
			return Content.Call<bool>("ShowAllShare");
		}
		return false;
	}
	
	public void ShowBaiduPause()
	{
		Debug.LogError ("baidupause!!!");
		if(Content != null)
		{
			Debug.Log ("ShowBaiduPause--------------------");
			Content.Call("ShowBaiduPause");
		}	
	}
	
	public void BZLoading()
    {
		if(Content != null)
		{
			Debug.Log ("BZLoading--------------------");
			Content.Call("BZLoading");
		}	
	}

	public void YKLoading()
	{
		if(Content != null)
		{
			Debug.Log ("YKLoading--------------------");
			Content.Call("YKLoading");
		}	
	}

	public void ChangeNum()
	{
		if(Content != null)
		{
			Debug.Log ("ChangeNum--------------------");
			Content.Call("ChangeNum");
		}	
	}

	public void ShareWeixinCIRCLE()
	{
		if(Content != null)
		{
			Debug.Log ("ShareWeixinCIRCLE--------------------");
			Content.Call ("ShareWeixinCIRCLE");
		}	
	}
	
	public void ShareWeixin()
	{
		if(Content != null)
		{
			Debug.Log ("ShareWeixin--------------------");
			Content.Call ("ShareWeixin");
		}	
	}
	
	public void ShareQQZone()
	{
		if(Content != null)
		{
			Debug.Log ("ShareQQZone--------------------");
			Content.Call ("ShareQQZone");
		}	
	}
	
	public void ShareSina()
	{
		if(Content != null)
		{
			Debug.Log ("ShareSina--------------------");
			Content.Call ("ShareSina");
		}	
	}
	
	public void ShareTencentWB()
	{
		if(Content != null)
		{
			Debug.Log ("ShareTencentWB--------------------");
			Content.Call ("ShareTencentWB");
		}	
	}

	//result例如：USE_CUSTOMER_CHARGE;-2;RETHIGH_CUSTOMER_CHARGE
	public override void CollectInfoForPayment(string result)
	{
		string[] infos = result.Split(';');
		
		if(infos.Length < 2)
			return;
		
		// Field 1 equal to "-1" reports a cancel; any other value is passed on as the failure
		// code, so the example above reports PayFailed with "-2".
		if(infos[1] == "-1")			//取消支付
			CollectInfoManager.instance.PayCancel();
		else							//支付失败
			CollectInfoManager.instance.PayFailed(infos[1]);
	}
}
