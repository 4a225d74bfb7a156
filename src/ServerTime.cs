/*
 * Fetches the server's date string on start and each time the app resumes, keeps it in DateString
 * and raises a success or failure event. The object survives scene loads. Each request times out
 * after 20 seconds, and failures retry from a shared counter of two.
 */
using System.Collections;
using UnityEngine;

public class ServerTime : MonoBehaviour
{

	public static ServerTime m_pIns; 
	
	private float waitTime = 20;
	
	private float yieldWait = 0.5f;
	
	private string dateString = string.Empty;
 
	private int requestTimes = 2;
	
	public string DateString
	{
		get
		{
			return dateString;
		}
	}
	
	
	private static readonly string url = "http://plugin.example/servertime.php";

	public static event EventResult OnGetServerTimeSuccess;
	public static event EventResult OnGetServerTimeFailed;

	
	private void Awake()
	{
		m_pIns = this;
		
		DontDestroyOnLoad(this);
	}

	private void Start()
	{
		StartCoroutine(RequestServerTime());
	}

	private void OnApplicationPause(bool _pause)
	{
		if (!_pause)
		{
			StartCoroutine(RequestServerTime());
		}
	}

 
	
	public IEnumerator RequestServerTime()
	{
		WWW wwwPost = new WWW(url);
		float stop = Time.time + waitTime;
		while (!wwwPost.isDone && stop > Time.time)
		{
			yield return new WaitForSeconds(yieldWait);
		}
 
		if (!wwwPost.isDone)
		{
			dateString = string.Empty;
		}
		else if (wwwPost.error != null)
		{
			dateString = string.Empty;
		}
		else if (wwwPost.text.StartsWith("DATE:"))
		{
			// Only the "DATE:" prefix is stripped; the rest is passed on as given.
			dateString = wwwPost.text.Replace("DATE:", string.Empty);
			if (OnGetServerTimeSuccess != null)
			{
				OnGetServerTimeSuccess(dateString);
			}
		}
		else
		{
			dateString = string.Empty;
		}

		if (dateString == string.Empty)
		{
			// The counter is never refilled, so once the first two retries are used every later
			// failure is reported at once.
			if (requestTimes > 0)
			{
				requestTimes--;
				StartCoroutine(RequestServerTime());
			}
			else
			{
				if (OnGetServerTimeFailed != null)
				{
					OnGetServerTimeFailed(dateString);
				}
			}
		}
	}


}
