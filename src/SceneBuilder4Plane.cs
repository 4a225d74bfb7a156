using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Builds the plane road in the sky, SkyHeight up, that a flying runner follows: plane roads one
/// after another, as SceneBuilder lays the ground roads, until the length asked for is built. The
/// roads' colliders (PlaneRoadLogic) are off while the plane climbs and lands.
/// </summary>
public class SceneBuilder4Plane : MonoBehaviour
{
    public static float SkyHeight = 30.0f;

    public CreateRoadInfo m_CurrentRoad = new CreateRoadInfo();
    private CreateRoadInfo m_NextRoad = new CreateRoadInfo();
    /// <summary>
    /// The road just left, kept until the next move as SceneBuilder keeps its last road.
    /// </summary>
    private GameObject m_LastObj;

    private Vector3 m_NextRoadPoint;
    private float m_RemainLength;
    private int m_RoadNum;
    private bool m_bColliderEnable = true;

    public void Reset()
    {
        m_NextRoadPoint = Vector3.zero;
        m_RemainLength = 0;
        m_RoadNum = 0;
        m_bColliderEnable = true;
    }

    /// <summary>
    /// Starts a stretch of _length at _roadPoint raised to SkyHeight, where the plane flies up to.
    /// </summary>
    public Vector3 CreateFirstRoad(Vector3 _roadPoint, float _length)
    {
        ClearAllRoads();
        _roadPoint.y = SkyHeight;
        m_RemainLength = _length;
        m_NextRoadPoint = _roadPoint;
        buildNextRoad(m_CurrentRoad);
        buildNextRoad(m_NextRoad);
        return _roadPoint;
    }

    /// <summary>
    /// The runner took the turn of the current road: the next road becomes current and the one after
    /// it is built. Past the end of the stretch the last road stays current.
    /// </summary>
    public void MoveToDirection(ROLE_ACTION _act)
    {
        if (null == m_NextRoad.m_Obj)
        {
            return;
        }
        recycleRoad(m_LastObj);
        m_LastObj = m_CurrentRoad.m_Obj;
        m_CurrentRoad.Copy(m_NextRoad);
        m_NextRoad.Clear();
        buildNextRoad(m_NextRoad);
    }

    public void ClearAllRoads()
    {
        recycleRoad(m_LastObj);
        m_LastObj = null;
        recycleRoad(m_CurrentRoad.m_Obj);
        m_CurrentRoad.Clear();
        recycleRoad(m_NextRoad.m_Obj);
        m_NextRoad.Clear();
    }

    public void ActiveCollider()
    {
        setColliderEnable(true);
    }

    public void DeactiveCollider()
    {
        setColliderEnable(false);
    }

    private void setColliderEnable(bool _able)
    {
        m_bColliderEnable = _able;
        GameObject[] roads = { m_LastObj, m_CurrentRoad.m_Obj, m_NextRoad.m_Obj };
        for (int i = 0; i < roads.Length; i++)
        {
            if (null != roads[i])
            {
                roads[i].BroadcastMessage(_able ? "SetColliderEnable" : "SetColliderDisable", null, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    /// <summary>
    /// Lays a plane road at m_NextRoadPoint: its sections from the second on, as SceneBuilder does,
    /// and its coins.
    /// </summary>
    private void buildNextRoad(CreateRoadInfo _info)
    {
        if (m_RemainLength <= 0)
        {
            return;
        }
        RoadInfo roadInfo = RoadInfoManager.GetSingleton().GetRandomRoad4Plane(RoadType.ROAD_LEFT, ++m_RoadNum, RoadHardLevel.ROAD_SIMPLE);
        if (null == roadInfo)
        {
            return;
        }
        // Asking by id loads the road's coins.
        roadInfo = RoadInfoManager.GetSingleton().GetRoadInfo(roadInfo.m_ID);

        GameObject root = new GameObject("PLANEROAD" + m_RoadNum);
        float posZ = 0;
        for (int j = 1; j < roadInfo.m_SectionList.Count; j++)
        {
            GameObject section = takePiece(PrefabInterface.m_pIns.getSceneObject(roadInfo.m_SectionList[j].m_type));
            if (null != section)
            {
                section.transform.parent = root.transform;
                section.transform.localPosition = new Vector3(0, 0, posZ);
                section.transform.localRotation = Quaternion.identity;
                section.transform.localScale = roadInfo.m_SectionList[j].m_localScale;
            }
            posZ += roadInfo.m_SectionList[j].m_length;
        }

        GameObject coin = PrefabInterface.m_pIns.getCoinPrefab(CoinListLevel.COIN_ONE);
        for (int k = 0; k < roadInfo.m_CoinList.Count && null != coin; k++)
        {
            IList<Vector3> posLst = roadInfo.m_CoinList[k] is CoinListPosInfoNew
                ? ((CoinListPosInfoNew)roadInfo.m_CoinList[k]).m_PosLst : roadInfo.m_CoinList[k].m_Info.m_PosList;
            Vector3 groupPos = roadInfo.m_CoinList[k] is CoinListPosInfoNew ? Vector3.zero : roadInfo.m_CoinList[k].m_Pos;
            for (int i = 0; i < posLst.Count; i++)
            {
                GameObject coinObj = takePiece(coin);
                coinObj.transform.parent = root.transform;
                coinObj.transform.localPosition = groupPos + posLst[i];
                coinObj.SendMessage("SetAngle", (float)i * 33);
            }
        }

        root.transform.position = m_NextRoadPoint;
        if (!m_bColliderEnable)
        {
            root.BroadcastMessage("SetColliderDisable", null, SendMessageOptions.DontRequireReceiver);
        }

        _info.m_ID = roadInfo.m_ID;
        _info.m_Obj = root;
        Vector3 diff = roadInfo.CalLeftTurnVector();
        m_NextRoadPoint += diff;
        m_RemainLength -= diff.z;
    }

    private GameObject takePiece(GameObject _prefab)
    {
        if (null == _prefab)
        {
            return null;
        }
        GameObject piece = SceneManager.m_pIns.GetGameObj(_prefab.tag);
        if (null == piece)
        {
            piece = (GameObject)Instantiate(_prefab);
        }
        piece.SetActive(true);
        return piece;
    }

    /// <summary>
    /// The road's pieces go back to the pool, the road itself is destroyed.
    /// </summary>
    private void recycleRoad(GameObject _road)
    {
        if (null == _road)
        {
            return;
        }
        List<GameObject> pieces = new List<GameObject>();
        for (int i = 0; i < _road.transform.childCount; i++)
        {
            pieces.Add(_road.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < pieces.Count; i++)
        {
            pieces[i].transform.parent = null;
            SceneManager.m_pIns.RecycleGameObject(pieces[i]);
        }
        Destroy(_road);
    }
}
