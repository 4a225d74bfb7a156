/*
 * Describes one road as an ordered list of sections, plus lists of spawn points for coins, blocks,
 * items, obstacles, monsters and traps. A road built from index data gets its sections from
 * SectionFactory but leaves IsInitFinished false, so its spawn lists can be filled later.
 * CalRoadLength must then run to derive the total length, the turn point and the length before the
 * last section. The turn and distance queries compare a position's z with those derived values,
 * treating z as distance along the road from its start.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Item spawn point; when loaded from data, Rate comes from the row's Others column.
/// </summary>
public struct ItemCreateInfo //道具正常生成点信息
{
    public Vector3 ItemPos;
    public int ItemType;
    public int Rate;
    public ItemCreateInfo(Vector3 _itemPos, int _itemType, int _rate = 100)
    {
        ItemPos = _itemPos;
        ItemType = _itemType;
        Rate = _rate;
    }
}

public struct CreateInfo4SI //学习道具生成点信息
{
    public Vector3        ItemPos;
    public StudyItemType  SIType;
    public int            Rate;
    public CreateInfo4SI(Vector3 _itemPos, StudyItemType _siType, int _rate = 100)
    {
        ItemPos = _itemPos;
        SIType  = _siType;
        Rate    = _rate;
    }
}

public struct AccelerateTrickInfo //加速机关点信息
{
    public AccelerateType Type;
    public Vector3 Pos;
    public AccelerateTrickInfo(AccelerateType _type, Vector3 _pos)
    {
        Type = _type;
        Pos = _pos;
    }
}

public struct DecelerateTrickInfo //减速机关点
{
    public DecelerateType Type;
    public Vector3 Pos;
    public DecelerateTrickInfo(DecelerateType _type, Vector3 _pos)
    {
        Type = _type;
        Pos = _pos;
    }
}

public struct BounceTrickInfo //弹跳机关点
{
    public BounceType Type;
    public Vector3 Pos;
    public BounceTrickInfo(BounceType _type, Vector3 _pos)
    {
        Type = _type;
        Pos = _pos;
    }
}

public struct MudTrickInfo         //泥巴机关点
{
    public MudTrpType Type;
    public Vector3 Pos;
    public MudTrickInfo(MudTrpType _type, Vector3 _pos)
    {
        Type = _type;
        Pos = _pos;
    }
}

public class RoadInfo
{

    public RoadID m_ID;
    public RoadType m_type;             //左,右,没拐弯
    public RoadShapeType m_shapeType;   //铁墙路，高架路，铁墙高架，高架铁墙,低架
    public RoadHardLevel m_hardLevel;

    /// <summary>
    /// Set from index data, then overwritten with the real list count by CalRoadLength; the turn
    /// vectors, InsertSection and CalPosInSectionIndex index the list with it.
    /// </summary>
    public int       m_SectionNum;
    public List<SectionInfo> m_SectionList;

    public float m_Length;
    /// <summary>
    /// Derived by CalRoadLength: the lengths of all sections but the last, plus the last section's
    /// m_turnPoint.z.
    /// </summary>
    public float m_TurnPoint;           //路段末拐弯开始地点
    /// <summary>
    /// Derived by CalRoadLength: the summed length of all sections but the last, which is the z
    /// where the last section starts.
    /// </summary>
    public float m_LastSectionPos;      //曲线前 路段长
    public SectionType m_SectionType;

    public List<OrnamentPos>         m_OrnamentPosList;

    //创建物体 起始位置
    public List<CoinListPosInfoBase> m_CoinList;            //金币
    public List<RoadBlock> m_RoadBlockList;
    public List<int> m_RoadStuffList;
    public List<Vector3> m_ItemPosList;
    public List<ItemCreateInfo> m_ItemInfoList;
    public List<CreateInfo4SI>   m_StudyItemInfoLst;
    public List<ObstacleInfo>   ObstacleInfoLst;
    public List<RoadSideMonsterInfo> RoadSideMonsterInfoLst;
    public List<AccelerateTrickInfo>  m_AccelerateTrickInfoList; //加速机关
    public List<DecelerateTrickInfo>  m_DecelerateTrickInfoList; //减速机关
    public List<BounceTrickInfo>      m_BounceTrickInfoList;     //弹跳机关
    public List<MudTrickInfo>         m_MudTrickInfoList;        //泥巴机关
    public List<RoadCurveInfo>         RoadCurveInfoList;        //环城公路机关

    /// <summary>
    /// False means the spawn lists are still empty; RoadInfoManager fills them on the first
    /// GetRoadInfo for this road and then sets this to true.
    /// </summary>
    public bool IsInitFinished = false;
    /// <summary>
    /// Sections whose factory lookup yields SECTION_NONE are skipped, so m_SectionList can be
    /// shorter than m_SectionNum until CalRoadLength resets the count.
    /// </summary>
    public RoadInfo(RoadIndexData _indexData)
    {
        init();
        m_ID = (RoadID)_indexData.Id;
        m_type = ExMethod.Convert2EnumType<RoadType>(_indexData.RoadType);
        m_hardLevel = ExMethod.Convert2EnumType<RoadHardLevel>(_indexData.HardLevel);
        m_shapeType = ExMethod.Convert2EnumType<RoadShapeType>(_indexData.ShapeType);
        m_SectionType = ExMethod.Convert2EnumType<SectionType>(_indexData.SectionType);
        m_SectionNum = _indexData.SectionNumber ;

        AddSection(m_SectionType, m_SectionNum);   //加入路段数

        IsInitFinished = false;
    }

    /// <summary>
    /// Builds a road with no sections and zero lengths, marked finished so the lazy loader never
    /// touches it; the caller adds the sections and spawn points.
    /// </summary>
    public RoadInfo(RoadID id, RoadType type, RoadHardLevel hard, RoadShapeType shape = RoadShapeType.ROAD_WALL, int num = 0)
    {
        init();
        m_ID = id;
        m_type = type;
        m_hardLevel = hard;
        m_shapeType = shape;

        m_Length = 0;
        m_TurnPoint = 0;
        m_LastSectionPos = 0;

        IsInitFinished = true;
    }
    
    /// <summary>
    /// Every list is created here, so no list is null after either constructor.
    /// </summary>
    private void init()
    {
        m_OrnamentPosList = new List<OrnamentPos>();
        m_CoinList = new List<CoinListPosInfoBase>();
        m_RoadBlockList = new List<RoadBlock>();
        m_SectionList = new List<SectionInfo>();
        m_RoadStuffList = new List<int>();
        m_ItemPosList = new List<Vector3>();
        m_ItemInfoList = new List<ItemCreateInfo>();
        m_StudyItemInfoLst = new List<CreateInfo4SI>();
        ObstacleInfoLst = new List<ObstacleInfo>();
        RoadSideMonsterInfoLst = new List<RoadSideMonsterInfo>();
        m_AccelerateTrickInfoList = new List<AccelerateTrickInfo>();
        m_DecelerateTrickInfoList = new List<DecelerateTrickInfo>();
        m_BounceTrickInfoList = new List<BounceTrickInfo>();
        m_MudTrickInfoList = new List<MudTrickInfo>();
        RoadCurveInfoList = new List<RoadCurveInfo>();
    }

    /// <summary>
    /// Asks the factory once per iteration and drops any result typed SECTION_NONE, so an unknown
    /// type adds nothing instead of failing.
    /// </summary>
    public void AddSection(SectionType type, int _count = 1)
    {
        for (int i = 0; i < _count; i++)
        {
            SectionInfo info = SectionFactory.GetSingleton().GetSectionInfo(type);
            if (info.m_type == SectionType.SECTION_NONE)
            {
                continue;
            }
            m_SectionList.Add(info);
        }
    }

    /// <summary>
    /// Replaces the section at index rather than inserting one; an unknown type or an index past
    /// m_SectionNum - 1 leaves the list unchanged.
    /// </summary>
    public void InsertSection(SectionType type, int index)
    {
        SectionInfo info = SectionFactory.GetSingleton().GetSectionInfo(type);
        if (info.m_type == SectionType.SECTION_NONE)
            return;
        if (index > m_SectionNum - 1)
            return;
    
        m_SectionList[index] = info;
    }

    /// <summary>
    /// Example: section lengths 10, 20 and 30, with the last section's turn point z at 12, give
    /// m_Length 60, m_LastSectionPos 30 and m_TurnPoint 30 + 12 = 42. An empty list leaves all
    /// three at 0.
    /// </summary>
    public void CalRoadLength()
    {
        m_SectionNum = m_SectionList.Count;
        m_Length = 0;
        m_TurnPoint = 0;
        m_LastSectionPos = 0;

        for (int i = 0; i < m_SectionList.Count; i++)
        {
            m_Length += m_SectionList[i].m_length;
            if (m_SectionList.Count - 1 == i)       //最后一段
            {   //路段拐弯点坐标 最后拐弯点坐标
                m_TurnPoint += m_SectionList[i].m_turnPoint.z;
            }
            else
            {   //拐弯前 路段
                m_TurnPoint += m_SectionList[i].m_length;
                m_LastSectionPos += m_SectionList[i].m_length;
            }
        }
    }
    /// <summary>
    /// For an empty road this returns a fresh SECTION_NONE info, so the turn queries below read
    /// that placeholder's turn offsets instead of throwing.
    /// </summary>
    SectionInfo getLastSectionInfo()
    {
        if (m_SectionList.Count <= 0)
        {
            return new SectionInfo(SectionType.SECTION_NONE);
        }
        return m_SectionList[m_SectionList.Count - 1];
    }

    /// <summary>
    /// Shifts the last section's local m_leftTurnPos forward by the length before that section.
    /// With m_Length 60 and a last section 30 long, a local (2,0,5) becomes (2,0,35). Returns zero
    /// while the list holds fewer than m_SectionNum sections.
    /// </summary>
    public Vector3 CalLeftTurnVector()
    {
        if (m_SectionList.Count < m_SectionNum)
            return Vector3.zero;

        float len = m_Length - m_SectionList[m_SectionNum - 1].m_length;
        Vector3 pos = new Vector3(0,0,len);
        pos += m_SectionList[m_SectionNum - 1].m_leftTurnPos;

        return pos;
    }

    /// <summary>
    /// Same as CalLeftTurnVector, but uses the last section's right turn offset.
    /// </summary>
    public Vector3 CalRightTurnVector()
    {
        if (m_SectionList.Count < m_SectionNum)
            return Vector3.zero;
    
        float len = m_Length - m_SectionList[m_SectionNum - 1].m_length;
        Vector3 pos = new Vector3(0, 0, len);
        pos += m_SectionList[m_SectionNum - 1].m_rightTurnPos;

        return pos;
    }

    /// <summary>
    /// Subtracts section lengths until the remainder fits inside one. With lengths 10, 20 and 30, z
    /// = 25 leaves 15 after the first section, which is under 20, so the result is 1. A z at or
    /// past the road's end returns m_SectionNum - 1, and a negative z returns 0.
    /// </summary>
    public int CalPosInSectionIndex(Vector3 pos)
    {
        float z = pos.z;
        for (int i = 0; i < m_SectionList.Count; i++)
        {
            if (m_SectionList[i].m_length > z)
            {
                return i;
            }
            z -= m_SectionList[i].m_length;

        }
        return m_SectionNum - 1;
    }
    

    /// <summary>
    /// True only on the step that crosses m_TurnPoint: z is past it and z minus step was before it.
    /// With a turn point of 42 and a step of 5, z = 45 gives true (40 &lt; 42), and z = 48 gives
    /// false.
    /// </summary>
    public bool BReachTurnPoint(Vector3 pos, float step)
    {

        float z = pos.z;

        if (z > m_TurnPoint && z - step < m_TurnPoint)
        {
            return true;
        }

        return false;
    }
        
    public bool BCanCommanTurn(Vector3 pos)
    {
        return true;
    }

    /// <summary>
    /// The turn area runs from m_turnMin.z to m_turnMax.z of the last section, offset by
    /// m_LastSectionPos, and both ends are exclusive.
    /// </summary>
    public bool BInTurnArea(Vector3 pos)
    {
        float z = pos.z;

        SectionInfo info = getLastSectionInfo();

        float minArea = m_LastSectionPos + info.m_turnMin.z;
        float maxArea = m_LastSectionPos + info.m_turnMax.z;

        if (z > minArea && z < maxArea)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Tests a move between two frames rather than a single point: true when the new z is past the
    /// area's start and the old z was before its end, so a step that jumps over the whole area
    /// still counts. For an area from 35 to 40, lastPos 33 and thisPos 45 give true.
    /// </summary>
    public bool BPassTurnArea(Vector3 lastPos, Vector3 thisPos)
    {
        SectionInfo info = getLastSectionInfo();

        float minArea = m_LastSectionPos + info.m_turnMin.z;
        float maxArea = m_LastSectionPos + info.m_turnMax.z;

        if (thisPos.z > minArea && lastPos.z < maxArea)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Keeps thisPos's x and y and sets z to the middle of the turn area. With m_LastSectionPos 30,
    /// turnMin 5 and turnMax 10, the center is (60 + 15) / 2 = 37.5.
    /// </summary>
    public Vector3 GetTurnAreaCenter(Vector3 thisPos)
    {
        SectionInfo info = getLastSectionInfo();

        float center = (m_LastSectionPos*2 + info.m_turnMin.z + info.m_turnMax.z ) / 2;


        Vector3 v = new Vector3(thisPos.x, thisPos.y, center);

        return v;
    }

    /// <summary>
    /// True on the step where the absolute z distance to the turn area's start first drops below
    /// objectDis, so an approach from either side counts. With the turn at 35 and objectDis 10, a
    /// move from 24 to 26 returns true.
    /// </summary>
    public bool ReachObjectDistanceFromTurnPoint(Vector3 lastPos, Vector3 thisPos,  float objectDis)
    {
        SectionInfo info = getLastSectionInfo();
        float turn   = m_LastSectionPos + info.m_turnMin.z;
        float diff1  = Mathf.Abs(lastPos.z - turn);
        float diff2  = Mathf.Abs(thisPos.z - turn);
        if (diff1 >= objectDis && diff2 < objectDis)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Runs the same crossing test against each block's m_Depth as a z position and returns at the
    /// first block crossed, without saying which one.
    /// </summary>
    public bool ReachObjectDistanceFromBlocks(Vector3 lastPos, Vector3 thisPos, float objectDis)
    {
        for (int i = 0; i < m_RoadBlockList.Count; ++i)
        {
            float pos = m_RoadBlockList[i].m_Depth;
            float diff1 = Mathf.Abs(lastPos.z - pos);
            float diff2 = Mathf.Abs(thisPos.z - pos);
            if (diff1 >= objectDis && diff2 < objectDis)
            {
                return true;
            }
        }

        return false;
    }


    /// <summary>
    /// When z is past the end of the turn area, writes that end back into pos.z through the ref
    /// argument and returns true; otherwise pos is left unchanged.
    /// </summary>
    public bool LargeThanTurnMax(ref Vector3 pos)
    {
        float z = pos.z;
        SectionInfo info = getLastSectionInfo();

        float MaxArea = m_LastSectionPos + info.m_turnMax.z;

        if (z > MaxArea)
        {
            pos.z = MaxArea;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns the start distance of a section as the sum of the lengths before it. With lengths
    /// 10, 20 and 30, index 2 gives 30. An index past the count is clamped to the full length, and
    /// 0 or a negative index gives 0.
    /// </summary>
    public float getSectionPos(int index)
    {
        if (index > m_SectionList.Count)
            index = m_SectionList.Count;

        float dis = 0;

        for (int i = 0; i < index; i++)
        {
            dis += m_SectionList[i].m_length;
        }

        return dis;
    }

}
