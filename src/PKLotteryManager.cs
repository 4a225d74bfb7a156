using System;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// The PK lottery: the three wheels and their daily draw limits from the server ("pk_award":
/// {"Cu"|"Ag"|"Au": {COUNT, AWARDS: [{ID, CONTENT, DESC, ENTITY}]}}), the tickets held (kept
/// in the collection as StudyItemType Cu/Ag/Au) and the draws used today (saved locally).
/// </summary>
public class PKLotteryManager
{
    /// <summary> Tickets held of a kind changed. </summary>
    public static event Action<TICKET_TYPE, int> OnPKAllChangeEvent;
    /// <summary> Draws left today with a kind of ticket changed. </summary>
    public static event Action<TICKET_TYPE, int> OnPKAllowedChangeEvent;

    private const string DATE_KEY = "PKLotteryDate";
    private const string USED_KEY = "PKLotteryUsed";

    private IDictionary<TICKET_TYPE, int> dailyCountMap = new Dictionary<TICKET_TYPE, int>();

    public IDictionary<TICKET_TYPE, Wheel> WheelMap { get; private set; }

    /// <summary>
    /// Until the server has answered, each wheel is empty and allows no draw.
    /// </summary>
    public PKLotteryManager()
    {
        WheelMap = new Dictionary<TICKET_TYPE, Wheel>();
        foreach (TICKET_TYPE _type in Enum.GetValues(typeof(TICKET_TYPE)))
        {
            WheelMap[_type] = new Wheel(_type, new List<WheelAward>());
            dailyCountMap[_type] = 0;
        }
    }

    public void Init(JsonData _awardJson)
    {
        foreach (TICKET_TYPE _type in Enum.GetValues(typeof(TICKET_TYPE)))
        {
            JsonData _wheelJson = _awardJson[_type.ToString()];
            dailyCountMap[_type] = int.Parse(_wheelJson["COUNT"].ToString());

            JsonData _awardsJson = _wheelJson["AWARDS"];
            IList<WheelAward> _awardLst = new List<WheelAward>();
            for (int i = 0; i < _awardsJson.Count; i++)
            {
                JsonData _award = _awardsJson[i];
                // The prizes are spread evenly round the wheel, the first one at the top.
                _awardLst.Add(new WheelAward(int.Parse(_award["ID"].ToString()), _award["CONTENT"].ToString(),
                    _award["DESC"].ToString(), _award["ENTITY"].ToString() == "1", 90f + 360f * i / _awardsJson.Count));
            }
            WheelMap[_type] = new Wheel(_type, _awardLst);
        }
    }

    private static StudyItemType toItemType(TICKET_TYPE _type)
    {
        return (StudyItemType)((int)StudyItemType.Cu + (int)_type);
    }

    public int GetPKLotteryNumber(TICKET_TYPE _type)
    {
        return (int)GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[toItemType(_type)].ItemCount;
    }

    public int GetPKLotteryRemainNumber(TICKET_TYPE _type)
    {
        return Math.Max(0, dailyCountMap[_type] - getUsedToday(_type));
    }

    /// <summary>
    /// The tickets held when a draw may be made with one; -1 when draws are left today but no
    /// ticket (one may be bought with gems); 0 when today's draws are used up.
    /// </summary>
    public int CanPKLotteryOnce(TICKET_TYPE _type)
    {
        if (GetPKLotteryRemainNumber(_type) <= 0)
        {
            return 0;
        }
        int _tickets = GetPKLotteryNumber(_type);
        return _tickets > 0 ? _tickets : -1;
    }

    /// <summary>
    /// Adds _count tickets (a negative count spends them) to the saved collection.
    /// </summary>
    public void GetAndSave(TICKET_TYPE _type, int _count)
    {
        GameRunningData.m_pIns.CollectionManager.GetItem(toItemType(_type), _count);
        if (OnPKAllChangeEvent != null)
        {
            OnPKAllChangeEvent(_type, GetPKLotteryNumber(_type));
        }
    }

    /// <summary>
    /// A draw the server has confirmed: one ticket and one of today's draws are used.
    /// </summary>
    public void PKLotteryOnce(TICKET_TYPE _type)
    {
        GetAndSave(_type, -1);

        string _today = Singleton<ServerTimeManager>.Instance.CurTime.ToString("yyyy-MM-dd");
        if (LocalInfoLogic.m_pIns.GetString(DATE_KEY, string.Empty) != _today)
        {
            LocalInfoLogic.m_pIns.SetString(DATE_KEY, _today);
            foreach (TICKET_TYPE _t in Enum.GetValues(typeof(TICKET_TYPE)))
            {
                LocalInfoLogic.m_pIns.SetInt(USED_KEY + _t, 0);
            }
        }
        LocalInfoLogic.m_pIns.SetInt(USED_KEY + _type, getUsedToday(_type) + 1);

        if (OnPKAllowedChangeEvent != null)
        {
            OnPKAllowedChangeEvent(_type, GetPKLotteryRemainNumber(_type));
        }
    }

    private int getUsedToday(TICKET_TYPE _type)
    {
        if (LocalInfoLogic.m_pIns.GetString(DATE_KEY, string.Empty) != Singleton<ServerTimeManager>.Instance.CurTime.ToString("yyyy-MM-dd"))
        {
            return 0;
        }
        return LocalInfoLogic.m_pIns.GetInt(USED_KEY + _type, 0);
    }
}
