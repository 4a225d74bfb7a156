using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The shape of a coin group, as positions from the group's origin. IDs below 10 are straight rows
/// along the lane, one coin every COIN_SPACE, of 2 more coins than the ID's number (COINLIST_ID_03 is
/// five coins). IDs from 10 on are arcs of seven coins over something to jump, highest in the middle.
/// </summary>
public class CoinListInfo
{
    private const float COIN_SPACE = 2.0f;
    private const int ARC_COIN_NUM = 7;
    private const float ARC_HEIGHT = 2.5f;

    public CoinListID m_ID;
    public List<Vector3> m_PosList;

    public CoinListInfo(CoinListID _id)
    {
        m_ID = _id;
        m_PosList = new List<Vector3>();
        if ((int)_id < (int)CoinListID.COINLIST_ID_10)
        {
            for (int i = 0; i < (int)_id + 2; i++)
            {
                m_PosList.Add(new Vector3(0, 0, i * COIN_SPACE));
            }
        }
        else
        {
            for (int i = 0; i < ARC_COIN_NUM; i++)
            {
                // sin over half a turn: 0 at both ends, ARC_HEIGHT at the middle coin
                float height = Mathf.Sin(i * 180.0f / (ARC_COIN_NUM - 1) * Mathf.Deg2Rad) * ARC_HEIGHT;
                m_PosList.Add(new Vector3(0, height, i * COIN_SPACE));
            }
        }
    }
}
