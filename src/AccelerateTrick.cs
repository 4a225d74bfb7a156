using UnityEngine;

/// <summary>
/// 加速加分机关: a pad on the road that speeds the runner up and gives points
/// (AccelerateTrickLogic.StartAccelerate, from RoleControl.OnTriggerEnter).
/// </summary>
public class AccelerateTrick : MonoBehaviour
{
    public SpeedTrickInfo Info { get; private set; }

    public void Init(SpeedTrickInfo _info)
    {
        Info = _info;
    }
}
