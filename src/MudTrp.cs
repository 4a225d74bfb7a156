using UnityEngine;

/// <summary>
/// 泥巴机关: a mud patch on the road; running into it splashes the screen for EraseTime seconds
/// (MudTrpLogic.StartErase, from RoleControl.OnTriggerEnter).
/// </summary>
public class MudTrp : MonoBehaviour
{
    public float EraseTime { get; private set; }

    public void Init(float _eraseTime)
    {
        EraseTime = _eraseTime;
    }
}
