using System;
using UnityEngine;

/// <summary>
/// Runs the speed pads on the runner: an accelerate or decelerate pad changes the speed for its
/// Duration, a bounce (BounceTrickLogic) for its time in the air, then RestoreSpeed takes the change
/// off again. Only one pad acts at a time, so a new pad ends the last one first. The change is undone
/// only while the run speed is still the one it set; a run restarted in between (RoleControl.Reset)
/// keeps its fresh speed.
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
    /// <summary> Ends the state of the pad that acts (accelerating or bouncing). </summary>
    private Action endState;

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
        ChangeSpeed(RoleControl.m_pIns.m_runSpeed * (_info.SpeedRate - 1f), _info.Duration, endAccelerate);
        RoleRunLogic.m_pIns.CurStatisticsInfo.Score += _info.Score;
    }

    private static void endAccelerate()
    {
        RoleControl.m_pIns.BInAccelerateState = false;
        RoleControl.m_pIns.HideAcceEff();
    }

    /// <summary>
    /// Adds _deltaSpeed to the run speed for _duration seconds; _endState runs when it is taken off.
    /// The pad that acted before must already be ended (RestoreSpeed).
    /// </summary>
    public void ChangeSpeed(float _deltaSpeed, float _duration, Action _endState)
    {
        deltaSpeed = _deltaSpeed;
        RoleControl.m_pIns.m_runSpeed += deltaSpeed;
        changedSpeed = RoleControl.m_pIns.m_runSpeed;
        endState = _endState;
        inChange = true;

        timer.Reset(DRIVE_TYPE.ONCE, _duration);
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
        endState();
    }
}
