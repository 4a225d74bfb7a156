/*
 * Lets an Android web view page start in-game activities, and lists timed activity entries and
 * purchase rewards. The UnityPlayer current activity is told this object's name and callback
 * method. Replies arrive as '|'-separated text whose second part is JSON; a zero "code" sends the
 * activity "id" to a panel or a purchase. For purchases, the "atta" reward string is stored first,
 * parsed lazily into chip counts, granted by the success callback and shown by the popup callback.
 * Activity view items hide themselves through their manager once server time leaves their window,
 * and GiftAwardLogic lays out pooled reward items evenly.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using LitJson;

public class ActivityCenter : MonoBehaviour
{
	public enum ACTIVITY_TYPE
	{
		ACTIVITY_PK = 1,
		ACTIVITY_RANK = 2,
		ACTIVITY_LANTERN = 3,
		ACTIVITY_250GEM = 4,
		ACTIVITY_SUPERROLEGIFT = 5,
		ACTIVITY_IRONMANGIFT = 6,
	}

	/// <summary>
	/// Parsed form of awardStr; null means it has to be rebuilt from the current string.
	/// </summary>
	private IDictionary<ChipType, int> _attachment = null;
	private string _awardStr = string.Empty;
	private string awardStr
	{
		get{ return _awardStr; }
		// Clearing the cache here makes the next attachment read parse the new string instead of
		// returning stale rewards.
		set{
			_awardStr = value;
			_attachment = null;
		}
	}

	private IDictionary<ChipType, int> attachment
	{
		// Parses "type:count" pairs split by ';', e.g. "3:100;5:2;" gives {3:100, 5:2}; the empty
		// piece after a trailing ';' is skipped. An empty string gives an empty map, a repeated
		// type makes Dictionary.Add throw, and non-numbers make int.Parse throw.
		get{ 
			if(_attachment == null )
			{
				_attachment = new Dictionary<ChipType, int>();
				string [] attachStrs = awardStr.Split(';');
				for(int i = 0; i < attachStrs.Length; i ++ )
				{
					if(!attachStrs[i].Equals(string.Empty))
					{
						string[] chipAndCountPairStrs = attachStrs[i].Split(':');
						_attachment.Add((ChipType)int.Parse(chipAndCountPairStrs[0]),int.Parse(chipAndCountPairStrs[1]));
					}
				}
			}
			return _attachment;
		}
	}

	private void Start()
	{
		// Hands the native side this GameObject's name and the callback method name, which
		// pluginCallBack uses to receive replies.
		Singleton<WebView>.Instance.RegistCallback(this,"pluginCallBack");
	}

	private void pluginCallBack(string _param)
	{
		Debug.LogError ("pluginCallBack:\t" + _param);
		// Only the text between the first and second '|' is used; an empty second part means the
		// web view was closed.
		string _msg = _param.Split ('|') [1];
		if (_msg.Equals (string.Empty)) {
			Debug.LogError ("Close Web View!!");
		} else {
			JsonData _json = JsonMapper.ToObject (_msg);
			// A non-"0" code only logs, so no panel change or purchase happens.
			if (!_json ["code"].ToString ().Equals ("0")) {
				Debug.LogError ("失败");
			} else {
				UILogic.m_pIns.BringLastPanelIn();
				ACTIVITY_TYPE type = (ACTIVITY_TYPE)(int.Parse (_json ["id"].ToString()));
				switch (type) {
				case ACTIVITY_TYPE.ACTIVITY_PK:
					InitPanelLogic.m_pIns.Invoke_ShowPK ();
					break;
				case ACTIVITY_TYPE.ACTIVITY_RANK:
					InitPanelLogic.m_pIns.Invoke_EnterRankModel ();
					break;									
				case ACTIVITY_TYPE.ACTIVITY_LANTERN:
					InitPanelLogic.m_pIns.Invoke_CharacterPanel ();
					break;
				case ACTIVITY_TYPE.ACTIVITY_250GEM:
					// The reward string must be set before the purchase starts, because both
					// callbacks read attachment when they fire.
					awardStr = _json["atta"].ToString();
					PayManager.m_pIns.Invoke_BuyCandy4(activityCallBack,activityCallBack4Pop);
					break;
				case ACTIVITY_TYPE.ACTIVITY_SUPERROLEGIFT:
					// The package is offered only while at least one hero is still locked;
					// otherwise a message is shown and nothing is bought.
					if(!GameRunningData.m_pIns.IsAllHeroUnlcok())
					{
						awardStr = _json["atta"].ToString();
					   	PayManager.m_pIns.Invoke_BuyAllHeroPackage(activityCallBack,activityCallBack4Pop);
					}
					else
					{
						PopPackageLogic.m_pIns.ShowRequestFail("全人物大礼包的所有英雄角色已经全部解锁，不必购买！");
					}
					break;				
				case ACTIVITY_TYPE.ACTIVITY_IRONMANGIFT:
					// Buying goes ahead only while the IronFaceMan hero's state is NONLOCK.
					if(GameRunningData.m_pIns.LoadedHeroInfoMap[GameLogicNew.RoleLogicNew.HeroType.IronFaceMan].RoleRunningInfoObj.HeroState == RoleState.NONLOCK)
					{
						awardStr = _json["atta"].ToString();
					   	PayManager.m_pIns.Invoke_BuyIronMan(activityCallBack,activityCallBack4Pop);
					}
					else
					{
						PopPackageLogic.m_pIns.ShowRequestFail("铁面侠角色已经解锁，不必购买！");
					}
					break;					
				}
			}
		}
	}

	/// <summary>
	/// Purchase-success callback: grants every parsed chip/count pair one at a time.
	/// </summary>
	private void activityCallBack()
	{
		foreach(KeyValuePair<ChipType,int> _kv in attachment)
		{
			GameRunningData.m_pIns.AcceptReward(_kv);
		}
	}

	private void activityCallBack4Pop()
	{
		// Shows the same parsed rewards in the gift popup, passing false for the flag.
		PopPackageLogic.m_pIns.SetAndPopGiftAwardTip(attachment, false);
	}
}

public class ActivityCenterPanel : BaseWin
{
	public static ActivityCenterPanel m_pIns = null;

	[SerializeField]private GameObject freshRoot;

	private void Awake()
	{
		m_pIns = this;
		// Each time the panel's position tween finishes, freshRoot is handed to the popup logic to
		// refresh.
		EventDelegate.Add(GetComponent<TweenPosition>().onFinished,
		                  delegate() {
			PopPackageLogic.m_pIns.CallBack_RefreshUI(freshRoot);
		});
	}

	public void Invoke_CloseThisPanel()
	{
		UILogic.m_pIns.BringLastPanelIn();
	}
}

public class ActivityItem : Item
{

	public int ActivityID;
	public string SpriteName;
	public string Url;
	public DateTime StartTime;
	public DateTime EndTime;
	

	public override void Init (JsonData _json)
	{
		// ID and ActivityID get the same value. The "st"/"et" texts go through DateTime.Parse,
		// which throws if they are not valid dates.
		ID = ActivityID = int.Parse(_json["id"].ToString());
		SpriteName = _json["pic"].ToString();
		Url = _json["url"].ToString();
		StartTime = DateTime.Parse(_json["st"].ToString());
		EndTime = DateTime.Parse(_json["et"].ToString());
	}

	public override string ToString ()
	{
		return (ActivityID.ToString() + "\t" + SpriteName + "\t" + Url + "\t" + StartTime.ToString() + "\t" + EndTime.ToString());
	}
}

public class ActivityItemManager : ItemManager<ActivityItem>
{
	public override void Init (JsonData _json,Action<IList<ActivityItem>> _callback = null)
	{
		base.Init (_json,_callback);
	}
}

public  class ActivityViewItem : ViewItem<ActivityItem>
{

	private ActivityViewManager viewManager;
	[SerializeField]private UISprite bgSprite;
	[SerializeField]private UIButton btnSprite;
	
	private void Update()
	{
		// Checked every frame against server time, not device time.
		callUpdate(Singleton<ServerTimeManager>.Instance.CurTime);
	}

	private void callUpdate(DateTime _curTime)
	{
		// An item stays shown only while StartTime <= now < EndTime; e.g. with st 10:00 and et
		// 12:00 it is recycled at exactly 12:00, or at 09:59.
		if(_curTime.CompareTo(item.EndTime) >=0 || _curTime.CompareTo(item.StartTime) < 0)
		{
			// An item that was never bound to a manager stays visible even when outside its
			// window.
			if(viewManager != null)
				viewManager.Recycle(this);
		}
	}

	public override void Init (ActivityItem _item)
	{
		base.Init (_item);
		bgSprite.spriteName = item.SpriteName;
	 	btnSprite.normalSprite = item.SpriteName;
	} 

	public virtual void BindManager(ActivityViewManager _manager)
	{
		viewManager = _manager;
	}

	public void Invoke_Click()
	{
		// Activity id 3 opens the question panel inside the game instead of loading its URL.
		if(item.ID == 3)
		{
			UILogic.m_pIns.RegistPanel(PANEL_NAME.QUESTION_PANEL,"QuestionPanel");
			GameRunningData.m_pIns.RegistQuestion();
			QuestionPanelLogic.m_pIns.ChangeQuestionStateShow(QuestionState.REGULATION);
			QuestionPanelLogic.m_pIns.UpdateRemainChance();
			UILogic.m_pIns.BringIn(PANEL_NAME.QUESTION_PANEL);
			// After bringing in the question panel, the activity center panel is pushed onto the
			// panel stack.
			UILogic.m_pIns.PushPanel(PANEL_NAME.ACTIVITYCENTER_PANEL);
		}
		else
		Singleton<WebView>.Instance.OpenUrl(item.Url);
		// This runs for both branches; the else covers only the OpenUrl call.
		SoundController.m_pIns.PlaySoundByName("Button");
	}
}

public class ActivityViewManager : ViewManager<ActivityItem,ActivityViewItem>
{
	public static ActivityViewManager m_pIns = null;

	private void Awake()
	{
		m_pIns = this;
	}

	public override void ShowMailInfo (IList<ActivityItem> _lst)
	{
		base.ShowMailInfo (_lst);
		// Only active cached views are given the manager, so only they can recycle themselves when
		// their time window ends.
		foreach(KeyValuePair<int,ActivityViewItem> _kv in cacheMap)
		{
			if(_kv.Value.gameObject.activeSelf)
				_kv.Value.BindManager(this);
		}
	}

	public void Recycle(ActivityViewItem _item)
	{
		// Hides the item and then re-lays out the remaining shown items.
		_item.gameObject.SetActive(false);
		RefreshShow();
	}
}

public class GiftAwardItem : MonoBehaviour
{
	private GiftAwardLogic manager;
	[SerializeField]private UISprite icon;
	[SerializeField]private UILabel descAndCountTxt;

	public void Init(GiftAwardLogic _manager,KeyValuePair<ChipType,int> _kv)
	{
		manager = _manager;
		descAndCountTxt.SetText(EnumTool.GetDesc(_kv.Key) + " " + _kv.Value.ToString());
		MailAwardIconTools.m_pIns.SetSprite(ref icon,_kv.Key,ATTACHICON_TYPE.MAIN);
	}

	/// <summary>
	/// Disabling an item returns it to its GiftAwardLogic pool, so Bind can reuse it later.
	/// </summary>
	private void OnDisable()
	{
		if(manager != null)
		{
			manager.Recycle(this);
		}
	}
}

public class GiftAwardLogic : MonoBehaviour
{
	[SerializeField]private Transform leftTrans;
	[SerializeField]private Transform rightTrans;
	[SerializeField]private GiftAwardItem giftAwardItemPrefab;
	[SerializeField]private Transform root;
	[SerializeField]protected UILabel descTxt;
	[SerializeField]protected UISprite titleSprite;

	/// <summary>
	/// Pool of disabled award items, filled by GiftAwardItem.OnDisable and drained from the front
	/// by Bind.
	/// </summary>
	private IList<GiftAwardItem> cacheLst = new List<GiftAwardItem>();

	public virtual void Bind(IDictionary<ChipType,int> _awardMap)
	{
		// Splits the left-to-right span into Count+1 gaps so items sit between the two anchors,
		// not on them; e.g. anchors at x 0 and 400 with 3 rewards give an interval of 100 and
		// items at 100, 200 and 300.
		Vector3 interval = (rightTrans.localPosition - leftTrans.localPosition) / (_awardMap.Count + 1);
		int index = 0;
		foreach(KeyValuePair<ChipType,int> _kv in _awardMap)
		{
			index ++;
			GiftAwardItem item = null;
			// Reuses the oldest pooled item, or else creates one under root with scale reset to
			// one.
			if(cacheLst.Count > 0)
			{
				item = cacheLst[0];
				cacheLst.RemoveAt(0);
				item.gameObject.SetActive(true);
			}
			else
			{
				item = Instantiate(giftAwardItemPrefab) as GiftAwardItem;
				item.transform.parent = root;
				item.transform.localScale = Vector3.one;
			}
			item.transform.localPosition = leftTrans.localPosition + interval * index;
			item.Init(this,_kv);
		}
		// Pooled items left over after this layout are kept hidden.
		for(int i = 0; i < cacheLst.Count; i ++)
		{
			cacheLst[i].gameObject.SetActive(false);
		}
	}

	public void Recycle(GiftAwardItem _item)
	{
		// The Contains check keeps an item from being pooled twice if it is disabled more than
		// once.
		if(!cacheLst.Contains(_item))
		{
			cacheLst.Add(_item);
		}
	}


	public virtual void InitShow(bool _flag)
	{
		// true selects the exchange text and title, false the purchase-reward text and title.
		if(_flag)
		{
			descTxt.SetText("[B32200]兑换成功！[-][692F09]已领取到：[-]");
			titleSprite.spriteName = "Text_Exchange";
		}
		else
		{
			descTxt.SetText("[B32200]购买成功！[-][692F09]额外获得：[-]");
			titleSprite.spriteName = "Text_Reward content";
		}
	}
}

public class WebView
{
	private AndroidJavaClass androidClass;
	private AndroidJavaObject androidObj;

	public WebView()
	{
		init();
	}

	public void RegistCallback(MonoBehaviour  _target, string _callback)
	{
		registCallback(_target,_callback);
	}

	public void OpenUrl(string _url)
	{
		openUrl(_url);
	}

	
	private void init()
	{
		// Obtains the Unity player's current Android activity once, at construction; every later
		// call goes to that Java object.
		androidClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		androidObj = androidClass.GetStatic<AndroidJavaObject>("currentActivity");
	}

	private void registCallback(MonoBehaviour  _target , string _callback)
	{
		androidObj.Call("InitWebView",_target.name,_callback);
	}

	private void openUrl(string _url)
	{
		androidObj.Call("OpenURL",_url);
	}
}
