using UnityEngine;

/// <summary>
/// A coin group given by its CoinListID, placed at _pos on the road.
/// </summary>
public class CoinListPosInfo : CoinListPosInfoBase
{
    public CoinListPosInfo(CoinListID _id, Vector3 _pos)
    {
        m_Info = new CoinListInfo(_id);
        m_Pos = _pos;
    }
}
