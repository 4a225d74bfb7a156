/*
 * Generates an endless chain of roads at runtime, keeping one current road and one upcoming road
 * built ahead of the player. CreateFirstRoad builds the first pair. Each MoveToDirection call then
 * promotes the upcoming road to current, refills the shape queue through CalRoadShapeType and
 * builds a new upcoming road with CreateNextRoad, which picks road IDs by tutorial, PK, rank or
 * normal mode. BuildRoad assembles a road under an empty root at the origin from section prefabs,
 * coins, triggers, tricks, obstacles, monsters, items and side scenery, and then moves the root to
 * its road point. Most pieces come from SceneManager's tag-keyed pool before any instantiation,
 * and old roads return to that pool two moves later through m_LastObjList and m_DestroyObjList.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// auto generate objects
public class SceneBuilder : MonoBehaviour
{
    public RoadShapeType CurRoadType = RoadShapeType.ROAD_WALL;

    /// <summary>
    /// Minimum world-z gap that createdirectionObj keeps between two placements of the same
    /// landmark scenery, the BUILDING_1, BIRD_1 and BUILDING_2 groups.
    /// </summary>
    private const float deltaDistance = 20;    
    /// <summary>
    /// The road the player is on and the road built ahead of it. MoveToDirection copies the second
    /// into the first, and UpdateNextPoint places the next one relative to the first.
    /// </summary>
    public CreateRoadInfo m_CurrentRoad = new CreateRoadInfo();
    public CreateRoadInfo m_NextLeftRoad = new CreateRoadInfo();
    /// <summary>
    /// World positions of the two road roots. Apart from Reset, m_NextLeftRoadPoint is set only by
    /// UpdateNextPoint, from m_CurrentRoadPoint plus the current road's left-turn vector.
    /// </summary>
    public Vector3 m_CurrentRoadPoint = Vector3.zero;
    public Vector3 m_NextLeftRoadPoint = Vector3.zero;

    /// <summary>
    /// Two-stage recycle buffer. A road root enters m_LastObjList when it stops being current,
    /// moves to m_DestroyObjList on the next DestroyObj call and is recycled on the call after
    /// that, so the road the player just left stays in the scene for one more move.
    /// </summary>
    List<GameObject> m_LastObjList = new List<GameObject>();
    List<GameObject> m_DestroyObjList = new List<GameObject>();
    /// <summary>
    /// Yaw in degrees that UpdateNextPoint applies to this builder's transform before turning the
    /// left-turn vector into world space; Reset puts it back to 0.
    /// </summary>
    float m_CurrentRoadAngle = 0.0f;

    /// <summary>
    /// Kept so that roads built later get the same SetHelpColliderEnable broadcast as the roads
    /// that are live when the setting changes.
    /// </summary>
    private bool m_bEnableHelpCollider = false;
    //队列来保证前面道路出现概率
    private Queue<RoadShapeType> m_QueueShape = new Queue<RoadShapeType>(); 

    /// <summary>
    /// Countdown of moves until CalRoadShapeType next refills the shape queue. It starts at 0, so
    /// the very first move triggers a refill.
    /// </summary>
    private int m_ShapeNum = 0;
    
    private int roadPassedNum;       //已经前进的轮数
    
    /// <summary>
    /// Shape of the current scene block, repeated into the queue on the first refill after Reset
    /// and replaced whenever the scene switches.
    /// </summary>
    private RoadShapeType curRoadType = RoadShapeType.ROAD_WALL;       //新的道路类型

    /// <summary>
    /// Difficulty passed to GetRandomRoad; CalRoadHardLevel recomputes it before every
    /// CreateNextRoad.
    /// </summary>
    private RoadHardLevel m_HardLevel = RoadHardLevel.ROAD_SIMPLE;

    /// <summary>
    /// Static handle set in Awake; if several SceneBuilders wake, the last one assigned is the one
    /// other code reaches.
    /// </summary>
    public static SceneBuilder m_pIns = null;

    /// <summary>
    /// m_RoadID counts the roots built and names them ROAD1, ROAD2 and so on. m_RoadNum counts the
    /// roads entered, and the difficulty table and the road pickers receive it.
    /// </summary>
    public int m_RoadID = 0;
    public int m_RoadNum = 0;

    /// <summary>
    /// Separate builder for plane roads, used only by CreatePlaneRoad and CreateBeginPlaneRoad.
    /// </summary>
    public SceneBuilder4Plane PlaneSceneBuilder;

    /// <summary>
    /// Registers the singleton and resets chain state during Awake, so the state is ready before
    /// any Start method can call CreateFirstRoad.
    /// </summary>
    void Awake()
    {
        m_pIns = this;
        Reset();
    }

    void Start()
    {

    }

    /// <summary>
    /// Returns the chain to its start: origin points, zero counters, simple difficulty and a shape
    /// queue holding three ROAD_WALL entries. It leaves the scene index, the isLeft side flag and
    /// the pools untouched, which is why ClearAllRoads also calls BuildReset. Unity also invokes a
    /// method named Reset in the editor when the component is reset.
    /// </summary>
    void Reset()
    {
        m_CurrentRoadPoint = Vector3.zero;
        m_NextLeftRoadPoint = Vector3.zero;
        m_CurrentRoadAngle = 0.0f;
        m_bEnableHelpCollider = false;
        m_QueueShape = new Queue<RoadShapeType>();
        m_ShapeNum = 0;
        roadPassedNum = 0;
        curRoadType = RoadShapeType.ROAD_WALL;
        m_HardLevel = RoadHardLevel.ROAD_SIMPLE;
        m_RoadID = 0;
        m_RoadNum = 0;
        // Three entries cover the two dequeues that CreateFirstRoad makes outside the scripted
        // tutorial path.
        for (int i = 0; i < 3; ++i)
        {
            m_QueueShape.Enqueue(RoadShapeType.ROAD_WALL);
        }
        // Clears the landmark spacing, so the first landmarks on a fresh chain are not swapped for
        // their substitutes.
        resetPosZInfo();
    }

    /// <summary>
    /// Increments before building the name, so the first root is named ROAD1.
    /// </summary>
    string GetRoadID()
    {
        m_RoadID++;
        return "ROAD" + m_RoadID;
    }

    /// <summary>
    /// Builds the first pair of roads: the current road at m_CurrentRoadPoint, and the next road at
    /// the left-turn point that UpdateNextPoint computes. The modes are checked in the order
    /// tutorial, PK, rank, normal. Each branch increments m_RoadNum once per road, so after Reset
    /// the pickers see 1 and then 2. It also shows, places or hides the shared finish line object.
    /// Call it after Reset, so the shape queue has entries to dequeue.
    /// </summary>
    public void CreateFirstRoad()
    {

        if (TutorialManager.m_pIns.m_Enable)
        {
            m_RoadNum++;

            RoadInfo roadInfo;
            // Once the dialog has reached the boss node, the tutorial uses fixed road IDs instead
            // of the first two IDs of the tutorial script.
            if (TutorialDialogManager.m_pIns.DialogIndex >= TutorialDialogManager.m_pIns.TutorialBossNode)
            {
                roadInfo = RoadInfoManager.GetSingleton().GetRoadInfo(RoadID.RoadID_Tutorial_25);
            }
            else
            {
                roadInfo = RoadInfoManager.GetSingleton().GetRoadInfo(TutorialManager.m_pIns.GetRoadIDByIndex(0));
            }
            m_CurrentRoad.m_ID = roadInfo.m_ID;

            m_CurrentRoad.m_Obj = BuildRoad(roadInfo.m_ID, m_CurrentRoadPoint, m_CurrentRoadAngle);
            if (roadInfo != null)
            {
                // UpdateNextPoint reads m_CurrentRoad.m_ID, so the ID has to be stored before this
                // call.
                UpdateNextPoint();
                m_RoadNum++;

                if (TutorialDialogManager.m_pIns.DialogIndex >= TutorialDialogManager.m_pIns.TutorialBossNode)
                {
                    roadInfo = RoadInfoManager.GetSingleton().GetRoadInfo(RoadID.RoadID_Tutorial_28);
                }
                else
                {
                    roadInfo = RoadInfoManager.GetSingleton().GetRoadInfo(TutorialManager.m_pIns.GetRoadIDByIndex(1));
                }
                
                m_NextLeftRoad.m_ID = roadInfo.m_ID;
                m_NextLeftRoad.m_Obj = BuildRoad(roadInfo.m_ID, m_NextLeftRoadPoint, m_CurrentRoadAngle - 90.0f);
            }
            // The finish line stays visible until the tutorial key node is finished and is hidden
            // afterward. The prefab is loaded only when no finish line object exists yet; after
            // that the existing object is reused.
            if (!TutorialDialogManager.m_pIns.FinishKeyNode())
            {
                if (null == finishLineObj)
                {
                    Object finishLine = Resources.Load("NPC/FinishLinePrefab");
                    finishLineObj = (GameObject)Instantiate(finishLine,
                        new Vector3(0.0f, 0.0f, TutorialDialogManager.FinishLinePosZ), Quaternion.identity);
                    finishLine = null;
                    Resources.UnloadAsset(finishLine);
                }
                finishLineObj.SetActive(true);
            }
            else
            {
                if (finishLineObj != null)
                {
                    finishLineObj.SetActive(false);
                }
            }
        }
        else if (PKRunningLogic.m_pIns.BeInPKModel)
        {
            // PK mode reuses the same finish line but sets its z from the progress bar on every
            // call, because an object created earlier keeps its old position.
            if (null == finishLineObj)
            {
                Object finishLine = Resources.Load("NPC/FinishLinePrefab");
                finishLineObj = (GameObject)Instantiate(finishLine,
                    new Vector3(0.0f, 0.0f, PKProgressbar.m_pIns.GetFinishLinePosZ()), Quaternion.identity);
                finishLine = null;
                Resources.UnloadAsset(finishLine);
            }
            finishLineObj.SetActive(true);
            finishLineObj.transform.localPosition = new Vector3(0.0f, 0.0f, PKProgressbar.m_pIns.GetFinishLinePosZ());

            m_RoadNum++;
            // Dequeues the next shape, so PK roads follow the same scene-shape sequence as normal
            // roads.
            RoadID _id = PKRunningLogic.m_pIns.RndRoadID(m_RoadNum, m_QueueShape.Dequeue());
            RoadInfo roadInfo =
                RoadInfoManager.GetSingleton().GetRoadInfo(_id);
            m_CurrentRoad.m_ID = roadInfo.m_ID;

            m_CurrentRoad.m_Obj = BuildRoad(roadInfo.m_ID, m_CurrentRoadPoint, m_CurrentRoadAngle);
            UpdateNextPoint();
            m_RoadNum++;

            RoadInfo nl_rdInfo =  
                RoadInfoManager.GetSingleton().GetRoadInfo(PKRunningLogic.m_pIns.RndRoadID(m_RoadNum, m_QueueShape.Dequeue()));

            m_NextLeftRoad.m_ID = nl_rdInfo.m_ID;
            m_NextLeftRoad.m_Obj = BuildRoad(nl_rdInfo.m_ID, m_NextLeftRoadPoint, m_CurrentRoadAngle - 90.0f);
        }
        else if (Singleton<PrixLogic>.Instance.IsInRankModel)
        {
            // Rank and normal modes have no finish line, so any existing one is hidden.
            if (finishLineObj != null)
            {
                finishLineObj.SetActive(false);
            }
            m_RoadNum++;
            RoadInfo roadInfo =
                RoadInfoManager.GetSingleton().GetRoadInfo(Singleton<RankConfigManager>.Instance.RndRoadID(m_RoadNum, m_QueueShape.Dequeue()));
            m_CurrentRoad.m_ID = roadInfo.m_ID;

            m_CurrentRoad.m_Obj = BuildRoad(roadInfo.m_ID, m_CurrentRoadPoint, m_CurrentRoadAngle);
            UpdateNextPoint();
            m_RoadNum++;
            RoadInfo roadInfo_left =
                RoadInfoManager.GetSingleton().GetRoadInfo(Singleton<RankConfigManager>.Instance.RndRoadID(m_RoadNum, m_QueueShape.Dequeue()));

            m_NextLeftRoad.m_ID = roadInfo_left.m_ID;
            m_NextLeftRoad.m_Obj = BuildRoad(roadInfo_left.m_ID, m_NextLeftRoadPoint, m_CurrentRoadAngle - 90.0f);
        }
        else
        {
            if (finishLineObj != null)
            {
                finishLineObj.SetActive(false);
            }
            m_RoadNum++;
            // Normal mode picks a random left road from the road count, the next queued shape and
            // the current difficulty.
            RoadInfo roadInfo =
                RoadInfoManager.GetSingleton().GetRandomRoad(RoadType.ROAD_LEFT, m_RoadNum, m_QueueShape.Dequeue(), m_HardLevel);
            m_CurrentRoad.m_ID = roadInfo.m_ID;

            m_CurrentRoad.m_Obj = BuildRoad(roadInfo.m_ID, m_CurrentRoadPoint, m_CurrentRoadAngle);
            UpdateNextPoint();
            m_RoadNum++;
            RoadInfo roadInfo_left =
                RoadInfoManager.GetSingleton().GetRandomRoad(RoadType.ROAD_LEFT, m_RoadNum, m_QueueShape.Dequeue(), m_HardLevel);

            m_NextLeftRoad.m_ID = roadInfo_left.m_ID;
            m_NextLeftRoad.m_Obj = BuildRoad(roadInfo_left.m_ID, m_NextLeftRoadPoint, m_CurrentRoadAngle - 90.0f);
        }
    }

    /// <summary>
    /// Snaps z down to a multiple of 15 and adds 45. For z 100, 100 % 15 is 10, giving 135. C#
    /// keeps the sign of the remainder, so z -20 gives -20 + 45 + 5 = 30.
    /// </summary>
    private float computePlaneRoadPointZ(float _rolePosZ)
    {
        return _rolePosZ + 45.0f - _rolePosZ % 15.0f;
    }

    /// <summary>
    /// Starts a plane road ahead of the player's current z and returns the point that
    /// PlaneSceneBuilder gives back.
    /// </summary>
    public Vector3 CreatePlaneRoad(float _length = 500.0f)
    {
        Vector3 roadPoint = new Vector3(0.0f, 0.0f, computePlaneRoadPointZ(RoleControl.m_pIns.transform.position.z));
        roadPoint = PlaneSceneBuilder.CreateFirstRoad(roadPoint, _length);
        return roadPoint;
    }

    /// <summary>
    /// Same as CreatePlaneRoad, but starts from the fixed z of -65 instead of the player's
    /// position.
    /// </summary>
    public Vector3 CreateBeginPlaneRoad(float _length = 500.0f)
    {
        Vector3 roadPoint = new Vector3(0.0f, 0.0f, -65.0f);
        roadPoint = PlaneSceneBuilder.CreateFirstRoad(roadPoint, _length);
        return roadPoint;
    }

    /// <summary>
    /// Difficulty table keyed by road-count threshold; each inner table maps a percentile cap to a
    /// level. getRoadHardLevel takes the last threshold the road count reaches, then the first cap
    /// that a roll of 0 to 99 does not exceed, so a cap of 100 always matches.
    /// </summary>
    static readonly IDictionary<int, IDictionary<int, RoadHardLevel>> map
        = new Dictionary<int, IDictionary<int, RoadHardLevel>>()
        {
            { (int)9, new Dictionary<int, RoadHardLevel>(){
                {100, RoadHardLevel.ROAD_NORMAL},
            }},
            { (int)18, new Dictionary<int, RoadHardLevel>(){
                {50, RoadHardLevel.ROAD_NORMAL},
                {100, RoadHardLevel.ROAD_HARD},
            }},
            
            { (int)36, new Dictionary<int, RoadHardLevel>(){
                {100, RoadHardLevel.ROAD_HARD},
            }},
            { (int)48, new Dictionary<int, RoadHardLevel>(){
                {50, RoadHardLevel.ROAD_HARD},
                {100, RoadHardLevel.ROAD_VERYHARD},
            }},
            { (int)72, new Dictionary<int, RoadHardLevel>(){
                {100, RoadHardLevel.ROAD_VERYHARD},
            }},
		};

    /// <summary>
    /// The tutorial overrides everything. Outside it, an active boss (one not running away,
    /// dismissed or dead) forces simple roads, and only with no such boss does the road-count table
    /// apply.
    /// </summary>
    void CalRoadHardLevel()
    {
        if (TutorialManager.m_pIns.m_Enable)
        {
            m_HardLevel = RoadHardLevel.ROAD_TUTORIAL;

            return;
        }

        if (null != BossLogicManager.m_pIns.CurBossLogic && BossLogicManager.m_pIns.CurBossLogic.BStatus != BossLogic.BossStatus.StartRunAway && BossLogicManager.m_pIns.CurBossLogic.BStatus != BossLogic.BossStatus.Dismiss && BossLogicManager.m_pIns.CurBossLogic.BStatus != BossLogic.BossStatus.Dead)
        {
            m_HardLevel = RoadHardLevel.ROAD_SIMPLE;
        }
        else
        {
            m_HardLevel = getRoadHardLevel(m_RoadNum);
        }
    }

    /// <summary>
    /// Walks the thresholds in enumeration order, keeping the last one the road count reaches and
    /// stopping at the first one it does not reach. For 20 roads it passes 9 and 18 and stops at
    /// 36. A roll of 0 to 50 (51 of 100 values) then gives ROAD_NORMAL, and 51 to 99 gives
    /// ROAD_HARD. Below 9 roads nothing matches and ROAD_SIMPLE is returned.
    /// </summary>
    private RoadHardLevel getRoadHardLevel(int _roadNum)
    {
        bool hasFind = false;
        KeyValuePair<int, IDictionary<int, RoadHardLevel>> kvp = new KeyValuePair<int, IDictionary<int, RoadHardLevel>>();
        foreach (KeyValuePair<int, IDictionary<int, RoadHardLevel>> kv in map)
        {
            if (_roadNum < kv.Key)
            {
                break;
            }
            hasFind = true;
            kvp = kv;
        }
        if (hasFind)
        {
            foreach (KeyValuePair<int, RoadHardLevel> item in kvp.Value)
            {
                // Random.Range with int arguments excludes the upper bound, so the roll is 0 to
                // 99.
                if (UnityEngine.Random.Range(0, 100) <= item.Key)
                {
                    return item.Value;
                }
            }
        }
        return RoadHardLevel.ROAD_SIMPLE;
    }

    /// <summary>
    /// Builds the new upcoming road at m_NextLeftRoadPoint after MoveToDirection has promoted the
    /// old one. It chooses the ID with the same mode order as CreateFirstRoad. Each random pick
    /// dequeues one shape; the scripted tutorial path takes the ID from the tutorial sequence and
    /// leaves the queue alone.
    /// </summary>
    void CreateNextRoad(RoadType type)
    {
        CalRoadHardLevel();
        if (m_HardLevel == RoadHardLevel.ROAD_TUTORIAL)
        {
            // Once the tutorial allows common roads, or during the boss tutorial, roads are
            // random: simple up to the fifth road, then from the difficulty table.
            if (TutorialManager.m_pIns.CanGeneralCommonRoad() || TutorialManager.m_pIns.m_CurrentTutorial.Equals(TutorialManager.m_pIns.BossTutorial))
            {
                if ((m_RoadNum > 5))
                {
                    m_HardLevel = getRoadHardLevel(m_RoadNum);
                }
                else
                {
                    m_HardLevel = RoadHardLevel.ROAD_SIMPLE;
                }

                RoadInfo roadInfo =
                    RoadInfoManager.GetSingleton().GetRandomRoad(type, m_RoadNum, m_QueueShape.Dequeue(), m_HardLevel);
                m_NextLeftRoad.m_ID = roadInfo.m_ID;
                m_NextLeftRoad.m_Obj = BuildRoad(m_NextLeftRoad.m_ID, m_NextLeftRoadPoint, m_CurrentRoadAngle);
            }
            else
            {
                // In the scripted tutorial, the next ID is derived from the current road's ID.
                RoadID id = TutorialManager.m_pIns.GetNextRoadID(m_CurrentRoad.m_ID);
                RoadInfo roadInfo = RoadInfoManager.GetSingleton().GetRoadInfo(id);

                m_NextLeftRoad.m_ID = roadInfo.m_ID;
                m_NextLeftRoad.m_Obj = BuildRoad(m_NextLeftRoad.m_ID, m_NextLeftRoadPoint, m_CurrentRoadAngle - 90.0f);
            }
        }
        else if (PKRunningLogic.m_pIns.BeInPKModel)
        {
            RoadInfo roadInfo =
                RoadInfoManager.GetSingleton().GetRoadInfo(PKRunningLogic.m_pIns.RndRoadID(m_RoadNum, m_QueueShape.Dequeue()));

            m_NextLeftRoad.m_ID = roadInfo.m_ID;
            m_NextLeftRoad.m_Obj = BuildRoad(m_NextLeftRoad.m_ID, m_NextLeftRoadPoint, m_CurrentRoadAngle);

        }
        else if (Singleton<PrixLogic>.Instance.IsInRankModel)
        {
            RoadInfo roadInfo =
                RoadInfoManager.GetSingleton().GetRoadInfo(Singleton<RankConfigManager>.Instance.RndRoadID(m_RoadNum, m_QueueShape.Dequeue()));

            m_NextLeftRoad.m_ID = roadInfo.m_ID;
            m_NextLeftRoad.m_Obj = BuildRoad(m_NextLeftRoad.m_ID, m_NextLeftRoadPoint, m_CurrentRoadAngle);

        }
        else
        {
            // Normal mode needs info for the current road. Without it an error is logged and no
            // new road is built.
            RoadInfo srcInfo = RoadInfoManager.GetSingleton().GetRoadInfo(m_CurrentRoad.m_ID);
            if (srcInfo == null)
            {
                Debug.LogError("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
                return;
            }
            RoadInfo roadInfo =
                RoadInfoManager.GetSingleton().GetRandomRoad(type, m_RoadNum, m_QueueShape.Dequeue(), m_HardLevel);

            m_NextLeftRoad.m_ID = roadInfo.m_ID;
            m_NextLeftRoad.m_Obj = BuildRoad(m_NextLeftRoad.m_ID, m_NextLeftRoadPoint, m_CurrentRoadAngle);
        }

    }

    /// <summary>
    /// Computes where the next road starts: the current road's left-turn vector, rotated by
    /// m_CurrentRoadAngle about the up axis, added to the current point. It gets that rotation by
    /// rotating this builder's own transform, so the transform's rotation changes as a side effect.
    /// If the current ID has no info, the next point stays as it was.
    /// </summary>
    void UpdateNextPoint()
    {
        RoadInfo roadInfo = RoadInfoManager.GetSingleton().GetRoadInfo(m_CurrentRoad.m_ID);
        if (roadInfo == null)
        {
            return;
        }

        Quaternion q = Quaternion.AngleAxis(m_CurrentRoadAngle, Vector3.up);
        this.transform.localRotation = q;

        // turn left
        Vector3 diff = roadInfo.CalLeftTurnVector();
        diff = transform.TransformDirection(diff);
        m_NextLeftRoadPoint = m_CurrentRoadPoint + diff;
    }

    /// <summary>
    /// Queues a road root for deferred recycling. Null info or an info with no object is ignored.
    /// </summary>
    public void AddToLastObjList(CreateRoadInfo info)
    {
        if (info == null || null == info.m_Obj)
        {
            return;
        }
        m_LastObjList.Add(info.m_Obj);
    }

    /// <summary>
    /// Runs one step of the two-stage recycle. Roots queued on the previous call are recycled now,
    /// and roots added since then move into the waiting list. Trace: road A is added on move 1,
    /// moves to the waiting list on move 2 and is recycled on move 3.
    /// </summary>
    void DestroyObj()
    {
        for (int i = 0; i < m_DestroyObjList.Count; ++i)
        {
            GameObjectList(m_DestroyObjList[i]);
        }
        m_DestroyObjList.Clear();

        for (int i = 0; i < m_LastObjList.Count; ++i)
        {
            // Unity's overloaded null check also treats destroyed objects as null, so roots
            // destroyed elsewhere are dropped here.
            if (null == m_LastObjList[i])
            {
                continue;
            }
            m_DestroyObjList.Add(m_LastObjList[i]);
        }
        m_LastObjList.Clear();
    }
    //缓存对象
    void GameObjectList(GameObject gameobj)
    {
        // Returns a road root's pieces to the pool and destroys the root. A child tagged CEmpty
        // counts as a container: its own children are recycled one by one, and then the container
        // itself. Deeper nesting stays attached to whichever object is recycled.
        if (gameobj == null)
        {
            return;
        }
        // Children are collected first because detaching one while looping over childCount would
        // shift the indices and skip objects.
        List<GameObject> childobj = new List<GameObject>();

        for (int i = 0; i < gameobj.transform.childCount; i++)
        {

            Transform childinfo = gameobj.transform.GetChild(i);
            if (!childinfo.CompareTag("CEmpty"))
            {
                childobj.Add(childinfo.gameObject);
            }
            else
            {
                for (int j = 0; j < childinfo.transform.childCount; j++)
                {
                    childobj.Add(childinfo.GetChild(j).gameObject);
                }
                childobj.Add(childinfo.gameObject);
            }
        }
        for (int i = 0; i < childobj.Count; i++)
        {
            // Each piece is detached before recycling, so the Destroy call on the root below does
            // not take pooled objects with it.
            childobj[i].transform.parent = null;
            SceneManager.m_pIns.RecycleGameObject(childobj[i]);
        }

        Destroy(gameobj);
    }

    /// <summary>
    /// Advances the chain by one road. The order matters: old roots are cycled before the current
    /// one is queued, the shape queue is refilled before CreateNextRoad dequeues from it, and the
    /// next road is copied into current before UpdateNextPoint, which reads the current ID and
    /// point.
    /// </summary>
    public void MoveToDirection(ROLE_ACTION act)
    {
        m_RoadNum++;
        // The start scenery is hidden only when the road count reaches exactly 3.
        if (m_RoadNum == 3)
        {
            SceneStartObj.m_pIns.SetActive(false);
        }
        DestroyObj();
        AddToLastObjList(m_CurrentRoad);

        // Always ROAD_LEFT; what this call changes is the shape queue, which it refills.
        RoadType type = randomNextRoadType();

        m_CurrentRoadPoint = m_NextLeftRoadPoint;
        m_CurrentRoad.Copy(m_NextLeftRoad);

        UpdateNextPoint();

        CreateNextRoad(type);

    }

    /// <summary>
    /// Takes an empty from the pool keyed by the empty prefab's tag, or instantiates one. It then
    /// resets the object to the origin with identity rotation and unit scale, so old transform
    /// state does not carry into the new road.
    /// </summary>
    GameObject GetEmptyObj()
    {
        GameObject EmptyObj = PrefabInterface.m_pIns.m_EmptyObj;
        GameObject cachObj = SceneManager.m_pIns.GetGameObj(EmptyObj.tag);
        if (cachObj == null)
        {
            cachObj = (GameObject)Instantiate(PrefabInterface.m_pIns.m_EmptyObj, Vector3.zero, Quaternion.identity);
        }
        cachObj.SetActive(true);
        cachObj.transform.position = Vector3.zero;
        cachObj.transform.rotation = Quaternion.identity;
        cachObj.transform.localScale = Vector3.one;
        return cachObj;
    }


    /// <summary>
    /// Builds one road root from its RoadInfo and returns it, or returns null when the ID has no
    /// info. The root stays at the origin while every _create step runs, so the world positions
    /// they assign are in effect relative to the root. Only afterward is the root moved to roadPos,
    /// carrying everything along. Moving the root earlier would leave pieces at their raw positions
    /// instead of relative to the road.
    /// </summary>
    GameObject BuildRoad(RoadID id, Vector3 roadPos, float angle)
    {
        angle = 0.0f;

        RoadInfo roadInfo = RoadInfoManager.GetSingleton().GetRoadInfo(id);
        if (roadInfo == null)
        {
            Debug.LogWarning("Build Road Can't Find Road Information  " + id);
            return null;
        }

        GameObject obj = GetEmptyObj();
        obj.transform.parent = null;
        GameObject sceneObj = GetEmptyObj();
        sceneObj.transform.parent = obj.transform;


        float posZ = 0;
        GameObject road = null;

        GameObject cacheObj = null;
        // Section 0 is skipped here; _createStuff uses its type to pick the wall prefab. Each
        // later section j sits at the summed length of sections 1 to j-1, so lengths 10 and 15 put
        // sections at z 0 and 10. posZ advances even when a section has no prefab, so the gap
        // keeps its length.
        for (int j = 1; j < roadInfo.m_SectionList.Count; j++)
        {
            road = PrefabInterface.m_pIns.getSceneObject(roadInfo.m_SectionList[j].m_type);
            if (null != road)
            {
                cacheObj = SceneManager.m_pIns.GetGameObj(road.tag);
                if (cacheObj == null)
                {
                    cacheObj = (GameObject)Instantiate(road, Vector3.zero, Quaternion.identity);
                }
                cacheObj.SetActive(true);
                Transform tt = cacheObj.transform;
                tt.position = Vector3.zero;
                tt.rotation = Quaternion.identity;
                tt.localScale = roadInfo.m_SectionList[j].m_localScale;

                tt.parent = sceneObj.transform;
                Vector3 pos1 = tt.localPosition;
                pos1.z = posZ;
                tt.localPosition = pos1;
            }
            posZ += roadInfo.m_SectionList[j].m_length;
        }
        obj.name = GetRoadID();

        _createSceneObj(obj, roadInfo, roadPos);
        _createCoins(obj, roadInfo);
        _createTrigger(obj, roadInfo);
        _createStuff(obj, roadInfo);

        _createObstacle(obj, roadInfo);
        _createRoadCurve(obj, roadInfo);
        _createRoadSideMonster(obj, roadInfo);
        _createSpecifiedSceneItem(obj, roadInfo);
        _createSpecifiedStudyItem(obj, roadInfo);
        _createAccelerateTrick(obj, roadInfo);
        _createDecelerateTrick(obj, roadInfo);
        _createBounceTrick(obj, roadInfo);
        _createMudTrick(obj, roadInfo);
        Quaternion q = Quaternion.AngleAxis(angle, Vector3.up);
        obj.transform.localRotation = q;

        obj.transform.position = roadPos;
        // Applies the current help collider setting to every component under the new root that
        // handles SetHelpColliderEnable.
        obj.BroadcastMessage("SetHelpColliderEnable", m_bEnableHelpCollider,SendMessageOptions.DontRequireReceiver);
        return obj;
    }

    //加速加分陷阱;
    private void _createAccelerateTrick(GameObject root, RoadInfo info)
    {
        // One trick per entry, configured from TrickConfig's map by the entry's type, placed at
        // the entry position and parented to the road root.
        for (int i = 0; i < info.m_AccelerateTrickInfoList.Count; ++i)
        {
            GameObject trickObj = PrefabInterface.m_pIns.AccelerateTrickPrefab;
            GameObject cachObj = SceneManager.m_pIns.GetGameObj(trickObj.tag);
            if (cachObj == null)
            {
                cachObj = (GameObject)Instantiate(trickObj, Vector3.zero, trickObj.transform.localRotation);
            }
            cachObj.SetActive(true);

            // The collider is switched on every time, whether the object is new or came from the
            // pool.
            cachObj.GetComponentInChildren<BoxCollider>().enabled = true;
            cachObj.GetComponent<AccelerateTrick>().Init(TrickConfig.Instance.AccelerateTrickInfoMap[info.m_AccelerateTrickInfoList[i].Type]);
            cachObj.transform.position = info.m_AccelerateTrickInfoList[i].Pos;
            cachObj.transform.rotation = trickObj.transform.localRotation;
            cachObj.transform.parent = root.transform;

        }
    }

    //减速减分陷阱;
    private void _createDecelerateTrick(GameObject root, RoadInfo info)
    {
        // Same steps as the accelerate trick, using the decelerate prefab and map.
        for (int i = 0; i < info.m_DecelerateTrickInfoList.Count; ++i)
        {
            GameObject trickObj = PrefabInterface.m_pIns.DecelerateTrickPrefab;
            GameObject cachObj = SceneManager.m_pIns.GetGameObj(trickObj.tag);
            if (cachObj == null)
            {
                cachObj = (GameObject)Instantiate(trickObj, Vector3.zero, trickObj.transform.localRotation);
            }
            cachObj.SetActive(true);

            cachObj.GetComponentInChildren<BoxCollider>().enabled = true;
            cachObj.GetComponent<DecelerateTrick>().Init(TrickConfig.Instance.DecelerateTrickInfoMap[info.m_DecelerateTrickInfoList[i].Type]);
            cachObj.transform.position = info.m_DecelerateTrickInfoList[i].Pos;
            cachObj.transform.rotation = trickObj.transform.localRotation;
            cachObj.transform.parent = root.transform;

        }
    }

    //弹跳陷阱;
    private void _createBounceTrick(GameObject root, RoadInfo info)
    {
        for (int i = 0; i < info.m_BounceTrickInfoList.Count; ++i)
        {
            GameObject trickObj =null;
            BounceInfo binfo = TrickConfig.Instance.BounceTrickInfoMap[info.m_BounceTrickInfoList[i].Type];
            // A negative ZSpeed selects the reverse-bounce prefab; zero or positive selects the
            // normal one. Both are set up through the same BounceTrick component.
            if (binfo.ZSpeed < 0)
            {
                trickObj = PrefabInterface.m_pIns.DeBounceTrickPrefab;
            }
            else
            {
                trickObj = PrefabInterface.m_pIns.BounceTrickPrefab;
            }
            GameObject cachObj = SceneManager.m_pIns.GetGameObj(trickObj.tag);
            if (cachObj == null)
            {
                cachObj = (GameObject)Instantiate(trickObj, Vector3.zero, trickObj.transform.localRotation);
            }
            cachObj.SetActive(true);

            cachObj.GetComponentInChildren<BoxCollider>().enabled = true;
            cachObj.GetComponent<BounceTrick>().Init(binfo);
            cachObj.transform.position = info.m_BounceTrickInfoList[i].Pos;
            cachObj.transform.rotation = trickObj.transform.localRotation;
            cachObj.transform.parent = root.transform;

        }
    }

    //泥地陷阱;
    private void _createMudTrick(GameObject root, RoadInfo info)
    {
        // Same steps as the other tricks, using the mud prefab, map and MudTrp component.
        for (int i = 0; i < info.m_MudTrickInfoList.Count; ++i)
        {
            GameObject trickObj = PrefabInterface.m_pIns.MudTrickPrefab;
            GameObject cachObj = SceneManager.m_pIns.GetGameObj(trickObj.tag);
            if (cachObj == null)
            {
                cachObj = (GameObject)Instantiate(trickObj, Vector3.zero, trickObj.transform.localRotation);
            }
            cachObj.SetActive(true);

            cachObj.GetComponentInChildren<BoxCollider>().enabled = true;
            cachObj.GetComponent<MudTrp>().Init(TrickConfig.Instance.MudTrickInfoMap[info.m_MudTrickInfoList[i].Type]);
            cachObj.transform.position = info.m_MudTrickInfoList[i].Pos;
            cachObj.transform.rotation = trickObj.transform.localRotation;
            cachObj.transform.parent = root.transform;

        }
    }

    private void _createRoadSideMonster(GameObject root, RoadInfo info)
    {
        // The prefab is chosen by the numeric value of the monster type, and the monster is
        // initialised with its AI type before it is activated.
        for (int i = 0; i < info.RoadSideMonsterInfoLst.Count; i++)
        {
            GameObject obstacle = PrefabInterface.m_pIns.GetRoadSideMonster((int)info.RoadSideMonsterInfoLst[i].RoadSideMonsterType);
            GameObject cachObj = SceneManager.m_pIns.GetGameObj(obstacle.tag);
            if (cachObj == null)
            {
                cachObj = (GameObject)Instantiate(obstacle, Vector3.zero, obstacle.transform.localRotation);
            }
            cachObj.GetComponent<RoadMonsterTypeBase>().Init(info.RoadSideMonsterInfoLst[i].AIType);
            cachObj.SetActive(true);
            cachObj.transform.position =info.RoadSideMonsterInfoLst[i].Pos;
            cachObj.transform.parent =  root.transform;
        }

    }

    //道路障碍物;
    private void _createObstacle(GameObject root, RoadInfo info)
    {
        // Obstacles that carry an ObstacleBase are given the player's transform as their target.
        for (int i = 0; i < info.ObstacleInfoLst.Count; i++)
        {
            GameObject obstacle = PrefabInterface.m_pIns.getRoadObstacle(info.ObstacleInfoLst[i].ObstacleType);
            GameObject cachObj = SceneManager.m_pIns.GetGameObj(obstacle.tag);
            if (cachObj == null)
            {
                cachObj = (GameObject)Instantiate(obstacle, Vector3.zero, obstacle.transform.localRotation);
            }

            ObstacleBase obs = cachObj.GetComponent<ObstacleBase>();
            if (obs != null)
            {
                obs.SetDestTrans(RoleControl.m_pIns.transform);
            }

            cachObj.SetActive(true);
            cachObj.transform.position = info.ObstacleInfoLst[i].Pos;
            cachObj.transform.rotation = obstacle.transform.localRotation;
            cachObj.transform.parent = root.transform;

            //设置跷跷板动画方向,AI障碍物，左右跳悠动画根据Pos.x正负来定，无需手动设置
            if (cachObj.CompareTag("Qiaoqiaoban") || cachObj.CompareTag("Tuteng"))
            {
                // Only these two tags take an explicit animation type from the road data.
                cachObj.BroadcastMessage("msg_setAnimType", info.ObstacleInfoLst[i].CurAnimType, SendMessageOptions.DontRequireReceiver);
                
            }
        }
    }

    private void _createRoadCurve(GameObject root, RoadInfo info)
    {
        // Unlike the other creators, this one neither activates nor parents the object itself; the
        // road root is passed to Init.
        for (int i = 0; i < info.RoadCurveInfoList.Count; i++)
        {
            GameObject roadCurve = PrefabInterface.m_pIns.GetRoadCurvePrefab(info.RoadCurveInfoList[i].RoadCurveType);
            GameObject cachObj = SceneManager.m_pIns.GetGameObj(roadCurve.tag);
            if (cachObj == null)
            {
                cachObj = (GameObject)Instantiate(roadCurve, Vector3.zero, roadCurve.transform.localRotation);
            }
            RoadCurveBase roadCurveObject = cachObj.GetComponent<RoadCurveBase>();
            if (roadCurveObject != null)
            {
                roadCurveObject.Init(info.RoadCurveInfoList[i],root.transform);
            }
        }
    }
    void _createTrigger(GameObject root, RoadInfo info)
    {
        // Blocks sit on the road's centre line at their configured depth and keep the prefab's own
        // rotation.
        for (int j = 0; j < info.m_RoadBlockList.Count; j++)
        {

            GameObject roadblock = PrefabInterface.m_pIns.getRoadBlock(info.m_RoadBlockList[j].GetBlockID());
            GameObject cachObj = SceneManager.m_pIns.GetGameObj(roadblock.tag);
            if (cachObj == null)
            {
                cachObj = (GameObject)Instantiate(roadblock, Vector3.zero, roadblock.transform.localRotation);
            }
            cachObj.SetActive(true);

            BoxCollider cubeCol = (BoxCollider)cachObj.GetComponentInChildren<BoxCollider>();
            cubeCol.enabled = true;
            cachObj.transform.position =
                new Vector3(0, 0, info.m_RoadBlockList[j].m_Depth);
            cachObj.transform.rotation = roadblock.transform.localRotation;
            cachObj.transform.parent = root.transform;
        }
    }
    void _createCoins(GameObject root, RoadInfo info)
    {
        // All coins use the single COIN_ONE prefab, and with no prefab no coins are made. Each
        // coin list gets its own empty container.
        GameObject coin = PrefabInterface.m_pIns.getCoinPrefab(CoinListLevel.COIN_ONE);
        if (null == coin)
        {
            return;
        }
        string tag = coin.tag;
        for (int k = 0; k < info.m_CoinList.Count; k++)
        {
            GameObject cachObj = GetEmptyObj();
            // CoinListPosInfoNew positions are used relative to the road root, so the container
            // sits at the root origin. Older entries keep positions relative to the list, and
            // their container is moved to the entry's m_Pos. Both kinds are lifted by the shape's
            // coin height.
            if (info.m_CoinList[k] is CoinListPosInfoNew)
            {
                CoinListPosInfoNew coinListPosInfoNew = (CoinListPosInfoNew)info.m_CoinList[k];
                for (int i = 0; i < coinListPosInfoNew.m_PosLst.Count; i++)
                {
                    GameObject cacheObj = SceneManager.m_pIns.GetGameObj(tag);
                    if (cacheObj == null)
                    {
                        cacheObj = (GameObject)Instantiate(coin, coinListPosInfoNew.m_PosLst[i], coin.transform.localRotation);
                    }
                    cacheObj.SetActive(true);
                    // The container is still at the world origin here, so the world position
                    // doubles as the coin's position inside the container.
                    cacheObj.transform.position = coinListPosInfoNew.m_PosLst[i];
                    cacheObj.transform.rotation = cacheObj.transform.localRotation;
                    cacheObj.transform.parent = cachObj.transform;
                    // Successive coins get angles 0, 33, 66 and so on. SendMessage's default
                    // option logs an error if a coin has no SetAngle receiver.
                    float ang = (float)i * 33;
                    cacheObj.SendMessage("SetAngle", ang);
                }

                cachObj.transform.parent = root.transform;
                cachObj.transform.localPosition = Vector3.zero;
                cachObj.transform.localPosition += new Vector3(0.0f, Common.GetCoinrootHeight(info.m_shapeType), 0.0f);
            }
            else
            {
                CoinListInfo coinlist = info.m_CoinList[k].m_Info;
                if (coinlist == null)
                {
                    continue;
                }
                for (int i = 0; i < coinlist.m_PosList.Count; i++)
                {
                    GameObject cacheObj = SceneManager.m_pIns.GetGameObj(tag);
                    if (cacheObj == null)
                    {
                        cacheObj = (GameObject)Instantiate(coin, coinlist.m_PosList[i], coin.transform.localRotation);
                    }
                    cacheObj.SetActive(true);
                    cacheObj.transform.position = coinlist.m_PosList[i];
                    cacheObj.transform.rotation = cacheObj.transform.localRotation;
                    cacheObj.transform.parent = cachObj.transform;
                    float ang = (float)i * 33;
                    cacheObj.SendMessage("SetAngle", ang);
                }

                cachObj.transform.parent = root.transform;
                cachObj.transform.localPosition = info.m_CoinList[k].m_Pos;
                cachObj.transform.localPosition += new Vector3(0.0f, Common.GetCoinrootHeight(info.m_shapeType), 0.0f);
            }
        }
    }
    //城墙
    void _createStuff(GameObject root, RoadInfo info)
    {
        // Adds one wall piece per entry, at the position of the section with that index, using the
        // prefab for section 0's type. Only pooled objects are used: if the pool has none for the
        // tag, the entry is skipped instead of instantiating one.
        for (int k = 0; k < info.m_RoadStuffList.Count; k++)
        {
            int num = info.m_RoadStuffList[k];

            GameObject item = PrefabInterface.m_pIns.getRoadStuff(info.m_SectionList[0].m_type);
            if (null == item)
            {
                continue;
            }

            GameObject cachObj = SceneManager.m_pIns.GetGameObj(item.tag);
            if (cachObj == null)
            {
                continue;
            }

            cachObj.SetActive(true);

            float depth = info.getSectionPos(num);

            cachObj.transform.parent = root.transform;
            // Each piece sits half the padding, 1.4, past the start of its section.
            float padding = 2.8f;

            // Ornament7 pieces stand in the middle. Other pieces go to x -5 or +5 at random, and
            // stumps are turned 30 degrees: -30 on the left and +30 on the right.
            if (item.CompareTag("Ornament7"))
            {
                cachObj.transform.localPosition = new Vector3(0, 0, depth + padding * 0.5f);
            }
            else if (Random.Range(0, 2) == 1)
            {
                if (cachObj.name.StartsWith("Stump"))
                {
                    cachObj.transform.localRotation = Quaternion.Euler(new Vector3(0, -30, 0));
                    cachObj.transform.localPosition = new Vector3(-5.0f, 0, depth + padding * 0.5f);
                }
                else
                {
                    cachObj.transform.localRotation = Quaternion.identity;
                    cachObj.transform.localPosition = new Vector3(-5.0f, 0, depth + padding * 0.5f);
                }
            }
            else
            {
                if (cachObj.name.StartsWith("Stump"))
                {
                    cachObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 30, 0));
                    cachObj.transform.localPosition = new Vector3(5.0f, 0, depth + padding * 0.5f);
                }
                else
                {
                    cachObj.transform.localRotation = Quaternion.identity;
                    cachObj.transform.localPosition = new Vector3(5.0f, 0, depth + padding * 0.5f);
                }
            }
        }
    }

    /// <summary>
    /// Builds one scenery group from its SceneObj definition: up to m_Num parts, each pooled or
    /// instantiated and given its scale and local position inside a fresh empty. Returns null only
    /// when the ID has no definition; parts with no prefab are skipped.
    /// </summary>
    GameObject _createOneObj(SceneObj_ID id, SectionType sectionType, bool isLeft)
    {
        SceneObj info = SceneObjManager.GetSingleTon().GetSceneObj(id);
        if (info == null)
        {
            return null;
        }

        GameObject obj = GetEmptyObj();
        for (int i = 0; i < info.m_Num; i++)
        {
            GameObject item = PrefabInterface.m_pIns.GetSceneObj(info.m_TypeArray[i], sectionType, isLeft);
            if (null == item)
            {
                continue;
            }

            GameObject cachObj = SceneManager.m_pIns.GetGameObj(item.tag);
            if (cachObj == null)
            {
                cachObj = (GameObject)Instantiate(item, Vector3.zero, Quaternion.identity);
            }

            cachObj.SetActive(true);
            cachObj.transform.rotation = Quaternion.identity;
            cachObj.transform.parent = obj.transform;

            cachObj.transform.localScale = info.m_ScaleArray[i];
            cachObj.transform.localPosition = info.m_PosArray[i];
        }
        return obj;
    }

    /// <summary>
    /// Adds two scenery groups for every section except the last. Sections that do not generate
    /// random scenery get BUILDING_1 and BIRD_1, and the rest get two weighted picks from rnd.
    /// Because createdirectionObj flips isLeft on each call, each pair lands on opposite sides.
    /// </summary>
    void _createSceneObj(GameObject root, RoadInfo info, Vector3 roadPos)
    {
        int count = info.m_SectionList.Count - 1;

        for (int k = 0; k < count; k++)
        {
            float depth = info.getSectionPos(k);
            if (!Common.GenerateSceneObj(info.m_SectionList[k].m_type))
            {
                createdirectionObj(root, depth, info.m_SectionList[k].m_type, roadPos, (int)SceneObj_ID.BUILDING_1);
                createdirectionObj(root, depth, info.m_SectionList[k].m_type, roadPos, (int)SceneObj_ID.BIRD_1);
            }
            else
            {
                for (int i = 0; i < 2; ++i )
                {
                    SceneObj_ID _rndId = rnd();
                    createdirectionObj(root, depth, info.m_SectionList[k].m_type, roadPos, (int)_rndId);
                }
            }

        }
    }

    /// <summary>
    /// -1 marks the weight total as not yet computed; rnd fills it in on first use.
    /// </summary>
    int sumPro = -1;

    /// <summary>
    /// Relative weights for rnd; a larger number makes that scenery more likely.
    /// </summary>
    readonly IDictionary<SceneObj_ID, int> proMap = new Dictionary<SceneObj_ID, int>()
    {
        { SceneObj_ID.BIRD_1, 2 },
        { SceneObj_ID.BUILDING_1, 4 },
        { SceneObj_ID.BUILDING_2, 10 },
        { SceneObj_ID.TREE_LARGE_1, 10 },
        { SceneObj_ID.TREE_LARGE_2, 10 },
        { SceneObj_ID.TREE_LARGE_3, 10 },
        { SceneObj_ID.STONE_SMALL_1, 4 },
        { SceneObj_ID.STONE_MIDDLE_1, 2 },
    };

    /// <summary>
    /// Makes a weighted pick. The weights are added onto the -1 start, so with these weights sumPro
    /// ends at 51. It then rolls 0 to 50 and subtracts weights until the roll fits. For a roll of
    /// 3, BIRD_1 (2) does not fit, leaving 1, which fits BUILDING_1 (4). BUILDING_1 is also the
    /// fallback.
    /// </summary>
    private SceneObj_ID rnd()
    {
        if ( sumPro == -1 )
        {
            foreach( var item in proMap )
            {
                sumPro += item.Value;
            }
        }

        int s = UnityEngine.Random.Range( 0, sumPro );
        foreach (var item in proMap)
        {
            if ( s <= item.Value )
            {
                return item.Key;
            }
            s -= item.Value;
        }

        return SceneObj_ID.BUILDING_1;
    }

    /// <summary>
    /// Side flag shared across all calls and all roads. Each createdirectionObj call flips it, so
    /// scenery alternates sides.
    /// </summary>
    private bool isLeft = true;

    private GameObject middleObj;

    /// <summary>
    /// Places one scenery group beside the road. The left side uses x -10.46 with x scale -1 to
    /// mirror the group, the right side uses x +10.46 with scale 1, and depth is moved back for
    /// some section types. A BUILDING_1, BIRD_1 or BUILDING_2 is kept only if its world z is more
    /// than deltaDistance past the last one of that kind; otherwise a substitute is used. With the
    /// last BUILDING_1 at z 100, one at z 115 becomes STONE_MIDDLE_1.
    /// </summary>
    void createdirectionObj(GameObject root, float depth, SectionType sectionType, Vector3 roadPos, int _direction = 1)
    {
        float ox = -10.46f;
        float scale = -1;
        if (!isLeft)
        {
            ox = -ox;
            scale = 1;
            isLeft = true;

            if (sectionType == SectionType.SECTION_NORMAL_COMPLETE)
            {
                depth -= 2.5f;
            }
        }
        else
        {
            if (sectionType == SectionType.SECTION_NORMAL_COMPLETE)
            {
                depth -= 2.45f;
            }
            if (sectionType == SectionType.SECTION_HIGH_COMPLETE)
            {
                depth -= 5.1f;
            }
            isLeft = false;
        }
        // This world z is used only for the spacing checks; the group itself is placed by local
        // depth under the root.
        Vector3 inPos = new Vector3(0, 0, depth) + roadPos;
        SceneObj_ID id = (SceneObj_ID)_direction;

        //海盗船
        if (id == SceneObj_ID.BUILDING_1 && ( (inPos.z - lastPosZ4PirateBoart) > deltaDistance ) )
        {
            lastPosZ4PirateBoart = inPos.z;
        }
        else if( id == SceneObj_ID.BUILDING_1 )
        {
            id = SceneObj_ID.STONE_MIDDLE_1;
        }
        //摩天轮
        else if ( id == SceneObj_ID.BIRD_1 && ( ( inPos.z - lastPosZ4Carrousel ) > deltaDistance) )
        {
            lastPosZ4Carrousel = inPos.z;
        }
        else if (id == SceneObj_ID.BIRD_1)
        {
            id = SceneObj_ID.TREE_LARGE_3;
        }
        //蹦床
        else if (id == SceneObj_ID.BUILDING_2 && ((inPos.z - lastPosZ4JumpingCastle) > deltaDistance))
        {
            lastPosZ4JumpingCastle = inPos.z;
        }
        else if (id == SceneObj_ID.BUILDING_2)
        {
            id = SceneObj_ID.TREE_LARGE_2;
        }

        GameObject build2 = _createOneObj(id, sectionType, isLeft);
        if (null == build2)
        {
            return;
        }
        build2.transform.parent = root.transform;
        build2.transform.localPosition = new Vector3(ox, 0, depth);
        build2.transform.localScale = new Vector3(scale, 1, 1);
    }

    /// <summary>
    /// Prefab indices for study item types whose numeric value is 100 or more; GetStudyItemIndex
    /// consults the map only for those.
    /// </summary>
    public readonly static IDictionary<StudyItemType, int> SITypeIndexPairMap = new Dictionary<StudyItemType, int>()
    {
        {StudyItemType.APPLE_GOLDEN, 10},
        {StudyItemType.APPLE_GREEN, 11},
        {StudyItemType.APPLE_RED, 12},
        {StudyItemType.BANARA, 13},
        {StudyItemType.PEAR, 14},
        {StudyItemType.CHERRY, 15},
        {StudyItemType.WATERMELON, 16},
        {StudyItemType.WATERMELON_HALF, 17},

        {StudyItemType.PAN, 18},
        {StudyItemType.MotherChip, 19},
        {StudyItemType.FatherChip, 20},
        {StudyItemType.XiaoMingChip, 21},
        {StudyItemType.SugarChip, 22},
		{StudyItemType.MeiXianChip, 23},

        {StudyItemType.LANTERN, 24},
    };

    /// <summary>
    /// World z of the last placed landmark of each kind. -100 lets the first one near the start
    /// through.
    /// </summary>
    private float lastPosZ4PirateBoart = -100;
    private float lastPosZ4Carrousel = -100;
    private float lastPosZ4JumpingCastle = -100;

    void resetPosZInfo()
    {
        lastPosZ4PirateBoart = -100;
        lastPosZ4Carrousel = -100;
        lastPosZ4JumpingCastle = -100;
    }

    //产生道具
    private int getRandomItemLevelNew()
    {
        // Int Range excludes the upper bound, giving 0 to 13.
        return UnityEngine.Random.Range(0, 14);
    }

    /// <summary>
    /// Places one random item at the road's first item position, if the road has item positions and
    /// RoleLogic allows an item for the current road ID.
    /// </summary>
    private void _createSceneItem(GameObject root, RoadInfo info)
    {
        if (info.m_ItemPosList.Count <= 0)
        {
            return;
        }
        if (!RoleLogic.m_pIns.BeCanCreateItem(m_RoadID))
        {
            return;
        }

        int itemType = 0;

        itemType = getRandomItemLevelNew();

        if (itemType == -1)
        {
            return;
        }
        GameObject item = PrefabInterface.m_pIns.GetItem(itemType);
        if (null == item)
        {
            return;
        }

        GameObject cachObj = SceneManager.m_pIns.GetGameObj(item.tag);
        if (cachObj == null)
        {
            cachObj = (GameObject)Instantiate(item, info.m_ItemPosList[0], Quaternion.identity);
        }

        cachObj.SetActive(true);
        cachObj.transform.position = info.m_ItemPosList[0];
        cachObj.transform.rotation = Quaternion.identity;
        cachObj.transform.parent = root.transform;

    }

	/// <summary>
	/// Types below 100 map to their value minus one, so a value of 5 gives index 4. Other types are
	/// looked up in SITypeIndexPairMap with -1 as the fallback, which callers treat as having no
	/// prefab.
	/// </summary>
	public static int GetStudyItemIndex(StudyItemType _siType)
	{		
		int itemType = (int)_siType;
		if (itemType < 100)
		{
			return itemType - 1;
		}
		return ExMethod.GetValueByKey(SITypeIndexPairMap, _siType, -1);
	}

    /// <summary>
    /// Handles each study item entry in turn. A role chip is skipped once the collection already
    /// holds the chips needed by all heroes in HSTATE_NOUSED for that chip. Entries with an index
    /// of -1 or a failed rate roll are skipped too. The rest are placed at their position under the
    /// road root.
    /// </summary>
    private void _createSpecifiedStudyItem(GameObject root, RoadInfo info)
    {
        if (info.m_StudyItemInfoLst.Count <= 0)
        {
            return;
        }

        for (int i = 0; i < info.m_StudyItemInfoLst.Count; ++i)
        {
            StudyItemType type = info.m_StudyItemInfoLst[i].SIType;
            if (type.IsRoleChip())
            {
                int count = 0;
                IList<int> heroTypeLst = ChipManager.m_pIns.ConfigInfo.GetHeroTypeByChipType(type);
                for (int j = 0; j < heroTypeLst.Count; ++j)
                {
                    if ((HeroState.HSTATE_NOUSED.Equals(GameRunningData.m_pIns.LoadedHeroInfoMap[heroTypeLst[j]].RoleRunningInfoObj.HeroState)))
                    {
                        count += ChipManager.m_pIns.ConfigInfo.ConfigInfoMap[heroTypeLst[j]].ChipNeedInfo.CCount;
                    }
                }

                if ( GameRunningData.m_pIns.CollectionManager.IsEnough(type, count) )
                {
                    continue;
                }
            }

            int itemIndex = GetStudyItemIndex(type);
			if (itemIndex == -1)
			{
				continue;
			}
	        
			// A roll of 0 to 99 above Rate skips the item, so Rate 30 spawns on 31 of 100 values
			// and Rate 100 always spawns.
			if (UnityEngine.Random.Range(0, 100) > info.m_StudyItemInfoLst[i].Rate)
			{
				continue;
			}

			GameObject item = PrefabInterface.m_pIns.GetStudyItem(itemIndex);
			if (null == item)
			{
				continue;
			}

			GameObject cachObj = SceneManager.m_pIns.GetGameObj(item.tag);
			if (cachObj == null)
			{
				cachObj = (GameObject)Instantiate(item, info.m_StudyItemInfoLst[i].ItemPos, Quaternion.identity);
			}

			cachObj.SetActive(true);
			cachObj.transform.position = info.m_StudyItemInfoLst[i].ItemPos;

			cachObj.transform.rotation = Quaternion.identity;
			cachObj.transform.parent = root.transform;
        }
    }

	/// <summary>
	/// Creates a random fruit as a sibling of _trans, at _trans's local position. It always
	/// instantiates a new object instead of taking one from the pool.
	/// </summary>
	public GameObject GenerateFruit(Transform _trans)
	{
		StudyItemType _siType = StudyItemTool.RndOneFruit();
		int itemIndex = GetStudyItemIndex(_siType);
		GameObject item = PrefabInterface.m_pIns.GetStudyItem(itemIndex);

		GameObject cachObj = (GameObject)Instantiate(item);

		cachObj.transform.parent = _trans.parent;
        cachObj.transform.localPosition = _trans.localPosition;

		return cachObj;
	}

    /// <summary>
    /// Identity mapping: item types are used directly as prefab indices.
    /// </summary>
    private int getItemIndex(int _itemType)
    {
        return _itemType;
    }

    /// <summary>
    /// Types of 100 or more are skipped, as is the ICPPlane item during the tutorial. The remaining
    /// entries get the same 0 to 99 rate roll as study items.
    /// </summary>
    private void _createSpecifiedSceneItem(GameObject root, RoadInfo info)
    {
        if (info.m_ItemInfoList.Count <= 0)
        {
            return;
        }

        for (int i = 0; i < info.m_ItemInfoList.Count; ++i)
        {
            int itemType = (int)info.m_ItemInfoList[i].ItemType;
            if (itemType >= 100)
            {
                continue;
            }
            if (TutorialManager.m_pIns.m_Enable && itemType == GameLogicNew.ItemLogic.ItemType.ICPPlane)
            {
                continue;
            }

            if (UnityEngine.Random.Range(0, 100) > info.m_ItemInfoList[i].Rate)
            {
                continue;
            }

            int itemIndex = getItemIndex(itemType);

            GameObject item = PrefabInterface.m_pIns.GetItem(itemIndex);
            if (null == item)
            {
                continue;
            }

            GameObject cachObj = SceneManager.m_pIns.GetGameObj(item.tag);
            if (cachObj == null)
            {
                cachObj = (GameObject)Instantiate(item, info.m_ItemInfoList[i].ItemPos, Quaternion.identity);
            }

            cachObj.SetActive(true);
            cachObj.transform.position = info.m_ItemInfoList[i].ItemPos;

            cachObj.transform.rotation = Quaternion.identity;
            cachObj.transform.parent = root.transform;
        }
    }

    /// <summary>
    /// Always returns ROAD_LEFT; the call to CalRoadShapeType is what keeps the shape queue filled.
    /// </summary>
    RoadType randomNextRoadType()
    {
        RoadType type = RoadType.ROAD_LEFT;
        CalRoadShapeType();   
        return type;  
    }

    //产生道路
    private void CalRoadShapeType()
    {
        // Runs once per move and refills the queue with RoadNumberToChange shapes each time
        // m_ShapeNum runs out, which matches the one shape dequeued per move. The first refill, on
        // the first move, repeats the current shape. Later refills, every 7 moves with the
        // default, switch scene: one transition shape, then six of the new shape. Trace: move 1
        // sets m_ShapeNum to 7 and enqueues seven ROAD_WALL; move 8 reaches 0 with roadPassedNum
        // at 8 and switches.
        roadPassedNum++;
        m_ShapeNum--;

        if (m_ShapeNum <= 0)
        {
            m_ShapeNum = RoadNumberToChange;
            if (roadPassedNum < RoadNumberToChange)
            {
                //当前道路类型为WALL,SNOW,HIGH的时候，重复生成相同类型的道路。
                if (curRoadType == RoadShapeType.ROAD_WALL ||
                    curRoadType == RoadShapeType.ROAD_HIGH ||
                    curRoadType == RoadShapeType.ROAD_SNOW)
                {
                    for (int i = 0; i < RoadNumberToChange; ++i)
                    {
                        m_QueueShape.Enqueue(curRoadType);
                    }
                }                    
            }
            else
            {
                roadPassedNum = 0;
                // The next scene is chosen from the current scene index, and both indices are cast
                // to RoadShapeType, so they share its numbering.
                nextSceneTypeIndex = SceneTools.m_pIns.RandNextSceneList(curSceneTypeIndex);
                m_QueueShape.Enqueue(ExMethod.GetTransType((RoadShapeType)curSceneTypeIndex, (RoadShapeType)nextSceneTypeIndex));

                RoadShapeType newRoadType = (RoadShapeType)nextSceneTypeIndex;
                for (int i = 0; i < RoadNumberToChange-1; ++i)
                {
                    m_QueueShape.Enqueue(newRoadType);
                }

                curRoadType = newRoadType;
                curSceneTypeIndex = nextSceneTypeIndex;
            }
        }
    }

    /// <summary>
    /// The scene index survives Reset; only BuildReset puts it back to 4.
    /// </summary>
    int curSceneTypeIndex = 4;
    public int nextSceneTypeIndex = -1;

    public void BuildReset()
    {
        curSceneTypeIndex = 4;
        nextSceneTypeIndex = -1;
    }
    //修改道路切换长度
    public static int RoadNumberToChange = 7;

    /// <summary>
    /// Stores the setting for roads built later and pushes it to both live roads now.
    /// </summary>
    public void EnableHelpCollider(bool able)
    {
        m_bEnableHelpCollider = able;
        if (null != m_CurrentRoad.m_Obj)
        {
            m_CurrentRoad.m_Obj.BroadcastMessage("SetHelpColliderEnable",able,SendMessageOptions.DontRequireReceiver);
        }
        if (null != m_NextLeftRoad.m_Obj)
        {
            m_NextLeftRoad.m_Obj.BroadcastMessage("SetHelpColliderEnable", able, SendMessageOptions.DontRequireReceiver);
        }
    }

    public CreateRoadInfo GetCurrentRoad()
    {
        return m_CurrentRoad;
    }

    /// <summary>
    /// Recycles every road root still tracked: both waiting lists and the two live roads. It then
    /// resets chain state, the scene index and all conditions. CreateFirstRoad has to be called
    /// again to build a new chain.
    /// </summary>
    public void ClearAllRoads()
    {
        callGameObjectList(m_LastObjList);
        m_LastObjList.Clear();

        callGameObjectList(m_DestroyObjList);
        m_DestroyObjList.Clear();

        callGameObjectList(m_CurrentRoad.m_Obj);
        callGameObjectList(m_NextLeftRoad.m_Obj);
        Reset();

        m_pIns.BuildReset();
        ConditionController.m_pIns.ResetAllCondition();
    }

    /// <summary>
    /// Null entries, such as roots already destroyed, are skipped.
    /// </summary>
    private void callGameObjectList(List<GameObject> objLst)
    {
        for (int i = 0; i < objLst.Count; ++i)
        {
            if (null == objLst[i])
            {
                continue;
            }
            GameObjectList(objLst[i]);
        }
    }

    private void callGameObjectList(GameObject obj)
    {
        if (null != obj)
        {
            GameObjectList(obj);
        }
    }

    /// <summary>
    /// Finish line shared by the tutorial and PK modes. It is created on first need and after that
    /// only shown, hidden or moved.
    /// </summary>
    GameObject finishLineObj;
}
