/// <summary>
/// XiaoMing's skill: one lantern for every effect-value metres run, collected with the run's
/// pick-ups.
/// </summary>
public class SkillAddLantern : SkillNew
{
    public SkillAddLantern(SkillType _skillType, float _effectValue)
        : base(_skillType, _effectValue)
    {
    }

    private int lanternCount = 0;

    /// <summary>
    /// Called with the run's length in whole metres; each new step of EffectValue metres adds a
    /// lantern, e.g. 2050 metres with 1000 gives the second one.
    /// </summary>
    public void UseLanternSkill(int _length)
    {
        int _count = (int)(_length / EffectValue);
        if (_count <= lanternCount)
        {
            return;
        }
        lanternCount = _count;

        var _runningMap = GameRunningData.m_pIns.CollectionManager.RunningCollectionMap;
        _runningMap[StudyItemType.LANTERN] = _runningMap.GetValueByKey(StudyItemType.LANTERN) + 1;
        MainPanelLogic.m_pIns.PlayLanternAnim();
    }
}
