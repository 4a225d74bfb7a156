using UnityEngine;

/// <summary>
/// A coin group placed on a road: its shape and where it starts on the road.
/// </summary>
public class CoinListPosInfoBase
{
    public CoinListInfo m_Info;
    public Vector3 m_Pos;
}
