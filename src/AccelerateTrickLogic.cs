using System;
using UnityEngine;

/// <summary>
/// Runs the accelerate and decelerate pads on the runner: the pad's speed change lasts its Duration,
/// then RestoreSpeed takes it off again. Only one pad acts at a time, so a new pad (or a bounce) ends
/// the last one first. The change is undone only while the run speed is still the one it set; a run
/// restarted in between (RoleControl.Reset) keeps its fresh speed.
/// </summary>
public class AccelerateTrickLogic
{
    private static AccelerateTrickLogic _pIns;
    public static AccelerateTrickLogic m_pIns
    {
        get
        {
            if (null == _pIns)
            {
                _pIns = new AccelerateTrickLogic();
            }
            return _pIns;
        }
    }

    private Timer timer;
    private bool inChange = false;
    private float deltaSpeed;
    private float changedSpeed;

    private AccelerateTrickLogic()
    {
        timer = new Timer(DRIVE_TYPE.ONCE, 0, new Action(RestoreSpeed));
    }

    public void StartAccelerate(AccelerateTrick _trick)
    {
        changeSpeed(_trick.Info);
        RoleControl.m_pIns.BInAccelerateState = true;
        RoleControl.m_pIns.ShowAcceEff();
    }

    public void StartDecelerate(DecelerateTrick _trick)
    {
        changeSpeed(_trick.Info);
    }

    private void changeSpeed(SpeedTrickInfo _info)
    {
        RestoreSpeed();
        BounceTrickLogic.m_pIns.RestoreSpeed();

        deltaSpeed = RoleControl.m_pIns.m_runSpeed * (_info.SpeedRate - 1f);
        RoleControl.m_pIns.m_runSpeed += deltaSpeed;
        changedSpeed = RoleControl.m_pIns.m_runSpeed;
        inChange = true;
        RoleRunLogic.m_pIns.CurStatisticsInfo.Score += _info.Score;

        timer.Reset(DRIVE_TYPE.ONCE, _info.Duration);
        timer.StartCount();
    }

    public void RestoreSpeed()
    {
        timer.PauseCount(true);
        if (!inChange)
        {
            return;
        }
        inChange = false;
        if (Mathf.Approximately(RoleControl.m_pIns.m_runSpeed, changedSpeed))
        {
            RoleControl.m_pIns.m_runSpeed -= deltaSpeed;
        }
        RoleControl.m_pIns.BInAccelerateState = false;
        RoleControl.m_pIns.HideAcceEff();
    }
}
