/*
 * Factory that builds the movement strategy for a RoleMoveType and initialises it with the
 * RoleControl.
 */
using UnityEngine;

public class RoleMoveUtility
{
	public RoleMoveUtility ()
	{
	}

    public static RoleMoveBase CreateRoleMoveBehavior(RoleMoveType roleMoveType, RoleControl roleControl)
    {
        RoleMoveBase roleMoveBehavior = null;

        if (roleMoveType == RoleMoveType.Foward)
        {
            roleMoveBehavior = new RoleMoveForward();
        }
        else if (roleMoveType == RoleMoveType.FollowPoint)
        {
            roleMoveBehavior = new RoleMoveFollowPoint();
        }

        // Any type other than Foward or FollowPoint gives null without Init, so callers must
        // handle null.
        if (roleMoveBehavior != null)
        {
            roleMoveBehavior.Init(roleControl, roleMoveType);
        }

        return roleMoveBehavior;
    }

}
