/// <summary>
/// The player's magic box state: the common level of every box type (saved) and the type won
/// for the coming run (-1 when none).
/// </summary>
public class MagicBoxRunningData
{
    private const string LEVEL_KEY = "MBCommonCurLevel";

    public MagicBoxRunningData()
    {
        CommonCurLevel = LocalInfoLogic.m_pIns.GetInt(LEVEL_KEY, 0);
        CurActiveMB = -1;
    }

    public int CommonCurLevel { get; private set; }

    /// <summary> 当前生效的魔力盒类型(MagicBoxType), -1 表示无 </summary>
    public int CurActiveMB { get; private set; }

    public void ActiveMBType(int _mbType)
    {
        CurActiveMB = _mbType;
    }

    /// <summary>
    /// Ends the run's box effect.
    /// </summary>
    public void Reset()
    {
        CurActiveMB = -1;
    }

    /// <summary>
    /// Raises the common level by one, up to the table's last level, and saves it.
    /// </summary>
    public void Upgrade()
    {
        if (CommonCurLevel < MagicBoxConfig.LEVEL_COUNT - 1)
        {
            CommonCurLevel++;
            LocalInfoLogic.m_pIns.SetInt(LEVEL_KEY, CommonCurLevel);
        }
    }
}
