using System;
using UnityEngine;

/// <summary>
/// Runs the bounce pads on the runner: RoleControl jumps the pad's height on its next grounded frame,
/// and while in the air (twice the time to the top of the jump) its speed along the road is the pad's
/// ZSpeed. Like AccelerateTrickLogic, one pad acts at a time and the speed goes back only while it is
/// still the one the bounce set.
/// </summary>
public class BounceTrickLogic
{
    private static BounceTrickLogic _pIns;
    public static BounceTrickLogic m_pIns
    {
        get
        {
            if (null == _pIns)
            {
                _pIns = new BounceTrickLogic();
            }
            return _pIns;
        }
    }

    private Timer timer;
    private bool inBounce = false;
    private float deltaSpeed;
    private float changedSpeed;

    private BounceTrickLogic()
    {
        timer = new Timer(DRIVE_TYPE.ONCE, 0, new Action(RestoreSpeed));
    }

    public void StartBounce(BounceTrick _trick)
    {
        RestoreSpeed();
        AccelerateTrickLogic.m_pIns.RestoreSpeed();

        float timeToTop = RoleControl.m_pIns.GetTimeLength(_trick.Info.YHeight);
        RoleControl.m_pIns.ActiveJump();

        deltaSpeed = _trick.Info.ZSpeed - RoleControl.m_pIns.m_runSpeed;
        RoleControl.m_pIns.m_runSpeed += deltaSpeed;
        changedSpeed = RoleControl.m_pIns.m_runSpeed;
        inBounce = true;
        RoleControl.m_pIns.BInBounceState = true;

        timer.Reset(DRIVE_TYPE.ONCE, timeToTop * 2f);
        timer.StartCount();
    }

    public void RestoreSpeed()
    {
        timer.PauseCount(true);
        if (!inBounce)
        {
            return;
        }
        inBounce = false;
        if (Mathf.Approximately(RoleControl.m_pIns.m_runSpeed, changedSpeed))
        {
            RoleControl.m_pIns.m_runSpeed -= deltaSpeed;
        }
        RoleControl.m_pIns.BInBounceState = false;
    }
}
