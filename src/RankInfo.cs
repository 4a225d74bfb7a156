using System.Collections.Generic;

/// <summary>
/// One rival of the local ladder (RankPanelLogic); RankConfigLst holds them from first place down.
/// Passing a rival pays its Award.
/// </summary>
public class RankInfo
{
    public string Name;
    public string IconName;
    public int Score;
    public RankAward Award;

    public RankInfo(string _name, string _iconName, int _score, RankAward _award)
    {
        Name = _name;
        IconName = _iconName;
        Score = _score;
        Award = _award;
    }

    public static readonly IList<RankInfo> RankConfigLst = new List<RankInfo>()
    {
        new RankInfo("小头爸爸", "Head_Dad", 200000, new RankAward(20000, 50, new ChipInfo(ChipType.XiaoMingChip, 10))),
        new RankInfo("围裙妈妈", "Head_Mum", 100000, new RankAward(10000, 30, new ChipInfo(ChipType.MotherChip, 10))),
        new RankInfo("美仙", "Head_MeiXian", 50000, new RankAward(5000, 20, new ChipInfo(ChipType.XiaoMingChip, 5))),
        new RankInfo("棉花糖", "Head_Sugar", 20000, new RankAward(3000, 10, new ChipInfo(ChipType.MotherChip, 5))),
        new RankInfo("小明", "Head_XiaoMing", 5000, new RankAward(1000, 5, null)),
    };
}
