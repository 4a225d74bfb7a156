using UnityEngine;

/// <summary>
/// Sits on every hero model beside its Animation. RoleLogic keeps the running model's one, so the
/// runner code can reach the model's transform and clips through it; the clips' events come here
/// and go on to the runner.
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

    /// <summary>
    /// The attack clips' event at the throw: the strike counts from here and the runner goes on
    /// with the attack (the weapon in the hand is thrown).
    /// </summary>
    public void _event_Attack()
    {
        m_bKilling = true;
        RoleControl.m_pIns.ContinueAttack2();
    }

    /// <summary>
    /// The attack clips' end event, handed to the runner: it runs on and replays a command kept
    /// back meanwhile.
    /// </summary>
    public void _event_Animation_End()
    {
        m_bKilling = false;
        RoleControl.m_pIns._event_Animation_End();
    }
}
