/*
 * Lazily creates one shared ChipManager through double-checked locking in m_pIns, and its
 * construction builds a ChipConfig. The chip XML is therefore parsed on the first access to
 * m_pIns, not at startup.
 */
using GameLogicNew.RoleLogicNew;

//享元模式
public class ChipManager
{
    private ChipManager()
    {
        this.init();
    }

    #region 单列模式
    private static readonly object lockHelper = new object();
    private static ChipManager _pIns = null;
    public static ChipManager m_pIns
    {
        get
        {
            if (_pIns == null)
            {
                lock (lockHelper)
                {
                    if (_pIns == null)
                    {
                        _pIns = new ChipManager();
                    }
                }
            }
            return _pIns;
        }
        // The setter is empty, so assignments to m_pIns are ignored.
        private set
        {

        }
    }
    #endregion

    //获得的数据
    public ChipConfig ConfigInfo { get; protected set; }

    //重置
    private void init()
    {
        this.ConfigInfo = new ChipConfig();
    }
}
