/*
 * Keeps the in-game activity schedule and turns it into coin and gem multipliers and view
 * callbacks. FetchInfo must run first: it stores the IActivityView and sends a signed request. The
 * success handler fills the super-role, weekly and flash-award lists, caching or restoring each
 * section through LocalInfoLogic. Update then estimates server time each frame from the server
 * clock at fetch plus local elapsed time. The indexer picks the active or next activity for that
 * moment, and assigning its content parses the rates and notifies the view. The indexer itself
 * writes bInActivity and the activity window, so every caller shares that state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using LitJson;
using UnityEngine;

public class ActivityLogic :MonoBehaviour
{
	public enum ActivityType
	{
		NONE = 0,
		COIN,
		GEM
	}

	#region Start

	/// <summary>
	/// Set in the inspector; Awake reads it to choose between the test and live endpoint.
	/// </summary>
	[SerializeField]
	private bool enableDevUrl = false;
	
	private string url;
	private IActivityView activityView;
	/// <summary>
	/// Stays false until a successful response, so Update does nothing before there is a server
	/// time to extrapolate from; a failure turns it off again.
	/// </summary>
	private bool tickEnable = false;

	public IList<SuperRoleInfo> SuperRoleLst = new List<SuperRoleInfo>();
	public IList<WeeklyInfo> WeeklyInfoLst = new List<WeeklyInfo>();
	public IList<FlashAwardInfo> FlashAwardInfoLst = new List<FlashAwardInfo>();
	
	private DateTime curServerTime;
	public DateTime StartTime { get; private set; }
	public DateTime ServerTimeWhenStart{ get;private set; }
	
	/// <summary>
	/// Crossing midnight re-runs the schedule lookup, since weekly entries are per weekday. The
	/// field starts at the default DateTime, so the first assignment from Update is treated as a
	/// new date.
	/// </summary>
	public DateTime CurServerTime
	{
		get
		{
			return curServerTime;
		}
		private set
		{
			if (curServerTime.Date != value.Date)
			{
				curActivityContent = this[value,true];
			}
			curServerTime = value;
		}
	}
		
	private DateTime activityStartTime;
	private DateTime activityFinishTime;
	private string _curActivityContent = string.Empty;
	/// <summary>
	/// Content is a semicolon-separated list of TYPE:rate pairs; for example "COIN:2;GEM:1.5" sets
	/// CoinRate to 2 and GemRate to 1.5. Only a changed value is processed, and a type left out
	/// keeps its previous rate. Pairs without exactly one colon are skipped, and names other than
	/// COIN or GEM are logged. activityView must be set, which FetchInfo does before any content
	/// can be assigned.
	/// </summary>
	private string curActivityContent
	{
		get
		{
			return _curActivityContent;
		}
		set
		{
			
			if (!_curActivityContent.Equals(value))
			{
				_curActivityContent = value;
				activityView.OnActivityChangeEvent(_curActivityContent,activityStartTime,activityFinishTime);
				
				string[] strs=_curActivityContent.Split(';');
				for(int i=0;i<strs.Length;i++)
				{
					if(!strs[i].Equals(string.Empty))
					{
						string[] subStrs = strs[i].Split(':');
						if(subStrs.Length==2)
						{
							ActivityType type = ExMethod.Convert2EnumType<ActivityType>(subStrs[0]);
							if (type==ActivityType.COIN)
							{
								// Invariant culture, so "1.5" parses the same on devices that use
								// a comma as the decimal separator.
								CoinRate= float.Parse(subStrs[1], CultureInfo.InvariantCulture);
							}
							else if (type == ActivityType.GEM)
							{
								GemRate = float.Parse(subStrs[1], CultureInfo.InvariantCulture);
							}
							else
							{
								Debug.LogError("ActivityType Type Not Exists!");
							}
						}
					}
				}
			}

		}
	}
	
	#endregion
	

	private float coinRate;
	/// <summary>
	/// Outside an activity the multiplier reads as 1 whatever rate is stored, so rates parsed from
	/// an upcoming activity's content have no effect until it starts.
	/// </summary>
	public float CoinRate
	{
		get
		{
			if (!bInActivity)
			{
				return 1;
			}
			return coinRate;
		}
		private set
		{
			coinRate = value;
		}
	}
	
	private float gemRate;
	public float GemRate
	{
		get
		{
			if (!bInActivity)
			{
				return 1;
			}
			return gemRate;
		}
		private set
		{
			gemRate = value;
		}
	} 
	
	/// <summary>
	/// True when any super-role period contains the current server time, with both ends inclusive;
	/// false for an empty list.
	/// </summary>
	public bool IsSuperRoleActive()
	{
		if (SuperRoleLst.Count == 0)
		{
			return false;
		}
		
		for (int i = 0; i < SuperRoleLst.Count; i++)
		{
			if (SuperRoleLst[i].StartDate.CompareTo(CurServerTime) <= 0 && SuperRoleLst[i].FinishDate.CompareTo(CurServerTime) >= 0)
			{
				return true;
			}
		}
		
		return false;
	}
	
	private bool bInActivity;
	/// <summary>
	/// Returns the activity content for a moment and, as a side effect, sets bInActivity and the
	/// start and finish window. Flash awards are checked first by inclusive date range, then weekly
	/// entries for the same weekday. If none is running, bInActivity becomes false and the first
	/// same-day weekly entry not yet started is returned. Only with _flag set does that case also
	/// move the window to the returned entry. An empty string means nothing is left today.
	/// </summary>
	public string this[DateTime _curTime,bool _flag = false]
	{
		get{

			bInActivity = true;
			int _int = 0;
			for (_int = 0; _int < FlashAwardInfoLst.Count; _int++)
			{
				if(FlashAwardInfoLst[_int].StartTime.CompareTo(_curTime) <= 0 && FlashAwardInfoLst[_int].FinishTime.CompareTo(_curTime) >= 0)
				{
					activityStartTime = FlashAwardInfoLst[_int].StartTime;
					activityFinishTime = FlashAwardInfoLst[_int].FinishTime;
					return FlashAwardInfoLst[_int].ActivityContent;
				}
			}
		
			// Minutes since midnight, the unit of WeeklyInfo times: 14:30 gives 870, so an entry
			// from 840 to 900 matches and its window becomes 14:00 to 15:00.
			int hm=_curTime.Minute+_curTime.Hour*60;
			for (_int = 0; _int < WeeklyInfoLst.Count; _int++)
			{
				if (WeeklyInfoLst[_int].WeekDayID == _curTime.DayOfWeek)
				{
					if (WeeklyInfoLst[_int].StartTime <= hm)
					{
						if (WeeklyInfoLst[_int].FinishTime >= hm)
						{
							activityStartTime = new DateTime(_curTime.Year,_curTime.Month,_curTime.Day,WeeklyInfoLst[_int].StartTime/60,WeeklyInfoLst[_int].StartTime%60,0);
							// A finish of 1440 or more is not an hour of this day, so the window
							// ends at 23:59:59 instead.
							if (WeeklyInfoLst[_int].FinishTime/60>23)
							{
								activityFinishTime = new DateTime(_curTime.Year, _curTime.Month, _curTime.Day, 23, 59, 59);
							}
							else
							{
								activityFinishTime = new DateTime(_curTime.Year, _curTime.Month, _curTime.Day, WeeklyInfoLst[_int].FinishTime/60, WeeklyInfoLst[_int].FinishTime%60, 0);
							}
						
							return WeeklyInfoLst[_int].ActivityContent;
						}
					}
				}
			}
		
			bInActivity = false;

			// Entries are taken in list order, not by nearest start, so the first later entry
			// listed for this weekday wins.
			for (_int = 0; _int < WeeklyInfoLst.Count; _int++)
			{
				if (WeeklyInfoLst[_int].WeekDayID == _curTime.DayOfWeek)
				{
					if (WeeklyInfoLst[_int].StartTime >= hm)
					{
						if(_flag)
						{
							activityStartTime = new DateTime(_curTime.Year,_curTime.Month,_curTime.Day,WeeklyInfoLst[_int].StartTime/60,WeeklyInfoLst[_int].StartTime%60,0);
							if (WeeklyInfoLst[_int].FinishTime/60>23)
							{
								activityFinishTime = new DateTime(_curTime.Year, _curTime.Month, _curTime.Day, 23, 59, 59);
							}
							else
							{
								activityFinishTime = new DateTime(_curTime.Year, _curTime.Month, _curTime.Day, WeeklyInfoLst[_int].FinishTime/60, WeeklyInfoLst[_int].FinishTime%60, 0);
							}
						}

						return WeeklyInfoLst[_int].ActivityContent;
					}
				}
			}

		return string.Empty;
		}
	}


	public static ActivityLogic m_pIns = null;
	
	/// <summary>
	/// Registers the shared instance and picks the endpoint, so it must run before FetchInfo is
	/// called.
	/// </summary>
	private void Awake()
	{
		m_pIns = this;
		
		if (enableDevUrl)
		{
			url = "http://api.example/test/1.6_test/get_activity_info.php";
		}
		else
		{
			url = "http://api.example/1.6/get_activity_info.php";
		}
	}

	private void Start()
	{
		CoinRate = 1.0f;
		GemRate = 1.0f;
	}
	
	/// <summary>
	/// _param is split on '|' and its second part parsed as JSON with SuperRole, Weekly, FlashAward
	/// and CurTime members. A section equal to an empty string is replaced by the copy cached under
	/// its LocalInfoLogic key. "-1" means no entries and is never cached; anything else is cached
	/// for next time. Each list is cleared and rebuilt before the clock is recorded.
	/// </summary>
	private void onSuccess(string _param)
	{
		tickEnable = true;
		string[] strings =  _param.Split('|');
		JsonData jsonData = JsonMapper.ToObject(strings[1]);
		JsonData superRoleDataLst =jsonData["SuperRole"];
		if(superRoleDataLst.Equals(string.Empty))
		{
			superRoleDataLst = JsonMapper.ToObject(LocalInfoLogic.m_pIns.GetString("SuperRoleInfo",string.Empty));
		}
		else 
		{
			if(!superRoleDataLst.ToString().Equals("-1"))
			{
				LocalInfoLogic.m_pIns.SetString("SuperRoleInfo",superRoleDataLst.ToJson()); 
			}
		}
		SuperRoleLst.Clear();
		if(!superRoleDataLst.ToString().Equals("-1"))
		{
			for(int i=0;i<superRoleDataLst.Count;i++)
			{
				JsonData item = superRoleDataLst[i] as JsonData;
				SuperRoleLst.Add(new SuperRoleInfo(item["START_DATE"].ToString(),item["FINISH_DATE"].ToString()));
			}
		}
		
		JsonData weeklyLst =jsonData["Weekly"];
		if(weeklyLst.Equals(string.Empty))
		{
			weeklyLst = JsonMapper.ToObject(LocalInfoLogic.m_pIns.GetString("WeeklyActivityInfo",string.Empty));
		}
		else
		{
			if(!weeklyLst.ToString().Equals("-1"))
			{
				LocalInfoLogic.m_pIns.SetString("WeeklyActivityInfo",weeklyLst.ToJson());
			}
		}	
		
		WeeklyInfoLst.Clear();
		if(!weeklyLst.ToString().Equals("-1"))
		{
			for(int i=0;i<weeklyLst.Count;i++)
			{
				JsonData item = weeklyLst[i] as JsonData;
				WeeklyInfoLst.Add(new WeeklyInfo(item["WEEKDAY_ID"].ToString(),item["ACTIVITY_ID"].ToString(),item["START_TIME"].ToString(),item["FINISH_TIME"].ToString(),item["ACTIVITY_CONTENT"].ToString()));
			}
		}
		
		JsonData flashLst =jsonData["FlashAward"];
		if(flashLst.Equals(string.Empty))
		{
			flashLst = JsonMapper.ToObject(LocalInfoLogic.m_pIns.GetString("FlashAwardActivityInfo",string.Empty));
		}
		else
		{
			if(!flashLst.ToString().Equals("-1"))
			{
				LocalInfoLogic.m_pIns.SetString("FlashAwardActivityInfo",flashLst.ToJson());
			}
		}
		FlashAwardInfoLst.Clear();
		if(!flashLst.ToString().Equals("-1"))
		{
			for(int i=0;i<flashLst.Count;i++)
			{
				JsonData item = flashLst[i] as JsonData;
				FlashAwardInfoLst.Add(new FlashAwardInfo(item["START_TIME"].ToString(),item["FINISH_TIME"].ToString(),item["ACTIVITY_CONTENT"].ToString()));
			}
		}
		
		JsonData jsonDataTime = jsonData["CurTime"];
		// Paired with StartTime on the next line; Update adds local elapsed time to this, so both
		// must be taken at the same moment.
		ServerTimeWhenStart = DateTime.Parse(jsonDataTime.ToString());
		StartTime = DateTime.Now;
		curActivityContent = this[ServerTimeWhenStart,true];
	}
	

	/// <summary>
	/// Example: the server said 10:00 and 90 seconds have passed locally, so CurServerTime becomes
	/// 10:01:30. Setting it can change the content when the date rolls over, before the checks
	/// below read it.
	/// </summary>
	private void Update()
	{
		if (!tickEnable)
		{
			return;
		}
		CurServerTime = ServerTimeWhenStart.Add(DateTime.Now.Subtract(StartTime));

		// No activity today or later today, so the view is told it has finished on every frame.
		if (curActivityContent.Equals(string.Empty))
		{
			activityView.OnActivityFinish();
			return;
		}
		
		if (bInActivity)
		{
			// Once past the finish, the lookup runs again so that a later same-day entry, or
			// nothing, replaces the ended one.
			if (CurServerTime.CompareTo(activityFinishTime) >= 0)
			{
				bInActivity = false;
				curActivityContent = this[CurServerTime,true];
				activityView.OnActivityFinish();
			}
			else
			{
				activityView.OnActivityPreFinish(activityFinishTime.Subtract(CurServerTime));
			}
		}
		else
		{
			// Within the hour before the start the view gets a countdown, and inside the window
			// the activity begins. Otherwise, such as after a window that has already passed, it
			// is reported finished.
			if (activityStartTime.CompareTo(CurServerTime) >= 0 && activityStartTime.Subtract(CurServerTime).TotalMinutes <= 60)
			{
				activityView.OnActivityPreStart(activityStartTime.Subtract(CurServerTime));
			}
			else if (CurServerTime.CompareTo(activityStartTime) >= 0 && CurServerTime.CompareTo(activityFinishTime) <= 0)
			{
				bInActivity = true;
				activityView.OnActivityStart();
			}
			else
			{
				activityView.OnActivityFinish();
			}
		}
	}

	/// <summary>
	/// Asks the server for the activity schedule of this channel, signed with its secret key.
	/// </summary>
	public void FetchInfo(string _idg, string _secretKey, string _channelID, Action<string, Action<string>, Action<string>> _requestServer, IActivityView _activityView)
	{
		activityView = _activityView;
		// The sign is the MD5 hex of idg, channel id and secret key concatenated in that order;
		// the key itself is not put in the query. The request delegate receives onSuccess and
		// onFail as its callbacks.
		_requestServer(url + "?idg=" + _idg + "&channel_id=" + _channelID + "&sign=" + ServerCommon.Md5Sum(_idg + _channelID + _secretKey), onSuccess, onFail);
	}

	private void onFailNoServer()
	{
		onFail("没有后台");
	}

	private void onFail(string _param)
	{
		// Stops ticking and resets the stored rates; the lists from an earlier success are kept.
		tickEnable = false;
		CoinRate = 1.0f;
		GemRate = 1.0f;
	}
}


#region Init Struct

/// <summary>
/// Period during which IsSuperRoleActive reports true; both strings are parsed with DateTime.Parse
/// in the current culture.
/// </summary>
public struct SuperRoleInfo
{
	public DateTime StartDate;
	public DateTime FinishDate;

	public SuperRoleInfo(string _startDate, string _finishDate)
	{
		StartDate = DateTime.Parse(_startDate);
		FinishDate = DateTime.Parse(_finishDate);
	}
}

/// <summary>
/// One weekly slot. WeekDayID is cast from an integer to DayOfWeek, where 0 is Sunday; StartTime
/// and FinishTime are minutes after midnight, as the indexer reads them.
/// </summary>
public struct WeeklyInfo
{
	public DayOfWeek WeekDayID;
	public int ActivityID;
	public int StartTime;
	public int FinishTime;
	public string ActivityContent;

	public WeeklyInfo(string _weekID,string _activityID, string _startTime, string _finishTime, string _content)
	{
		WeekDayID = (DayOfWeek) (int.Parse(_weekID));
		ActivityID =int.Parse(_activityID);
		StartTime = int.Parse(_startTime);
		FinishTime = int.Parse(_finishTime);
		ActivityContent = _content;
	}
}

/// <summary>
/// A one-off activity between two absolute times; it takes priority over weekly slots in the
/// indexer.
/// </summary>
public struct FlashAwardInfo
{
	public DateTime StartTime;
	public DateTime FinishTime;
	public string ActivityContent;

	public FlashAwardInfo(string _startTime, string _finishTime, string _content)
	{
		StartTime = DateTime.Parse(_startTime);
		FinishTime = DateTime.Parse(_finishTime);
		ActivityContent = _content;
	}
}

#endregion
