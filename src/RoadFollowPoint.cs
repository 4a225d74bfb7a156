/*
 * Steers the role along Points after it passes Points[0] in z. Trigger saves the current move
 * type, switches to FollowPoint mode and aims at the first point. Update moves to the next point
 * whenever the role comes within 1 unit of the current one. After the last point, End restores the
 * saved move type, and _finish blocks further steps until the role is behind Points[0] again.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogicNew;

public class RoadFollowPoint : MonoBehaviour
{
    GameObject StartPoint;

    public List<GameObject> Points;

    RoleMoveType _oldRoleMoveType;

    RoleMoveFollowPoint _roleMoveFollowPoint;

    bool _start;

    bool _finish;

    GameObject _curPoint;

    public void Start()
    {
        Init();
    }

    public void Trigger()
    {
        _oldRoleMoveType = RoleControl.m_pIns.RoleMove.RoleMoveType; //保存前一个状态
        RoleControl.m_pIns.ChangeRoleMoveBehavior(RoleMoveType.FollowPoint);
        // The cast returns null unless FollowPoint mode installs a RoleMoveFollowPoint.
        _roleMoveFollowPoint = RoleControl.m_pIns.RoleMove as RoleMoveFollowPoint;
        _curPoint = Points[0];
        _roleMoveFollowPoint.GetFollowPoint(_curPoint.transform);
    }

    public void Init()
    {
        _start = false;
    }

    public void End()
    {
        Init();
        RoleControl.m_pIns.ChangeRoleMoveBehavior(_oldRoleMoveType);
    }

    void Update()
    {
        if (!_start)
        {
            // Fires once per forward crossing; Points must hold at least one entry.
            if (RoleControl.m_pIns.transform.position.z > Points[0].transform.position.z)
            {
                Trigger();
                _start = true;
            }
        }

        if (RoleControl.m_pIns.transform.position.z < Points[0].transform.position.z)
        {
            _start = false;
            // _finish is set once the last point is reached. After End, only this reset and passing
            // Points[0] again restart the sequence.
            _finish = false;
        }

        if (_start && !_finish)
        {
            if (NeedSwitchRoadPoint(_curPoint.transform.position,RoleControl.m_pIns.transform.position))
            {
                // IndexOf finds the first match, so a point listed twice sends the sequence back
                // to its first slot.
                if (Points.IndexOf(_curPoint) >= Points.Count - 1)
                {
                    End();
                    // _start stays true so the role, still ahead of Points[0], does not trigger
                    // again.
                    _start = true;
                    _finish = true;
                }
                else
                {
                    _curPoint = Points[Points.IndexOf(_curPoint) + 1];
                    _roleMoveFollowPoint.GetFollowPoint(_curPoint.transform);
                }
            }
        }
    }

    bool NeedSwitchRoadPoint(Vector3 nextPos, Vector3 curPos)
    {
        // Example: a distance of 0.8 switches to the next point, while 1.0 does not.
        if (Vector3.Distance(nextPos, curPos) < 1.0f)
        {
            return true;
        }
        else
        {
            return false;
        }

        
    }

}
