using System.Collections.Generic;

/// <summary>
/// The PK race in progress: whether the game is in PK mode, the room, turn and theme, the road
/// (its length to the finish line, difficulty by room, one scenery for the whole race) and who
/// reaches the finish line first.
/// </summary>
public class PKRunningLogic
{
    public static PKRunningLogic m_pIns { get { return Singleton<PKRunningLogic>.Instance; } }

    /// <summary> Roads before the scenery may change; more than a race ever builds. </summary>
    private const int PK_ROAD_NUM_TO_CHANGE = 100;

    private static readonly IDictionary<int, RoadHardLevel> roomHardLevelMap = new Dictionary<int, RoadHardLevel>()
    {
        { 1, RoadHardLevel.ROAD_SIMPLE },
        { 2, RoadHardLevel.ROAD_NORMAL },
        { 3, RoadHardLevel.ROAD_HARD },
        { 4, RoadHardLevel.ROAD_VERYHARD },
    };

    private readonly int normalRoadNum2Change = SceneBuilder.RoadNumberToChange;
    private bool raceOver = false;

    public bool BeInPKModel;
    /// <summary>
    /// The turn being played: 4 the first round, 1 the final, 0 a won final.
    /// </summary>
    public int TurnID;

    public int CurModelID
    {
        get { return PKLogic.m_pIns.PKProgressInfoObj.CurModelID; }
    }

    public int ThemeID
    {
        get { return PKLogic.m_pIns.PKProgressInfoObj.CurThemeID; }
    }

    /// <summary> How hard the room's roads are (the first two roads of a race are simple). </summary>
    public RoadHardLevel HardLevel
    {
        get { return roomHardLevelMap[CurModelID]; }
    }

    /// <summary> The z of the finish line. </summary>
    public float EndPointDis { get; private set; }

    /// <summary>
    /// A new race: the road is longer in a higher room and a later turn.
    /// </summary>
    public void SetRoadDistance()
    {
        EndPointDis = 500f + 150f * (CurModelID - 1) + 50f * (PKLogic.MAX_TURN - TurnID);
        raceOver = false;
    }

    public void SetRoadNum2Change()
    {
        SceneBuilder.RoadNumberToChange = PK_ROAD_NUM_TO_CHANGE;
    }

    public void RestoreRoadNum2Change()
    {
        SceneBuilder.RoadNumberToChange = normalRoadNum2Change;
    }

    /// <summary>
    /// A road of the shape asked for, as hard as the room; the first two roads are simple.
    /// </summary>
    public RoadID RndRoadID(int _roadNum, RoadShapeType _shape)
    {
        RoadHardLevel _hard = _roadNum <= 2 ? RoadHardLevel.ROAD_SIMPLE : HardLevel;
        return RoadInfoManager.GetSingleton().GetRandomRoad(RoadType.ROAD_LEFT, _roadNum, _shape, _hard).m_ID;
    }

    /// <summary>
    /// The first to pass the finish line ends the race; a rival passing it while the player lies
    /// dead does not.
    /// </summary>
    public void UpdateRacePos(bool _isPlayer, float _posZ)
    {
        if (raceOver || _posZ < EndPointDis || RoleControl.m_pIns.m_bDead)
        {
            return;
        }
        raceOver = true;
        GameUIController.m_pIns.EnterDeath(DEATH_TYPE.BLOCK, _isPlayer ? PKEND_TYPE.PlayerReachEnd : PKEND_TYPE.NPCReachEnd);
    }

    /// <summary>
    /// The rival has lost all its HP: the player stops and wins.
    /// </summary>
    public void NPCDeath()
    {
        if (raceOver)
        {
            return;
        }
        raceOver = true;
        RoleControl.m_pIns.NPCIsDead = true;
        GameUIController.m_pIns.EnterDeath(DEATH_TYPE.BLOCK, PKEND_TYPE.NPCDeath);
    }
}
