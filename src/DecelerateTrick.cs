using UnityEngine;

/// <summary>
/// 减速减分机关: a pad on the road that slows the runner down and takes points
/// (AccelerateTrickLogic.StartDecelerate, from RoleControl.OnTriggerEnter).
/// </summary>
public class DecelerateTrick : MonoBehaviour
{
    public SpeedTrickInfo Info { get; private set; }

    public void Init(SpeedTrickInfo _info)
    {
        Info = _info;
    }
}
