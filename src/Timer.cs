/*
 * A polled countdown that TimerManager ticks each frame. Construction and Reset register the timer
 * in its finished state, and StartCount lets it run. A ONCE timer fires its callback once; other
 * drive types fire it repeatedly.
 */
using UnityEngine;
using System;

public class Timer
{
    #region 构造函数
    public Timer(DRIVE_TYPE _driveType = DRIVE_TYPE.NONE,float _conditionTime = 0, Action _callBack = null)
    {
        srcTime = _conditionTime;
        callBack = _callBack;
        driveType = _driveType;

        timeCounter = 0;
        IsFinish = true;
		
		MonoSingleton<TimerManager>.instance.Regist(this, driveType);
    }
    #endregion
    #region 成员变量
    private float srcTime;

    //时间计时器初始值都为0
    private float timeCounter = 0;

    //计时器中断状态
    public bool IsFinish
    {
        get;
        private set;
    }

    private Action callBack;

    private DRIVE_TYPE driveType;

    #endregion
    #region 内部方法
    public void DriveUpdateOnce()
    {
        if (IsFinish)
        {
            return;
        }

        // The threshold is checked before frame time is added, so with a 1 s limit and 0.4 s
        // frames the counter reads 0.4, 0.8 and 1.2, and the callback fires on the fourth tick.
        if (timeCounter >= srcTime)
        {
			IsFinish = true;

            if (callBack != null)
            {
                callBack();
            }	
        }
        else
        {
            timeCounter += Time.deltaTime;
        }
    }

    public void DriveUpdateTimes()
    {
        if (IsFinish)
        {
            return;
        }

        if (timeCounter >= srcTime)
        {
            // Zeroing drops any overshoot, so each period starts from 0.
            timeCounter = 0;
            if (callBack != null)
            {
                callBack();
            }
        }
        else
        {
            timeCounter += Time.deltaTime;
        }
    }

	public Timer Reset(DRIVE_TYPE _driveType = DRIVE_TYPE.NONE,float _conditionTime = -1,Action _callBack = null)
    {
		//这里采用大于的主要原因是，0的时候可能会有较大的开销
        if (_conditionTime > 0)
        {
            srcTime = _conditionTime;
        }

        if (_callBack != null)
        {
            callBack = _callBack;
        }

		if (_driveType != DRIVE_TYPE.NONE)
        {
            driveType = _driveType;
        }

		// The counter always restarts and the timer is left stopped, so callers chain StartCount
		// on the returned timer.
		timeCounter = 0;
        IsFinish = true;
        MonoSingleton<TimerManager>.instance.Regist(this, driveType);
		
		return this;
    }

    public void PauseCount(bool _state)
    {
        // PauseCount(false) resumes without clearing timeCounter, so counting continues from where
        // it stopped.
        IsFinish = _state;
    }

	public void StartCount()
    {
        IsFinish = false;
    }

    #endregion
}
