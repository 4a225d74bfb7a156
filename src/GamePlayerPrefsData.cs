/*
 * Caches daily counters (answer chances, first PK room entry, month package flag) in a lazily
 * created singleton. It loads them from LocalInfoLogic once and writes each later change straight
 * back under the same key. RefreshGameData resets all of them to their daily starting values.
 */
using GameLogicNew.RoleLogicNew;

public class GamePlayerPrefsData
{
    private GamePlayerPrefsData()
    {
        // Field initializers run before this body, so m_bIsInit is still true here and the setters
        // skip writing the just-read values back to storage.
        this.TodayAnswerChance = LocalInfoLogic.m_pIns.GetInt("TodayAnswerChance");
        this.PreWarAnswerChance = LocalInfoLogic.m_pIns.GetInt("PreWarAnswerChance");
        this.ReviveAnswerChance = LocalInfoLogic.m_pIns.GetInt("ReviveAnswerChance");
        this.TodayFirstEntryPKRoom1 = LocalInfoLogic.m_pIns.GetInt("TodayFirstEntryPKRoom1");
		this.HaveGetTodayMonthPackage = LocalInfoLogic.m_pIns.GetInt ("haveGetTodayMonthPackage");
        // This must stay after the loads, because from here on every setter persists its value.
        m_bIsInit = false;
    }

    #region 单列模式
    private static readonly object lockHelper = new object();
    private static GamePlayerPrefsData instace = null;
    public static GamePlayerPrefsData Instance
    {
        get
        {
            if (instace == null)
            {
                lock (lockHelper)
                {
                    if (instace == null)
                    {
                        instace = new GamePlayerPrefsData();
                    }
                }
            }
            return instace;
        }
        private set
        {

        }
    }
    #endregion

    #region get set functions
    private int todayAnswerChance;
    public int TodayAnswerChance { get { return this.todayAnswerChance; }
        // The private setter caches the value and persists it unless the constructor is still
        // loading; the other four properties follow the same rule with their own keys.
        private set { 
            todayAnswerChance = value;
            if (!m_bIsInit)
            {
                LocalInfoLogic.m_pIns.SetInt("TodayAnswerChance", this.todayAnswerChance);
            }
        } 
    }
    public void SetTodayAnswerChanceValue(int _value)
    {
        this.TodayAnswerChance = _value;
    }

    private int preWarAnswerChance;
    public int PreWarAnswerChance { get { return this.preWarAnswerChance; }
        private set
        {
            preWarAnswerChance = value;
            if (!m_bIsInit)
            {
                LocalInfoLogic.m_pIns.SetInt("PreWarAnswerChance", this.preWarAnswerChance);
            }
        }
    }
    public void SetPreWarAnswerChanceValue(int _value)
    {
        this.PreWarAnswerChance = _value;
    }

    private int reviveAnswerChance;
    public int ReviveAnswerChance {
        get { return this.reviveAnswerChance; }
        private set
        {
            reviveAnswerChance = value;
            if (!m_bIsInit)
            {
                LocalInfoLogic.m_pIns.SetInt("ReviveAnswerChance", this.reviveAnswerChance);
            }
        }
    }
    public void SetReviveAnswerChanceValue(int _value)
    {
        this.ReviveAnswerChance = _value;
    }

    private int todayFirstEntryPKRoom1;
    public int TodayFirstEntryPKRoom1
    {
        get { return this.todayFirstEntryPKRoom1; }
        private set
        {
            todayFirstEntryPKRoom1 = value;
            if (!m_bIsInit)
            {
                LocalInfoLogic.m_pIns.SetInt("TodayFirstEntryPKRoom1", this.todayFirstEntryPKRoom1);
            }
        }
    }
    public void SetTodayFirstEntryPKRoom1Value(int _value)
    {
        this.TodayFirstEntryPKRoom1 = _value;
    }

	private int haveGetTodayMonthPackage;
	public int HaveGetTodayMonthPackage {
		get { return this.haveGetTodayMonthPackage; }
		private set
		{
			haveGetTodayMonthPackage = value;
			if (!m_bIsInit)
			{
				// The load and save both use the lowercase "haveGetTodayMonthPackage" key, so
				// changing one without the other loses the stored flag.
				LocalInfoLogic.m_pIns.SetInt("haveGetTodayMonthPackage", this.haveGetTodayMonthPackage);
			}
		}
	}
	public void SethaveGetTodayMonthPackageValue(int _value)
	{
		this.HaveGetTodayMonthPackage = _value;
	}
    #endregion

    /// <summary>
    /// Although declared here, it is initialized before the constructor body runs, and it is true
    /// only while the constructor loads.
    /// </summary>
    private bool m_bIsInit = true;
    //刷新每日的数据
    public void RefreshGameData()
    {
        // Each assignment persists immediately, giving 10 daily answer chances, 3 pre-war, 1
        // revive, a first-entry flag of 1 and a month package flag of 0.
        this.TodayAnswerChance = 10;
        this.PreWarAnswerChance = 3;
        this.ReviveAnswerChance = 1;
        this.TodayFirstEntryPKRoom1 = 1;
		this.HaveGetTodayMonthPackage = 0;
    }
}
