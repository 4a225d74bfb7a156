using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A coin group whose coins each have their own position on the road, in place of the group's shape.
/// </summary>
public class CoinListPosInfoNew : CoinListPosInfoBase
{
    public IList<Vector3> m_PosLst;

    public CoinListPosInfoNew(CoinListID _id, IList<Vector3> _posLst)
    {
        m_Info = new CoinListInfo(_id);
        m_PosLst = _posLst;
    }
}
