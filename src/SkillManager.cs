using System.Collections.Generic;

/// <summary>
/// The hero skill table, and the skill object a hero takes into a run. A skill's effect value
/// grows with the hero's level (its HP level), from level 1 to RolePropertyManager.MAX_LEVEL.
/// </summary>
public class SkillManager
{
    public SkillManager()
    {
        SkillConfigObj = new SkillConfig();
    }

    public static SkillManager m_pIns { get { return Singleton<SkillManager>.Instance; } }

    #region 配置
    public class SkillConfig
    {
        public IDictionary<SkillType, SkillUnit> SkillMap = new Dictionary<SkillType, SkillUnit>();

        public SkillConfig()
        {
            add(SkillType.ScoreBuff, "结算时分数加成X%", 1f, 1f);
            add(SkillType.ScoreBuff2, "结算时分数加成X%", 5f, 1f);
            add(SkillType.CoinBuff, "结算时金币加成X%", 1f, 1f);
            add(SkillType.HealHP, "每跑500米恢复X点体力", 10f, 1f);
            add(SkillType.AddLantern, "每跑X米获得1个灯笼", 1000f, -20f);
            add(SkillType.Revive, "每局可免费复活1次，复活后恢复X%体力", 30f, 2f);
            add(SkillType.SkillNew, "擦身穿过障碍物时获得X分", 50f, 10f);
        }

        /// <summary>
        /// The effect value starts at _baseValue and changes by _step at each level.
        /// </summary>
        private void add(SkillType _skillType, string _desc, float _baseValue, float _step)
        {
            IDictionary<int, float> levelEVMap = new Dictionary<int, float>();
            for (int level = 1; level <= RolePropertyManager.MAX_LEVEL; level++)
            {
                levelEVMap.Add(level, _baseValue + _step * (level - 1));
            }
            SkillMap.Add(_skillType, new SkillUnit(_skillType, _desc, levelEVMap));
        }
    }
    #endregion

    public SkillConfig SkillConfigObj { get; private set; }

    /// <summary>
    /// A fresh skill for one run of a hero at _level; revive and lantern skills keep their own
    /// per-run state.
    /// </summary>
    public SkillNew CreateSkill(SkillType _skillType, int _level)
    {
        float _effectValue = SkillConfigObj.SkillMap[_skillType].LevelEVMap[_level];
        switch (_skillType)
        {
            case SkillType.Revive:
                return new SkillRevive(_skillType, _effectValue);
            case SkillType.AddLantern:
                return new SkillAddLantern(_skillType, _effectValue);
            default:
                return new SkillNew(_skillType, _effectValue);
        }
    }
}
