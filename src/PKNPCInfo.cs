using UnityEngine;

/// <summary>
/// The rival's place on the PK progress bar.
/// </summary>
public class PKNPCInfo
{
    public PKNPCInfo(PKNPCType _npcType, Vector3 _pos, PKStatus _status)
    {
        NPCType = _npcType;
        CurPos = _pos;
        CurStatus = _status;
    }

    public PKNPCType NPCType { get; private set; }
    public Vector3 CurPos;
    public PKStatus CurStatus;
}
