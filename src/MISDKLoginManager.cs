/// <summary>
/// The game's side of the MI sign-in: holds whether its login is in progress, which blocks the
/// back key. No sign-in service is called from here.
/// </summary>
public class MISDKLoginManager
{
    private MISDKLoginManager()
    {
    }

    private static MISDKLoginManager _pIns = null;
    public static MISDKLoginManager m_pIns
    {
        get
        {
            if (_pIns == null)
            {
                _pIns = new MISDKLoginManager();
            }
            return _pIns;
        }
    }

    public bool IsMILoginState = false;
}
