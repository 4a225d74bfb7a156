/// <summary>
/// Runs the bounce pads on the runner: RoleControl jumps the pad's height on its next grounded frame,
/// and while in the air (twice the time to the top of the jump) its speed along the road is the pad's
/// ZSpeed. The speed change is AccelerateTrickLogic's, so one pad acts at a time.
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

    public void StartBounce(BounceTrick _trick)
    {
        AccelerateTrickLogic.m_pIns.RestoreSpeed();

        float timeToTop = RoleControl.m_pIns.GetTimeLength(_trick.Info.YHeight);
        RoleControl.m_pIns.ActiveJump();

        RoleControl.m_pIns.BInBounceState = true;
        AccelerateTrickLogic.m_pIns.ChangeSpeed(_trick.Info.ZSpeed - RoleControl.m_pIns.m_runSpeed, timeToTop * 2f,
            () => RoleControl.m_pIns.BInBounceState = false);
    }
}
