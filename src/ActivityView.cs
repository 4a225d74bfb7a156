/*
 * Turns ActivityLogic's callbacks into UI and game state. Countdowns and the end display go to
 * TimeLimitView, and GameRunningData.m_bIsActivityAwared is set true when an activity starts or
 * runs and false when it finishes.
 */
using System; 
using UnityEngine;
 
public class ActivityView : MonoBehaviour,IActivityView
{
	public static ActivityView m_pIns = null;

	private void Awake()
	{
		m_pIns = this;
	}

	public void OnActivityPreStart(TimeSpan _countDown)
	{
		TimeLimitView.instance.DisPlayActivityCountDown(_countDown, GameRunningData.m_pIns.m_bIsActivityAwared);
	} 
	
	public void OnActivityStart()
	{
		GameRunningData.m_pIns.m_bIsActivityAwared = true;
	}

	/// <summary>
	/// The countdown is shown with the flag's value from before this call sets it true.
	/// </summary>
	public void OnActivityPreFinish(TimeSpan _countDown)
	{
		TimeLimitView.instance.DisPlayActivityCountDown(_countDown, GameRunningData.m_pIns.m_bIsActivityAwared);
		GameRunningData.m_pIns.m_bIsActivityAwared = true;
	}

	public void OnActivityFinish()
	{
		TimeLimitView.instance.ActivityOver();
		GameRunningData.m_pIns.m_bIsActivityAwared = false;
	}

	public void OnActivityChangeEvent(string _content,DateTime _startTime, DateTime _finishTime)
	{
	}
}
