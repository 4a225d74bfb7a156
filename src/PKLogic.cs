using System;
using System.Collections.Generic;
using UnityEngine;
using GameLogicNew.RoleLogicNew;

/// <summary>
/// The PK tournament: a knockout of four rounds against NPC rivals in one of four rooms (1
/// kindergarten, 2 primary school, 3 middle school, 4 university). Turn 4 is the first round and
/// turn 1 the final; a win counts the turn down, so turn 0 is a won final. Keeps each turn's
/// rival and theme, the saved progress, the rivals on the road, the replay fee and the awards.
/// </summary>
public class PKLogic
{
    public const int MAX_TURN = 4;
    public const int THEME_COUNT = 5;

    #region singleton
    private static PKLogic _pIns = null;
    public static PKLogic m_pIns
    {
        get
        {
            if (_pIns == null)
            {
                _pIns = new PKLogic();
            }
            return _pIns;
        }
    }
    #endregion

    private PKLogic()
    {
        PKProgressInfoObj = new PKProgressInfo();
        PKHistoryInfo = new PKHistory();
        CurNPCMap = new Dictionary<PKNPCType, PKCurNPC>();
    }

    public PKProgressInfo PKProgressInfoObj { get; private set; }
    public PKHistory PKHistoryInfo { get; private set; }

    /// <summary> The rivals of the race in progress, kept until the result has been shown. </summary>
    public IDictionary<PKNPCType, PKCurNPC> CurNPCMap { get; private set; }
    public PKNPCType NPCType { get; private set; }

    /// <summary>
    /// In a distance race dying loses the match; in the collecting themes the counts decide.
    /// </summary>
    public bool DeathIsDefeat
    {
        get { return PKProgressInfoObj.CurThemeID == 1; }
    }

    private int playerHPLevel;
    private IDictionary<PKNPCType, PKControl> npcObjMap = new Dictionary<PKNPCType, PKControl>();

    #region tournament
    /// <summary>
    /// A new tournament in room _model: a rival, its level and a theme for every turn.
    /// </summary>
    public void StartModel(int _model)
    {
        PKHistoryInfo.Build(_model);
        PKProgressInfoObj.Start(_model);
    }

    /// <summary>
    /// Sets up the race of turn _turnID (a turn outside 1..MAX_TURN starts the tournament at its
    /// first round): the hero the player runs with, the rival and the theme, saved as progress.
    /// </summary>
    public void PKGameSet(ref int _turnID, int _heroType, int _modelID, int _hpLevel)
    {
        if (_turnID < 1 || _turnID > MAX_TURN)
        {
            _turnID = MAX_TURN;
        }
        PKTurnRecord _record = PKHistoryInfo.HistoryMap[_turnID];
        _record.RoleType = _heroType;
        PKHistoryInfo.Save();

        NPCType = _record.NPCType;
        playerHPLevel = _hpLevel;
        PKProgressInfoObj.SetTurn(_modelID, _turnID, _record.ThemeID);
    }

    /// <summary>
    /// Puts the rivals of the race on the road at the given positions.
    /// </summary>
    public void ClientSetCurNPC(int _npcLevel, PKNPCType[] _npcTypes, Vector3[] _startPos)
    {
        NPCReset(true);
        for (int i = 0; i < _npcTypes.Length; i++)
        {
            PKControl _ctrl;
            if (!npcObjMap.TryGetValue(_npcTypes[i], out _ctrl))
            {
                // One prefab a rival type: NPC/PKNPC_1 .. NPC/PKNPC_8.
                _ctrl = (PKControl)UnityEngine.Object.Instantiate(Resources.Load<PKControl>("NPC/PKNPC_" + (int)_npcTypes[i]));
                npcObjMap[_npcTypes[i]] = _ctrl;
            }
            _ctrl.transform.position = _startPos[i];
            _ctrl.gameObject.SetActive(true);

            PKCurNPC _npc = new PKCurNPC(_npcTypes[i], _npcLevel);
            _ctrl.Init(_npc, playerHPLevel);
            CurNPCMap[_npcTypes[i]] = _npc;
        }
    }

    /// <summary>
    /// Takes the rivals off the road. While the tournament goes on (_beContinue) their objects are
    /// kept hidden for the next race, otherwise they are destroyed.
    /// </summary>
    public void NPCReset(bool _beContinue)
    {
        foreach (KeyValuePair<PKNPCType, PKControl> kvp in npcObjMap)
        {
            if (_beContinue)
            {
                kvp.Value.gameObject.SetActive(false);
            }
            else
            {
                UnityEngine.Object.Destroy(kvp.Value.gameObject);
            }
        }
        if (!_beContinue)
        {
            npcObjMap.Clear();
        }
        CurNPCMap.Clear();
    }
    #endregion

    #region fee and awards
    /// <summary>
    /// Replaying a lost turn costs gems, more in a higher room and a later turn.
    /// </summary>
    public CurrencyTypeValuePair GetReplayCostFee(int _model, int _turn)
    {
        return new CurrencyTypeValuePair(CURRENCY_TYPE.GEM, 2 * _model * (MAX_TURN + 1 - _turn));
    }

    /// <summary>
    /// Per room: [0] the champion's awards, [t] the awards for going out in turn t. Two slots a
    /// stage, "ChipType:count" or empty.
    /// </summary>
    private static readonly IDictionary<int, string[][]> stageAwardMap = new Dictionary<int, string[][]>()
    {
        { 1, new string[][] {
            new string[] { "Coin:3000", "Gem:5" }, new string[] { "Coin:1500", "Gem:2" },
            new string[] { "Coin:1000", "" }, new string[] { "Coin:500", "" }, new string[] { "Coin:200", "" } } },
        { 2, new string[][] {
            new string[] { "Coin:5000", "Cu:5" }, new string[] { "Coin:3000", "Cu:2" },
            new string[] { "Coin:2000", "Cu:1" }, new string[] { "Coin:1000", "Cu:1" }, new string[] { "Coin:500", "" } } },
        { 3, new string[][] {
            new string[] { "Gem:30", "Ag:5" }, new string[] { "Gem:15", "Ag:2" },
            new string[] { "Gem:10", "Ag:1" }, new string[] { "Coin:2000", "Ag:1" }, new string[] { "Coin:1000", "" } } },
        { 4, new string[][] {
            new string[] { "Gem:50", "Au:5" }, new string[] { "Gem:30", "Au:2" },
            new string[] { "Gem:20", "Au:1" }, new string[] { "Gem:10", "Au:1" }, new string[] { "Coin:2000", "" } } },
    };

    /// <summary>
    /// The awards of room _model for going out in turn _turn, or with _win for winning it (the
    /// next stage's awards; winning turn 1 gives the champion's).
    /// </summary>
    public string[] GetAward(int _model, int _turn, bool _win)
    {
        int _stage = Mathf.Clamp(_win ? _turn - 1 : _turn, 0, MAX_TURN);
        return (string[])stageAwardMap[_model][_stage].Clone();
    }

    /// <summary>
    /// Grants each "type:count" entry with the ticket bonus; empty or malformed entries are skipped.
    /// </summary>
    public void AcceptAwards(string[] _awards)
    {
        string[] _arr = CorrectAward(_awards);
        for (int i = 0; i < _arr.Length; i++)
        {
            string[] _typeAndNum = _arr[i].Split(':');
            if (_typeAndNum.Length == 2)
            {
                GameRunningData.m_pIns.AcceptReward(_typeAndNum[0].Convert2EnumType<ChipType>(), int.Parse(_typeAndNum[1]));
            }
        }
    }

    /// <summary>
    /// XiaoMing's PK suit adds its config value to every ticket award.
    /// </summary>
    private int ticketBonus()
    {
        if (!GameRunningData.m_pIns.UseSuitSpecialEff(HeroType.XiaoMing, (int)GameRunningData.SuitEffectType.PK))
        {
            return 0;
        }
        return (int)Singleton<ChangeSuitManager>.Instance.ConfigInfo.SuitConfigInfoMap[HeroType.XiaoMing + "_" + (int)GameRunningData.SuitEffectType.PK].ConfigValue;
    }

    /// <summary>
    /// "type:count" entries (type as name or number) with the suit's ticket bonus added; other
    /// entries are kept as they are.
    /// </summary>
    public string[] CorrectAward(string[] _awards)
    {
        int _bonus = ticketBonus();
        string[] _arr = new string[_awards.Length];
        for (int i = 0; i < _awards.Length; i++)
        {
            _arr[i] = _awards[i];
            string[] _typeAndNum = _awards[i].Split(':');
            if (_bonus > 0 && _typeAndNum.Length == 2 && _typeAndNum[0].Convert2EnumType<ChipType>().IsTicket())
            {
                _arr[i] = _typeAndNum[0] + ":" + (int.Parse(_typeAndNum[1]) + _bonus);
            }
        }
        return _arr;
    }

    public IDictionary<ChipType, int> CorrectAward(IDictionary<ChipType, int> _awardMap)
    {
        int _bonus = ticketBonus();
        IDictionary<ChipType, int> _map = new Dictionary<ChipType, int>();
        foreach (KeyValuePair<ChipType, int> kvp in _awardMap)
        {
            _map.Add(kvp.Key, kvp.Key.IsTicket() ? kvp.Value + _bonus : kvp.Value);
        }
        return _map;
    }
    #endregion

    #region progress and history
    /// <summary>
    /// The saved progress of the tournament being played: room, turn and theme.
    /// </summary>
    public class PKProgressInfo
    {
        public PKProgressInfo()
        {
            IsInProgress = LocalInfoLogic.m_pIns.GetInt("PKInProgress", 0) == 1;
            CurModelID = LocalInfoLogic.m_pIns.GetInt("PKModel", 1);
            CurTurnID = LocalInfoLogic.m_pIns.GetInt("PKTurn", MAX_TURN);
            CurThemeID = LocalInfoLogic.m_pIns.GetInt("PKTheme", 1);
        }

        public bool IsInProgress { get; private set; }
        public int CurModelID { get; private set; }
        public int CurTurnID { get; private set; }
        public int CurThemeID { get; private set; }

        public void Start(int _model)
        {
            IsInProgress = true;
            SetTurn(_model, MAX_TURN, CurThemeID);
        }

        public void SetTurn(int _model, int _turn, int _theme)
        {
            CurModelID = _model;
            CurTurnID = _turn;
            CurThemeID = _theme;
            save();
        }

        /// <summary>
        /// The tournament is over (won, lost or given up); nothing is left to continue.
        /// </summary>
        public void SetFinish()
        {
            IsInProgress = false;
            save();
        }

        private void save()
        {
            LocalInfoLogic.m_pIns.SetInt("PKInProgress", IsInProgress ? 1 : 0);
            LocalInfoLogic.m_pIns.SetInt("PKModel", CurModelID);
            LocalInfoLogic.m_pIns.SetInt("PKTurn", CurTurnID);
            LocalInfoLogic.m_pIns.SetInt("PKTheme", CurThemeID);
        }
    }

    /// <summary>
    /// One turn of the knockout tree.
    /// </summary>
    public class PKTurnRecord
    {
        public PKNPCType NPCType;
        public int NPCLevel;
        /// <summary> 1 distance, 2 coins, 3 fruit, 4 numbers, 5 monsters. </summary>
        public int ThemeID;
        /// <summary> The hero the player ran with, 0 before the turn has been played. </summary>
        public int RoleType;
    }

    /// <summary>
    /// The turns of the tournament, saved as "npcType,npcLevel,theme,roleType" a turn.
    /// </summary>
    public class PKHistory
    {
        public PKHistory()
        {
            HistoryMap = new Dictionary<int, PKTurnRecord>();
            for (int t = 1; t <= MAX_TURN; t++)
            {
                string[] _arr = LocalInfoLogic.m_pIns.GetString("PKHistory" + t, "1,1,1,0").Split(',');
                PKTurnRecord _record = new PKTurnRecord();
                _record.NPCType = (PKNPCType)int.Parse(_arr[0]);
                _record.NPCLevel = int.Parse(_arr[1]);
                _record.ThemeID = int.Parse(_arr[2]);
                _record.RoleType = int.Parse(_arr[3]);
                HistoryMap[t] = _record;
            }
        }

        public IDictionary<int, PKTurnRecord> HistoryMap { get; private set; }

        /// <summary>
        /// Draws the rivals: a random type each turn, one level stronger each round and four levels
        /// a room, and a random theme.
        /// </summary>
        public void Build(int _model)
        {
            int _typeCount = Enum.GetValues(typeof(PKNPCType)).Length;
            for (int t = 1; t <= MAX_TURN; t++)
            {
                PKTurnRecord _record = new PKTurnRecord();
                _record.NPCType = (PKNPCType)UnityEngine.Random.Range(1, _typeCount + 1);
                _record.NPCLevel = (_model - 1) * MAX_TURN + (MAX_TURN + 1 - t);
                _record.ThemeID = UnityEngine.Random.Range(1, THEME_COUNT + 1);
                HistoryMap[t] = _record;
            }
            Save();
        }

        /// <summary>
        /// Saves the history once the turn being played is over.
        /// </summary>
        public void FinishPK(bool _win)
        {
            Save();
        }

        public void ClearHistoryRecord()
        {
            foreach (PKTurnRecord _record in HistoryMap.Values)
            {
                _record.RoleType = 0;
            }
            Save();
        }

        public void Save()
        {
            foreach (KeyValuePair<int, PKTurnRecord> kvp in HistoryMap)
            {
                PKTurnRecord _r = kvp.Value;
                LocalInfoLogic.m_pIns.SetString("PKHistory" + kvp.Key,
                    (int)_r.NPCType + "," + _r.NPCLevel + "," + _r.ThemeID + "," + _r.RoleType);
            }
        }
    }
    #endregion
}
