using System.Collections.Generic;
using GameLogicNew.ItemLogic;

/// <summary>
/// The end-of-run lottery: the draws the run has earned, each drawn here and paid at once, and
/// the list of what this lottery has paid so far. The ICPLottery power-up raises the number of
/// draws a run may earn and the chance of winning.
/// </summary>
public class LotteryManager
{
    /// <summary>
    /// The lottery's state: the draws left and, from the power-up's level, the most draws a run
    /// may earn and the chance that a draw wins.
    /// </summary>
    public class LotteryRunningData
    {
        /// <summary> Coins a run collects for each draw. </summary>
        public const int COIN_PER_DRAW = 50;

        public LotteryRunningData()
        {
            Upgrade();
        }

        public int LotteryCount { get; private set; }
        public int MaxLotteryCount { get; private set; }
        public float WinRate { get; private set; }

        /// <summary>
        /// Reads the power-up's level again after it has been upgraded.
        /// </summary>
        public void Upgrade()
        {
            int _level = ItemClassManager.m_pIns.GetCurLevel(ItemType.ICPLottery);
            MaxLotteryCount = 1 + _level;
            WinRate = 0.3f + 0.05f * _level;
        }

        /// <summary>
        /// A finished run earns a draw for every COIN_PER_DRAW coins it collected, up to the most
        /// allowed.
        /// </summary>
        public void UpdateLotteryCount(CurStatistics _curStatistics)
        {
            LotteryCount = System.Math.Min(_curStatistics.Gold / COIN_PER_DRAW, MaxLotteryCount);
        }

        public bool UseLottery()
        {
            if (LotteryCount <= 0)
            {
                return false;
            }
            LotteryCount--;
            return true;
        }
    }

    #region singleton
    private static LotteryManager _pIns = null;
    public static LotteryManager m_pIns
    {
        get
        {
            if (_pIns == null)
            {
                _pIns = new LotteryManager();
            }
            return _pIns;
        }
    }
    #endregion

    /// <summary>
    /// The prize of three matching reels.
    /// </summary>
    private static readonly IDictionary<SLOT_ITEM, KeyValuePair<ChipType, int>> slotAwardMap = new Dictionary<SLOT_ITEM, KeyValuePair<ChipType, int>>()
    {
        { SLOT_ITEM.DASH, new KeyValuePair<ChipType, int>(ChipType.IBDash, 1) },
        { SLOT_ITEM.MONEY_LARGE, new KeyValuePair<ChipType, int>(ChipType.Coin, 1000) },
        { SLOT_ITEM.REVIVE, new KeyValuePair<ChipType, int>(ChipType.IBMoreHP, 1) },
        { SLOT_ITEM.MONEY_SMALL, new KeyValuePair<ChipType, int>(ChipType.Coin, 200) },
        { SLOT_ITEM.DOUBLE_SOUL, new KeyValuePair<ChipType, int>(ChipType.Gem, 2) },
        { SLOT_ITEM.DOUBLE_COIN, new KeyValuePair<ChipType, int>(ChipType.Coin, 500) },
    };

    private LotteryManager()
    {
        LRunningData = new LotteryRunningData();
        RewardMap = new Dictionary<ChipType, int>();
    }

    public LotteryRunningData LRunningData { get; private set; }

    /// <summary> What this lottery has paid so far. </summary>
    public IDictionary<ChipType, int> RewardMap { get; private set; }

    /// <summary>
    /// Uses a draw: a won item (paid at once and listed), NOTHING for a miss or no draw left.
    /// </summary>
    public SLOT_ITEM Lottery()
    {
        if (!LRunningData.UseLottery() || UnityEngine.Random.Range(0f, 1f) >= LRunningData.WinRate)
        {
            return SLOT_ITEM.NOTHING;
        }
        SLOT_ITEM _item = (SLOT_ITEM)UnityEngine.Random.Range(0, slotAwardMap.Count);
        KeyValuePair<ChipType, int> _award = slotAwardMap[_item];
        GameRunningData.m_pIns.AcceptReward(_award);

        int _count;
        RewardMap.TryGetValue(_award.Key, out _count);
        RewardMap[_award.Key] = _count + _award.Value;
        return _item;
    }

    /// <summary>
    /// With _hide the lottery is over: its list of prizes is cleared and hidden; otherwise the
    /// list is shown on the lottery panel.
    /// </summary>
    public void ShowOrHideRewardList(bool _hide)
    {
        if (_hide)
        {
            RewardMap.Clear();
        }
        if (UI_SlotMachine.m_pIns != null)
        {
            UI_SlotMachine.m_pIns.ShowRewardList(!_hide, RewardMap);
        }
    }
}
