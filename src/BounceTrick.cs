using UnityEngine;

/// <summary>
/// 弹跳机关: a pad that throws whoever runs onto it YHeight up (BounceTrickLogic for the runner,
/// ChestMonsterControl for the chest monster).
/// </summary>
public class BounceTrick : MonoBehaviour
{
    public BounceInfo Info { get; private set; }

    public float YHeight
    {
        get { return Info.YHeight; }
    }

    public void Init(BounceInfo _info)
    {
        Info = _info;
    }
}
