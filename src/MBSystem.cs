/// <summary>
/// The magic box system of a run; Reset ends the box effect when a run is left.
/// </summary>
public class MBSystem
{
    private static MBSystem _pIns = null;
    public static MBSystem m_pIns
    {
        get
        {
            if (_pIns == null)
            {
                _pIns = new MBSystem();
            }
            return _pIns;
        }
    }

    public void Reset()
    {
        if (MagicBoxManager.m_pIns != null)
        {
            MagicBoxManager.m_pIns.Reset();
        }
    }
}
