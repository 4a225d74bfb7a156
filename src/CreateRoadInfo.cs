/*
 * Pairs a road ID with a spawned GameObject; Destroy removes that object from the scene and resets
 * both fields, while Clear only drops the references.
 */
using UnityEngine;

public class CreateRoadInfo
{
    public GameObject m_Obj;
    public RoadID _ID;

    public CreateRoadInfo()
    {
        Clear();
    }

    public RoadID m_ID
    {
        get
        {
            return _ID;
        }

        set
        {
            _ID = value;
        }
    }

    public void Destroy()
    {
        if (null != m_Obj)
        {
        	GameObject.Destroy(m_Obj);
        }
        m_Obj = null;
        m_ID = RoadID.RoadID_None;
    }

    public void Clear()
    {
        m_Obj = null;
        m_ID = RoadID.RoadID_None;
    }

    /// <summary>
    /// Copy shares the object reference, so Destroy on either holder destroys the one scene object
    /// both point to.
    /// </summary>
    public void Copy(CreateRoadInfo info)
    {
        m_ID = info.m_ID;
        m_Obj = info.m_Obj;
    }
}
