using UnityEngine;

/// <summary>
/// Sits on every hero model beside its Animation. RoleLogic keeps the running model's one, so the
/// runner code can reach the model's transform and clips through it.
/// </summary>
public class RoleAnimEvent : MonoBehaviour
{
    /// <summary> 攻击动作是否处于击杀判定中 </summary>
    [HideInInspector]
    public bool m_bKilling = false;

    /// <summary>
    /// A changed suit changes the model under the clips, so a strike in progress no longer counts.
    /// </summary>
    public void SwitchCloth(HeroSuitManager _suitManager)
    {
        m_bKilling = false;
    }
}
