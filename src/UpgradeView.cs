using UnityEngine;
using GameLogicNew.RoleLogicNew;

/// <summary>
/// The hero part of the upgrade panel (on the panel's root): name, level and the skill text at
/// the current level. A hero's level is its HP level, as on the character cards.
/// </summary>
public class UpgradeView : MonoBehaviour
{
    [SerializeField]
    private UILabel heroNameTxt;
    [SerializeField]
    private UILabel heroLevelTxt;
    [SerializeField]
    private UILabel skillDescTxt;

    public void ShowProInfo(int _heroType)
    {
        heroNameTxt.SetText(RolePropertyManager.m_pIns.GetRoleName(_heroType));
        heroLevelTxt.SetText("等级:" + curLevel(_heroType));
    }

    /// <summary>
    /// "X" in the skill text stands for the skill's effect value at the hero's level.
    /// </summary>
    public void ShowSkillDescTxt(int _heroType)
    {
        HeroConfigInfo _config = GameRunningData.m_pIns.LoadedHeroInfoMap[_heroType].RoleConfigInfoObj;
        SkillUnit _skill = SkillManager.m_pIns.SkillConfigObj.SkillMap[_config.SType];
        skillDescTxt.SetText(_skill.SkillDesc.Replace("X", _skill.LevelEVMap[curLevel(_heroType)].ToString()));
    }

    public bool AchieveMaxLevel(int _heroType)
    {
        return GameRunningData.m_pIns.RoleLevelMax(_heroType);
    }

    private int curLevel(int _heroType)
    {
        return GameRunningData.m_pIns.LoadedHeroInfoMap[_heroType].RoleRunningInfoObj.GetPropertyCurLevel(RolePropertyType.HP);
    }
}
