/// <summary>
/// The game's side of the 360 sign-in: holds whether its login hint is up, which keeps back from
/// leaving the upgrades shop. No sign-in service is called from here.
/// </summary>
public class LayoutManager4360SDK
{
    private LayoutManager4360SDK()
    {
    }

    private static LayoutManager4360SDK _pIns = null;
    public static LayoutManager4360SDK m_pIns
    {
        get
        {
            if (_pIns == null)
            {
                _pIns = new LayoutManager4360SDK();
            }
            return _pIns;
        }
    }

    public bool Is360LoginState = false;
}
