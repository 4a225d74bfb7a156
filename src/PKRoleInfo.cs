using UnityEngine;

/// <summary>
/// The player's place on the PK progress bar.
/// </summary>
public class PKRoleInfo
{
    public PKRoleInfo(int _roleType, Vector3 _pos, PKStatus _status)
    {
        RoleType = _roleType;
        CurPos = _pos;
        CurStatus = _status;
    }

    public int RoleType { get; private set; }
    public Vector3 CurPos;
    public PKStatus CurStatus;
}
