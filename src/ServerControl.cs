/*
 * Reads channel configuration and starts the activity fetch. CallBackJava receives the app id,
 * secret key, URL, database environment and an optional 360 SDK switch as one semicolon-separated
 * string, stores them and calls fetchInfo. OnApplicationPause refreshes the channel id from the
 * payment channel and fetches again. RequestServer separately polls a URL and parses an Info
 * response into a ServerInfo. It raises static success or failure events after a limited number of
 * retries.
 */
using UnityEngine;
using System.Collections;
using LitJson;

/// <summary>
/// Channel settings read from a JSON object. Every field is kept as the returned string except
/// versionCode, and the defaults remain only if parsing yields null.
/// </summary>
public class ServerInfo
{
	public string id;
	public string channelID;
	public string channelName;
	public string enableUpdate;
	public int versionCode;
	public string downloadURL;
	public string enableAD = "0";			// 是否开启广告1是开启0是关闭
	public string enableShare = "0";		// 是否开启分享功能
	public string enableSecondIAPTip = "1";	// 是否开启SecondIAP
	public string enable_IAP_TIP="0";       //是否开启爽点提示购买
	public string pay_Channel="0";          //打开是0  移动1 联通2

	public ServerInfo(string jsonData)
	{
		JsonData data = JsonMapper.ToObject(jsonData);
		if (data != null)
		{
			id = data["IDG"].ToString();
			channelID = data["CHANNEL_ID"].ToString();
			channelName = data["CHANNEL_NAME"].ToString();
			
			versionCode = int.Parse(data["VERSION_CODE"].ToString());
			enableUpdate = data["ENABLE_UPDATE"].ToString();
			
			downloadURL = data["URL_DOWNLOAD"].ToString();
			enableAD = data["ENABLE_AD"].ToString();
			enableSecondIAPTip = data["ENABLE_SECOND_IAP"].ToString();
			enableShare = data["ENABLE_SHARE"].ToString();
			enable_IAP_TIP = data["ENABLE_IAP_TIP"].ToString();
			pay_Channel = data["ENABLE_PAY_CHANNEL"].ToString();
		}
	} 

	public override string ToString()
	{
		return id + "\t" + channelID + "\t" + channelName + "\t"+enable_IAP_TIP;
	}
}


public partial class ServerControl : MonoBehaviour 
{
	public static ServerControl m_pIns = null;
	
	public static event EventResultWithServerInfo OnGetServerControlInfoSuccess;
	public static event EventResultNoParam OnGetServerControlInfoFailed;
	
	public static event EventResult OnConnectionFailed;
	public static event EventResult OnConnectionSuccess;
	public ServerInfo m_ServerInfo;
	private bool active360SDK = false;
	public static event System.Action<bool> On360SDKSwitchChangeEvent = null;
	
	/// <summary>
	/// Defaults that stay in use until CallBackJava overwrites them with fields from its callback
	/// string.
	/// </summary>
	private string idg = "YOUR_APP_ID";
	private string secretKey = "YOUR_SECRET_KEY";
	private string url = "http://api.example/1.6/manager_channel_name.php";
	private float waitTime = 20;
	private float yieldWait = 0.5f;

	/// <summary>
	/// Retries left, shared by every RequestServer call and never refilled, so there are at most
	/// three attempts in total for this component's lifetime.
	/// </summary>
	private int requestTimes = 2;
	
	private string dataString = string.Empty;
	
	/// <summary>
	/// Sent as channel_id; changed only in OnApplicationPause, and only for the three-network and
	/// Apple payment channels.
	/// </summary>
	private string channelID="unknown";
	private string channelAppleId="APPLE";
	
	public string GetIDG()
	{
		return idg;
	}
	
	public string GetHashKey()
	{
		return secretKey;
	}
	
	private void Awake()
	{
		m_pIns = this;
	}
	
	private void OnApplicationPause()
	{
		if (PGIAPManager.sharedInstance.payChannel==PAY_CHANNEL.PC_THREENET)
		{
			PayThreeNet info = (PayThreeNet)PGIAPManager.sharedInstance.payInfo;
			channelID = info.GetChannelID();
		}else if (PGIAPManager.sharedInstance.payChannel==PAY_CHANNEL.PC_APPLE)
		{
			channelID = channelAppleId;
		} 
		fetchInfo();
	}
 
	
	/// <summary>
	/// Expects at least four ';' fields: id, secret key, URL and database environment, then an
	/// optional fifth "true"/"false" for the 360 SDK. CallBack2Java is given the new values before
	/// the fields below are updated.
	/// </summary>
	private void CallBackJava(string _result)
	{
		Debug.LogError("result received");
		string[] strs = _result.Split(';');
		
		PGIAPManager.sharedInstance.dbEnv = ExMethod.Convert2EnumType<DB_ENV>(strs[3]);
		
		CallBack2Java(strs[0], strs[1], strs[2]);
		
		if(strs.Length >= 5)
		{
			Init360SDK(strs[4]);
		}

		idg = strs[0];
		secretKey = strs[1];
		url = strs[2];

		fetchInfo();
	}
	
	
	private void fetchInfo()
	{
		// ActivityLogic.m_pIns must already exist; its success and fail handlers are run through
		// ActivityControl's request function.
		ActivityLogic.m_pIns.FetchInfo(idg,secretKey,channelID,ActivityControl.m_pIns.RequestServer,ActivityView.m_pIns);
	}
	
	 

	public bool Active360SDK
	{
		get
		{
			return active360SDK;
		}
		// Raises the change event on every assignment, even when the value is unchanged.
		private set
		{
			active360SDK=value;
			if(On360SDKSwitchChangeEvent!=null)
			{
				On360SDKSwitchChangeEvent(value);
			}
		}
	}
	
	private void Init360SDK(string _active360SDK)
	{
		Debug.LogError("---------Init360SDK!!!!!!!!!!!!!!!!");
		// Case-insensitive, so "True" and "TRUE" turn it on and anything else turns it off.
		Active360SDK = _active360SDK.ToLower().Equals("true");
	}
	
	public bool checkNetwork()
	{
		// Only NotReachable returns false. The events carry a code and message pair, with "0" for
		// a connection and "100" for no network.
		bool network = true;
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			if(OnConnectionFailed != null)
			{
				OnConnectionFailed(new string[]{"100", "Network is not reachable"});
			}
			network = false;
		} 
		else if(Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
		{
			if(OnConnectionSuccess != null)
			{
				OnConnectionSuccess(new string[]{"0", "Carrier used"});
			}
		} 
		else if(Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
		{
			if(OnConnectionSuccess != null)
			{
				OnConnectionSuccess(new string[]{"0", "Wifi used"});
			}
		}
		
		return network;
	} 
	
	public IEnumerator RequestServer(string _url)
	{
		// Its result only raises events; the request below is sent either way.
		checkNetwork();
		WWW wwwPost = new WWW(_url);
		float stop = Time.time + waitTime;
		// Polls every half second for up to 20 seconds; a request still pending after that counts
		// as failed.
		while (!wwwPost.isDone && stop > Time.time)
		{
			yield return new WaitForSeconds(yieldWait);
		}
 
 		
		if (!wwwPost.isDone)
		{
			dataString = string.Empty;
		}
		else if (wwwPost.error != null)
		{
			dataString = string.Empty;
		}
		else if (wwwPost.text.StartsWith("Info|"))
		{
			string[] _strs = wwwPost.text.Split('|');
			// Expects "Info|...|json" with a third field longer than three characters; anything
			// shorter counts as a failure.
			if (_strs.Length >= 3 && _strs[2].Length > 3)
			{
				dataString = _strs[2];
				ServerInfo _sInfo = new ServerInfo(dataString);
				m_ServerInfo = _sInfo;
 
				if(OnGetServerControlInfoSuccess != null)
				{
					OnGetServerControlInfoSuccess(_sInfo);
				}
				_sInfo = null;
			}
			else
			{
				dataString = string.Empty;
			}
		}
		else
		{
			dataString = string.Empty;
		}
		
		if (dataString == string.Empty)
		{
			if (requestTimes > 0)
			{
				requestTimes--;
				// Each retry is a fresh coroutine on the same URL; once requestTimes reaches zero
				// the failure event fires instead.
				StartCoroutine(RequestServer(_url));
			}
			else
			{
				if(OnGetServerControlInfoFailed != null)
				{
					OnGetServerControlInfoFailed();
				}
			}
		}
	}
}
