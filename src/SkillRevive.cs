/// <summary>
/// MeiXian's skill: one free revive a run, with the effect value as the percent of HP restored.
/// </summary>
public class SkillRevive : SkillNew
{
    public SkillRevive(SkillType _skillType, float _effectValue)
        : base(_skillType, _effectValue)
    {
    }

    private int reviveCount = 1;

    /// <summary>
    /// Revives the hero and returns true while the run's revive is left; false afterwards.
    /// </summary>
    public bool UseReviveSkill()
    {
        if (reviveCount <= 0)
        {
            return false;
        }
        reviveCount--;
        MainPanelLogic.m_pIns.PlayReviveAnim();
        CameraController.m_pIns.CharacterPanelRoleResetCamera();
        GameUIController.m_pIns.Revive(EffectValue * .01f);
        return true;
    }
}
