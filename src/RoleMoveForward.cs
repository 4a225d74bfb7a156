/*
 * Default movement: passes each step to CharacterController.Move and keeps the returned collision
 * flags; turning adds nothing to the base class.
 */
using UnityEngine;

/// <summary>
/// 角色向前移动
/// 这种移动是最默认的移动方式
/// 当角色处于掉落以外的状态，都用这种方式移动
/// </summary>
public class RoleMoveForward : RoleMoveBase
{

    public override void Init(RoleControl manager, RoleMoveType roleMoveType)
    {
        base.Init(manager, roleMoveType);


    }
    public override void Update(Vector3 moveStep)
    {
        base.Update(moveStep);

        _collisionFlags = _charCtrl.Move(moveStep);
    }

    /// <summary>
    /// 计算转向逻辑
    /// </summary>
    public override void CalRotateLogic()
    {
        base.CalRotateLogic();
    }
}
