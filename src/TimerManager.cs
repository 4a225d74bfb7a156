/*
 * Ticks every registered timer once per frame, keeping timers and their drive types in two lists
 * that share indexes. Regist adds a timer or updates its drive type, and UnRegist removes both
 * entries together so the lists stay aligned.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TimerManager:MonoSingleton<TimerManager> 
{
    
	private IList<Timer> timerLst;
    private IList<DRIVE_TYPE> driveTypeLst;

    protected override void Init()
    {
        // This runs only when the instance getter creates the object, so a TimerManager placed in
        // a scene stays visible in the hierarchy.
        base.gameObject.hideFlags = HideFlags.HideInHierarchy;
    }

    void Update()
    {
        if (timerLst == null)
        {
            return;
        }
        for (int i = 0; i < timerLst.Count; i++)
        {
            // Only ONCE uses the single-shot path; every other drive type, NONE included, repeats.
            if (driveTypeLst[i] == DRIVE_TYPE.ONCE)
            {
                timerLst[i].DriveUpdateOnce();
            }
            else
            {
                timerLst[i].DriveUpdateTimes();
            }

        }
    }

    //如果存在就更新其次跳跃的方式
    public void Regist(Timer _timer,DRIVE_TYPE _driveType)
    {
        if (_timer == null)
        {
            return;
        }

		if (timerLst == null)
        {
            timerLst = new List<Timer>();
            driveTypeLst = new List<DRIVE_TYPE>();
        }

        int index = timerLst.GetIndex(_timer);
        if (index == -1)
        {
            timerLst.Add(_timer);
            driveTypeLst.Add(_driveType);
        }
        else
        {
            driveTypeLst[index] = _driveType;
        }
    }

    public void UnRegist(Timer _timer)
    {
        int index = timerLst.GetIndex(_timer);
        if (index != -1)
        {
            timerLst.RemoveAt(index);
            driveTypeLst.RemoveAt(index);
        }
    }
}
