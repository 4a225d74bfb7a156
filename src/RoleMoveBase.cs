/*
 * Base class for the role's movement strategies. It stores the owning RoleControl, that object's
 * CharacterController and the collision flags of the last move; Update and CalRotateLogic do
 * nothing until a subclass overrides them.
 */
using UnityEngine;


public class RoleMoveBase
{
    protected RoleControl _manager;
    protected CharacterController _charCtrl;
    protected CollisionFlags _collisionFlags;
    protected RoleMoveType _roleMoveType;

    public CollisionFlags CollisionFlags
    {
        get { return _collisionFlags; }
    }

    public RoleMoveType RoleMoveType
    {
        get { return _roleMoveType; }
    }

    public virtual void Init(RoleControl manager, RoleMoveType roleMoveType)
    {
        _manager = manager;
        _roleMoveType = roleMoveType;
        // Init must run before any subclass Update, because Update calls Move on this controller.
        _charCtrl = _manager.GetComponent<CharacterController>();
    }

    public virtual void Update(Vector3 moveStep)
    {

    }

    /// <summary>
    /// 计算转向逻辑
    /// </summary>
    public virtual void CalRotateLogic()
    {

    }

}
