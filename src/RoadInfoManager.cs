/*
 * Keeps a lazily created singleton table of roads keyed by RoadID. Init builds each RoadInfo from
 * the road index table, with its sections and derived lengths, but the spawn-point lists stay
 * empty until GetRoadInfo first asks for that road. At that point checkDetailRoadInfo parses the
 * road's own rows and road-stuff ids. GetRandomRoad and GetRandomRoad4Plane pick uniformly among
 * stored roads matching type, hardness and shape. generateRoad derives a new road from an existing
 * one by mirroring or copying its sections and copying its spawn lists.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class RoadInfoManager
{
//------------变   量------------------
    private static readonly float CENTER_POS = 0;
    private static readonly float CAR_HEIGHT; //Car Height
    private static readonly float SIDE_POS = 2.0f;
    private static readonly float BRIDGE_HEIGHT;   //棚桥高度
    private static readonly float FLOVERBED_HEIGHT;   //花坛高度
    private static readonly float SPILING_HEIGHT; //倒刺
    private static readonly float SPILINGLONG_LEFTPOS = -1.0f; //长矛倒刺位置
    private static readonly float SPILINGLONG_RIGHTPOS = 1.0f; //长矛倒刺位置
    private static readonly float INDICATORBOARD_HEIGHT; //指示牌
    private static readonly float ARCHEDDOOR_HEIGHT = 0.110f;   //拱门
    private static readonly float QIAOQIAOBAN_HEIGHT = 0.5f;  //悄悄板高
    private static readonly float DecelerateTrick_HEIGHT = 0.06f;//减速高度
    private static readonly float ITEM_HEIGHT = 1.5f; //道具高度
    private static readonly float ROADSIDEMONSTER_HEIGHT = 0.02f; //路边怪物高度
    //海鲜
    private static readonly float JellyFishAndSeaHorse_HEIGHT = 1.5f;
    //十字路口位置
    private static readonly float CORSSROAD_POS = -3.6f; //长方体中心 + CENTER_POS 
    //--------------成    员------------------
    private static RoadInfoManager m_pInstance;
    /// <summary>
    /// Filled through AddRoad, which uses Dictionary.Add, so a second road with an existing ID
    /// throws ArgumentException.
    /// </summary>
    private Dictionary<RoadID, RoadInfo> m_RoadMap;

    /// <summary>
    /// Scratch list shared by both random pickers and emptied after each pick; when nothing
    /// matches, it is already empty.
    /// </summary>
    List<RoadID> list = new List<RoadID>();
    //------------构    造-------------------
    private RoadInfoManager()
    {
        m_RoadMap = new Dictionary<RoadID, RoadInfo>();
    }

    /// <summary>
    /// Creates the instance on the first call; its map stays empty until Init runs.
    /// </summary>
    public static RoadInfoManager GetSingleton()
    {
        if (m_pInstance == null)
        {
            m_pInstance = new RoadInfoManager();
        }
        return m_pInstance;
    }

    //------------方    法------------------
    private void AddRoad(RoadInfo info, RoadID id_right, RoadID id_both)
    {
        info.CalRoadLength();
        m_RoadMap.Add(info.m_ID, info);
    }
    private void AddRoad(RoadInfo info)
    {
        info.CalRoadLength();
        m_RoadMap.Add(info.m_ID, info);
    }


    /// <summary>
    /// Returns null for an unknown id. Otherwise the first request for a road parses its detail
    /// rows, and later requests only look it up.
    /// </summary>
    public RoadInfo GetRoadInfo(RoadID id)
    {
        if (!m_RoadMap.ContainsKey(id))
            return null;

        checkDetailRoadInfo(id);

        return m_RoadMap[id];
    }

    /// <summary>
    /// Does nothing once IsInitFinished is true. Each row is routed by the prefix of its RowName,
    /// testing the prefixes in order, and rows matching none are skipped. A row carries a type id
    /// in ID2, a position in PX, PY and PZ, and an extra value in Others.
    /// </summary>
    private void checkDetailRoadInfo(RoadID _roadID)
    {
        RoadInfo _curRoadInfo = m_RoadMap[_roadID];
        if (!_curRoadInfo.IsInitFinished)
        {
            CsvData<SingleRoadIndex> _singleRoadIndexLoader = DataManager.SingleRoadIndex((int)_roadID);
            for (int _index = 0; _index < _singleRoadIndexLoader.Objects.Count; ++_index)
            {
                SingleRoadIndex data = _singleRoadIndexLoader.Objects[_index];
                if (data.RowName.StartsWith("CoinGroup"))
                {
                    _curRoadInfo.m_CoinList.Add(new CoinListPosInfo((CoinListID)data.ID2, new Vector3(data.PX, data.PY, data.PZ)));
                }
                else if (data.RowName.StartsWith("Obstacle"))
                {
                    // Only Obstacle_Archeddoor and Obstacle_Qiaoqiaoban rows pass Others on as an
                    // AnimType; every other obstacle uses the two-argument constructor.
                    if (data.ID2==(int)ObstacleType.Obstacle_Archeddoor||data.ID2==(int)ObstacleType.Obstacle_Qiaoqiaoban)
                    {
                        _curRoadInfo.ObstacleInfoLst.Add(new ObstacleInfo((ObstacleType)data.ID2, new Vector3(data.PX, data.PY, data.PZ),(AnimType)data.Others));
                    }
                    else
                    {
                        _curRoadInfo.ObstacleInfoLst.Add(new ObstacleInfo((ObstacleType)data.ID2, new Vector3(data.PX, data.PY, data.PZ)));
                    }
                }
                else if (data.RowName.StartsWith("Monster"))
                {
                    // For monsters, Others is cast to the MonsterAIType.
                    _curRoadInfo.RoadSideMonsterInfoLst.Add(new RoadSideMonsterInfo((RoadSideMonsterType)data.ID2, new Vector3(data.PX, data.PY, data.PZ),(MonsterAIType)data.Others));
                }
                else if (data.RowName.StartsWith("StudyItem"))
                {
                    // For study items and the plain items below, Others becomes the spawn Rate in
                    // place of the default of 100.
                    _curRoadInfo.m_StudyItemInfoLst.Add(new CreateInfo4SI(new Vector3(data.PX, data.PY, data.PZ), (StudyItemType)data.ID2, data.Others));
                }
                else if (data.RowName.StartsWith("Item")) //创建道具点信息，机关，弹跳，办公用品与runSpace的初始化分开(之前启动时一次性往内存里加载道具信息，要求不要撑太多内存2014.4.18)， 2014.4.29
                {
                    _curRoadInfo.m_ItemInfoList.Add(new ItemCreateInfo(new Vector3(data.PX, data.PY, data.PZ), data.ID2, data.Others));
                }
                else if (data.RowName.StartsWith("Accelerate"))
                {
                    _curRoadInfo.m_AccelerateTrickInfoList.Add(new AccelerateTrickInfo((AccelerateType)data.ID2, new Vector3(data.PX, data.PY, data.PZ)));
                }
                else if (data.RowName.StartsWith("Bounce"))
                {
                    _curRoadInfo.m_BounceTrickInfoList.Add(new BounceTrickInfo((BounceType)data.ID2, new Vector3(data.PX, data.PY, data.PZ)));
                }
                else if (data.RowName.StartsWith("MudTrpType"))
                {
                    _curRoadInfo.m_MudTrickInfoList.Add(new MudTrickInfo((MudTrpType)data.ID2, new Vector3(data.PX, data.PY, data.PZ)));
                }
                else if (data.RowName.StartsWith("DeceleraType"))
                {
                    _curRoadInfo.m_DecelerateTrickInfoList.Add(new DecelerateTrickInfo((DecelerateType)data.ID2, new Vector3(data.PX, data.PY, data.PZ)));
                }
                else if (data.RowName.StartsWith("BlockList"))
                {
                    // Blocks are built from PX and PY only, always with a WALL section shape.
                    _curRoadInfo.m_RoadBlockList.Add(new RoadBlock((BlockID)data.ID2,  data.PX, data.PY, SectionShapeType.WALL));
                }
                else if (data.RowName.StartsWith("Curve"))
                {
                    _curRoadInfo.RoadCurveInfoList.Add(new RoadCurveInfo((RoadCurveType)data.ID2, new Vector3(data.PX, data.PY, data.PZ)));
                }
            }

            // Scans every road-stuff row for this road's id, and each match appends its numbers.
            // For example, "3,,7," yields 3 and 7, and a second matching row adds its numbers
            // after those.
            for (int _index = 0; _index < DataManager.RoadStuffIndex.Objects.Count; ++_index)
            {
                RoadStuffIndexData data = DataManager.RoadStuffIndex.Objects[_index];
                if (data.Id==(int)_roadID)
                {
                    string[] _roadstuff = data.roadStuff.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < _roadstuff.Length; i++)
                    {
                        // int.Parse throws on any entry that is not a number. Empty entries, such
                        // as one from a trailing comma, are dropped by the split. A throw would
                        // stop the load, and IsInitFinished would stay false.
                        _curRoadInfo.m_RoadStuffList.Add(int.Parse(_roadstuff[i]));
                    }
                }
            }

            // Set only after every row has been read, so later lookups skip this whole load.
            _curRoadInfo.IsInitFinished = true;
            m_RoadMap[_roadID] = _curRoadInfo;
        }
    }

    /// <summary>
    /// Skips ids of 10001 and above and picks uniformly among matching roads. Random.Range with int
    /// arguments excludes the upper bound, so with three matches it returns 0, 1 or 2. The returned
    /// road does not pass through checkDetailRoadInfo here, so its spawn lists are filled only if
    /// GetRoadInfo already loaded it.
    /// </summary>
    public RoadInfo GetRandomRoad(RoadType type, int roadNum, RoadShapeType shape, RoadHardLevel hard)
    {
        foreach (KeyValuePair<RoadID, RoadInfo> kvp in m_RoadMap)
        {
		    if((int)kvp.Key >= 10001)
				continue;
            // ToString on an enum gives the member's name, or the number when the value has no
            // named member, so this prefix test excludes only named RoadID_Plane_ ids.
            if (kvp.Value.m_type == type && kvp.Value.m_hardLevel == hard && kvp.Value.m_shapeType == shape && !kvp.Value.m_ID.ToString().StartsWith("RoadID_Plane_"))
            {
                list.Add(kvp.Key);
            }
        }
        if (list.Count == 0)
        {
            Debug.LogError("Can't found road   " + shape + "   " + hard);
            return null;
        }
        int num = UnityEngine.Random.Range(0, list.Count);
        RoadID roadid = list[num];
        list.Clear();
        return m_RoadMap[roadid];
    }

    /// <summary>
    /// Like GetRandomRoad but limited to ROAD_PLANE roads, with no id cutoff and no name check.
    /// </summary>
    public RoadInfo GetRandomRoad4Plane(RoadType type, int roadNum, RoadHardLevel hard)
    {
        foreach (KeyValuePair<RoadID, RoadInfo> kvp in m_RoadMap)
        {
            if (kvp.Value.m_type == type && kvp.Value.m_hardLevel == hard && kvp.Value.m_shapeType == RoadShapeType.ROAD_PLANE)
            {
                list.Add(kvp.Key);
            }
        }
        if (list.Count == 0)
        {
            Debug.LogError("Can't found road      " + hard);
            return null;
        }
        int num = UnityEngine.Random.Range(0, list.Count);
        RoadID roadid = list[num];
        list.Clear();
        return m_RoadMap[roadid];
    }
    /// <summary>
    /// Builds every road from the index table; a second call throws in AddRoad on the first
    /// repeated id.
    /// </summary>
    public void Init()
    {
        initRoadInfoFromXML();// 2013.10.30添加读取xml
    }

    private void initRoadInfoFromXML()
    {
        for (int _index = 0; _index < DataManager.RoadIndexs.Objects.Count; ++_index)
        {
            RoadIndexData data = DataManager.RoadIndexs.Objects[_index];
            {
                AddRoad(new RoadInfo(data));
            }
        }
    }

    void init()
    {
        
    }
    public void InitSync()
    {
       
    }
    public void InitTutorialRoad() //初始化引导关卡赛道信息
    {
    }

    /// <summary>
    /// Returns null for ROAD_LEFT. Otherwise it copies every section but the last, mirrored through
    /// Common.OppositeSectionType for ROAD_RIGHT and unchanged for other types, then appends a
    /// turning section chosen by the source's shape. The new road comes from the empty-road
    /// constructor, so its lengths stay zero until CalRoadLength runs, as AddRoad does.
    /// </summary>
    private RoadInfo generateRoad(RoadID id, RoadType type, RoadInfo info)
    {
        if (type == RoadType.ROAD_LEFT)
            return null;

        RoadInfo newInfo = new RoadInfo(id, type, info.m_hardLevel, info.m_shapeType);
        //前段路段(去除拐弯段)
        for (int i = 0; i < info.m_SectionList.Count - 1; i++)
        {
            if (type == RoadType.ROAD_RIGHT)
            {
                SectionType sectionType = Common.OppositeSectionType(info.m_SectionList[i].m_type);
                newInfo.AddSection(sectionType);
            }
            else //左转跟both不修改
            {
                newInfo.AddSection(info.m_SectionList[i].m_type);
            }
        }

        // ROAD_RIGHT takes the RIGHT_TURNING section for the shape group, and other types take the
        // BOTH_TURNING one; a shape outside the listed groups gets no turning section.
        if (type == RoadType.ROAD_RIGHT)//正右转用左转的逻辑会出错
        {
            //最后拐弯段
            if (info.m_shapeType == RoadShapeType.ROAD_WALL ||
                info.m_shapeType == RoadShapeType.ROAD_HIGH_TO_WALL ||
                info.m_shapeType == RoadShapeType.ROAD_LOW_TO_WALL)
            {
                newInfo.AddSection(SectionType.SECTION_NORMAL_RIGHT_TURNING);
            }
            else if (info.m_shapeType == RoadShapeType.ROAD_HIGH ||
                info.m_shapeType == RoadShapeType.ROAD_WALL_TO_HIGH)
            {
                newInfo.AddSection(SectionType.SECTION_HIGH_RIGHT_TURNING);
            }
            else if (info.m_shapeType == RoadShapeType.ROAD_LOW ||
                info.m_shapeType == RoadShapeType.ROAD_WALL_TO_LOW)
            {
                newInfo.AddSection(SectionType.SECTION_LOW_RIGHT_TURNING);
            }
        }
        else
        {
            //最后拐弯段
            if (info.m_shapeType == RoadShapeType.ROAD_WALL ||
                info.m_shapeType == RoadShapeType.ROAD_HIGH_TO_WALL ||
                info.m_shapeType == RoadShapeType.ROAD_LOW_TO_WALL)
            {
                newInfo.AddSection(SectionType.SECTION_NORMAL_BOTH_TURNING);
            }
            else if (info.m_shapeType == RoadShapeType.ROAD_HIGH ||
                info.m_shapeType == RoadShapeType.ROAD_WALL_TO_HIGH)
            {
                newInfo.AddSection(SectionType.SECTION_HIGH_BOTH_TURNING);
            }
            else if (info.m_shapeType == RoadShapeType.ROAD_LOW ||
              info.m_shapeType == RoadShapeType.ROAD_WALL_TO_LOW)
            {
                newInfo.AddSection(SectionType.SECTION_LOW_BOTH_TURNING);
            }

            // A source whose section type is SECTION_ROAD_NULL also gets one trailing
            // SECTION_ROAD_NULL section, and an error is logged.
            if (info.m_SectionType == SectionType.SECTION_ROAD_NULL)
            {
                newInfo.AddSection(SectionType.SECTION_ROAD_NULL);
                Debug.LogError("SectionType.SECTION_ROAD_NULL");
            }
        }


        //******** 后加功能
        for (int i = 0; i < info.m_CoinList.Count; i++)
        {
            if (info.m_CoinList[i] is CoinListPosInfoNew)
            {
                CoinListPosInfoNew _tempinfo = info.m_CoinList[i] as CoinListPosInfoNew;
                newInfo.m_CoinList.Add(new CoinListPosInfoNew(_tempinfo.m_Info.m_ID, _tempinfo.m_PosLst));
            }
            else
            {
                CoinListPosInfo _tempinfo = info.m_CoinList[i] as CoinListPosInfo;
                Vector3 pos = _tempinfo.m_Pos;
                newInfo.m_CoinList.Add(new CoinListPosInfo(_tempinfo.m_Info.m_ID, pos));
            }
        }
        newInfo.m_RoadBlockList.AddRange(info.m_RoadBlockList);
        newInfo.m_RoadStuffList.AddRange(info.m_RoadStuffList);
        newInfo.m_ItemPosList.AddRange(info.m_ItemPosList);
        newInfo.ObstacleInfoLst.AddRange(info.ObstacleInfoLst);
        newInfo.RoadSideMonsterInfoLst.AddRange(info.RoadSideMonsterInfoLst);
        newInfo.m_StudyItemInfoLst.AddRange(info.m_StudyItemInfoLst);
        newInfo.m_ItemInfoList.AddRange(info.m_ItemInfoList);
        newInfo.m_AccelerateTrickInfoList.AddRange(info.m_AccelerateTrickInfoList);
        newInfo.m_BounceTrickInfoList.AddRange(info.m_BounceTrickInfoList);
        return newInfo;
    }
}
