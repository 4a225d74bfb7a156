/*
 * Fixes today's date from the server time, or from the local clock when the request fails or when
 * a non-zero dbEnv has useLocalTime set. It then resets the stored week if its end date has passed
 * and decides whether to open the sign-in panel. Both ServerTime handlers run the same steps: set
 * the date, run whetherThisWeek, clear daily counters on a new day, then show DailyLogPanel unless
 * the tutorial is on or today is already claimed. DailyLogPanel calls RecordThisDayLog when the
 * player claims.
 */
using UnityEngine;
using System;

public class DayilyLoginLogic : MonoBehaviour
{
    public static DayilyLoginLogic m_pInstance = null;
    /// <summary>
    /// True once today's prize has been claimed, as recorded in LocalInfoLogic.
    /// </summary>
    public bool m_bIsGot = false;
    /// <summary>
    /// Set once either ServerTime handler has fixed a date; whetherShowDailyLog returns false until
    /// then.
    /// </summary>
    public bool m_bSuccessGetDate = false;

    public delegate void Delegate_Refresh_Notice();
    public event Delegate_Refresh_Notice event_refreshNotice;
    
    private string currentDayStr;
    private DateTime thisLoginDate;
    private DayOfWeek thisDayOfWeek;

    /// <summary>
    /// Only consulted when dbEnv is non-zero; when true, the device clock is used instead of the
    /// server string.
    /// </summary>
    [SerializeField]
    private bool useLocalTime;

    private void Awake()
    {
        m_pInstance = this;
        m_bIsGot = false;
        m_bSuccessGetDate = false;
    }

    public int GetDayOfWeek()
    {
        return (int)thisDayOfWeek;
    }

    public void CheckNewWeek()
    {
        DateTime thisWeekLastDate = new DateTime();
        string startDateStr = LocalInfoLogic.m_pIns.GetString("ThisWeekLastDay", string.Empty);
        // On a parse failure thisWeekLastDate stays DateTime.MinValue.
        DateTime.TryParse(startDateStr, out thisWeekLastDate);

        // Only dates are compared. If the stored end is a Sunday, a login on the next Monday
        // differs by 1 and resets the week, while a login on that Sunday does not.
        if (startDateStr == string.Empty || ((thisLoginDate.Date) - (thisWeekLastDate.Date)).Days > 0)
        {
            for (int i = 0; i < 7; i++)
            {
                string LoginDate = "LoginDayOfWeek" + i.ToString();
                LocalInfoLogic.m_pIns.SetInt(LoginDate, 0);
            }

            LocalInfoLogic.m_pIns.SetInt("ThisWeekSignNumber", 0);

            // Gives the Sunday that ends this week (Monday first, as the panel lays the days out).
            // For example, a Wednesday (3) adds 4 days, and a Sunday (0) adds none.
            thisWeekLastDate = thisLoginDate.AddDays((6 - (int)thisDayOfWeek + 1) % 7);

            // Stored in the default ToString format and read back with TryParse, both using the
            // current culture.
            string thisWeekLastDayStr = thisWeekLastDate.ToString();
            LocalInfoLogic.m_pIns.SetString("ThisWeekLastDay", thisWeekLastDayStr);
        }
    }
  
    public void RecordThisDayLog()
    {
        // Marks today's DayOfWeek flag and increments the week count; each call adds one more.
        string LoginDate = "LoginDayOfWeek" + (int)thisDayOfWeek;
        LocalInfoLogic.m_pIns.SetInt(LoginDate, 1);

        int tSignNumber = LocalInfoLogic.m_pIns.GetInt("ThisWeekSignNumber");
        tSignNumber++;

        LocalInfoLogic.m_pIns.SetInt("ThisWeekSignNumber", tSignNumber);
        
        m_bIsGot = true;
    }

    private void whetherThisWeek()
    {
        // The week reset runs first, so today's flag is read from the current week.
        m_pInstance.CheckNewWeek();

        string LoginDate = "LoginDayOfWeek" + (int)thisDayOfWeek;
        // if not logged in today
        if (LocalInfoLogic.m_pIns.GetInt(LoginDate, 0) == 0)
        {
                m_bIsGot = false;

                // On an unclaimed day, VIP info and game data are refreshed before the panel may
                // open.
                Singleton<VipRunningData>.Instance.RefreshCurVipInfo();
                GamePlayerPrefsData.Instance.RefreshGameData();
        }
        else
        {
            m_bIsGot = true;
        }

                
    }

    public void HandleOnGetServerTimeSuccess(string[] strs)
    {
        currentDayStr = strs[0];
        thisLoginDate = new DateTime();

        // With dbEnv 0 the server string is always used; otherwise useLocalTime decides.
        if ((int)PGIAPManager.sharedInstance.dbEnv == 0)
        {
            DateTime.TryParse(strs[0], out thisLoginDate);
        }
        else
        {
            if (useLocalTime == false)
            {
                DateTime.TryParse(strs[0], out thisLoginDate);
            }
            else
            {
                thisLoginDate = System.DateTime.Now;
            }
        }

        // A failed parse leaves DateTime.MinValue, and its weekday is the one used.
        thisDayOfWeek = thisLoginDate.DayOfWeek;
        m_bSuccessGetDate = true;
        whetherThisWeek();

        bool isNewDay = IsNewDay();
        if (isNewDay)
        {
            LocalInfoLogic.m_pIns.SetInt("TodayGameScore", 0);
            LocalInfoLogic.m_pIns.SetInt("TodayShareAwardGet", 0);
        }

        // The panel is registered and filled before it is brought in.
        if (!TutorialManager.m_pIns.m_Enable && whetherShowDailyLog())
        {
            UILogic.m_pIns.RegistPanel(PANEL_NAME.DAILYLOG_PANEL, "DailyLogPanel");
            DailyLogPanel.m_pIns.ShowDailyLog();
            UILogic.m_pIns.BringIn(PANEL_NAME.DAILYLOG_PANEL);
            UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);
        }
    }
  
    public bool whetherShowDailyLog()
    {
        bool Mand = (!m_bIsGot && m_bSuccessGetDate);

        return Mand;
    }

    public bool IsNewDay()
    {
        // Compares only the day-of-month against the stored value. The default of -1 makes the
        // first run a new day, and each change is stored.
        int beforLogDays = LocalInfoLogic.m_pIns.GetInt("loginDays", -1);
        if (beforLogDays != thisLoginDate.Day)
        {
            LocalInfoLogic.m_pIns.SetInt("loginDays", thisLoginDate.Day);
            return true;
        }
        return false;
    }

    private void OnEnable()
    {
        // Subscribed only while enabled; OnDisable removes the same handlers.
        ServerTime.OnGetServerTimeSuccess += this.HandleOnGetServerTimeSuccess;
        ServerTime.OnGetServerTimeFailed += this.HandleOnGetServerTimeFailed;
    }

    private void OnDisable()
    {
        ServerTime.OnGetServerTimeSuccess -= this.HandleOnGetServerTimeSuccess;
        ServerTime.OnGetServerTimeFailed -= this.HandleOnGetServerTimeFailed;
    }

    public void HandleOnGetServerTimeFailed(string[] strs)
    {
        // Falls back to the device clock, then repeats the success handler's steps.
        thisLoginDate = System.DateTime.Now;
        thisDayOfWeek = thisLoginDate.DayOfWeek;
        m_bSuccessGetDate = true;
        whetherThisWeek();

        bool isNewDay = IsNewDay();
        if (isNewDay)
        {
            LocalInfoLogic.m_pIns.SetInt("TodayGameScore", 0);
            LocalInfoLogic.m_pIns.SetInt("TodayShareAwardGet", 0);
        }

        if (!TutorialManager.m_pIns.m_Enable && whetherShowDailyLog())
        {
            UILogic.m_pIns.RegistPanel(PANEL_NAME.DAILYLOG_PANEL, "DailyLogPanel");
            DailyLogPanel.m_pIns.ShowDailyLog();
            UILogic.m_pIns.BringIn(PANEL_NAME.DAILYLOG_PANEL);
            UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);
        }
    }
}
