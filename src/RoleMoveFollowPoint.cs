/*
 * Moves the role by the given step through CharacterController.Move, and turns it by pointing
 * RoleControl's MoveDirection at the transform passed to GetFollowPoint.
 */
using UnityEngine;

public class RoleMoveFollowPoint : RoleMoveBase
{
    private Transform _pointTrans;

    public override void Init(RoleControl manager, RoleMoveType roleMoveType)
    {
        base.Init(manager, roleMoveType);

    }

    public override void Update(Vector3 moveStep)
    {
        base.Update(moveStep);

        _collisionFlags = _charCtrl.Move(moveStep);

        if (_pointTrans != null)
        {
        }

    }
    /// <summary>
    /// 计算转向逻辑
    /// </summary>
    public override void CalRotateLogic()
    {
        base.CalRotateLogic();

        // The vector is not normalized, so its length is the distance to the point. _pointTrans
        // must be set through GetFollowPoint first, because it is read here without a check.
        RoleControl.m_pIns.MoveDirection = _pointTrans.position - RoleControl.m_pIns.transform.position;
        Debug.LogError("CalRotateLogic " + _pointTrans.name + " : " + _pointTrans.position + "\tRoleCon " + RoleControl.m_pIns.transform.position);
    }

    public void GetFollowPoint(Transform pointTrans)
    {
        _pointTrans = pointTrans;
    }
}
