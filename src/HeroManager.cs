using System.Collections.Generic;
using GameLogicNew.RoleLogicNew;

/// <summary>
/// The hero table: one HeroConfigInfo per hero id. Unlock prices are "TYPE:value" pairs; BHSon has
/// none and is owned from the start. XiaoMing is the one hero priced in gold, the others in candy
/// (UnlockNewRoleTip, SuitCharacterPanel); the prices are those of XML/Chips.
/// </summary>
public class HeroManager
{
    private HeroManager()
    {
        add(HeroType.BHSon, "大头儿子", SkillType.ScoreBuff, "");
        add(HeroType.BHFather, "小头爸爸", SkillType.CoinBuff, "GEM:50");
        add(HeroType.BHMother, "围裙妈妈", SkillType.HealHP, "GEM:80");
        add(HeroType.Sugar, "棉花糖", SkillType.ScoreBuff2, "GEM:100");
        add(HeroType.XiaoMing, "小明", SkillType.AddLantern, "GOLD:45000");
        add(HeroType.MeiXian, "美仙老师", SkillType.Revive, "GEM:200");
        add(HeroType.IronFaceMan, "铁面侠", SkillType.SkillNew, "GEM:300");
        add(HeroType.Panada, "熊猫嘟嘟", SkillType.CoinBuff, "GEM:300");
    }

    #region 单列模式
    private static HeroManager _instance = null;
    public static HeroManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new HeroManager();
            }
            return _instance;
        }
    }
    #endregion

    private IDictionary<int, HeroConfigInfo> heroInfoMap = new Dictionary<int, HeroConfigInfo>();

    private void add(int _roleType, string _roleName, SkillType _skillType, string _unlockNeedStr)
    {
        heroInfoMap.Add(_roleType, new HeroConfigInfo(_roleType, _roleName, _skillType, _unlockNeedStr));
    }

    public HeroConfigInfo GetHeroInfo(int _roleType)
    {
        return heroInfoMap[_roleType];
    }
}
