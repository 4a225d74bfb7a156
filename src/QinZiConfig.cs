using System.Collections.Generic;

/// <summary>
/// The texts and icons of the QinZi (parent-child) challenge: the rules, each goal's wording, who
/// plays, and what the winner's side is promised.
/// </summary>
public static class QinZiConfig
{
    /// <summary>
    /// A goal: how it is set ("比一比...") and how its result is named on the result screens.
    /// </summary>
    public class GoalDesc
    {
        public GoalDesc(string _goalStr, string _finishStr)
        {
            GoalStr = _goalStr;
            FinishStr = _finishStr;
        }

        public string GoalStr { get; private set; }
        public string FinishStr { get; private set; }
    }

    /// <summary>
    /// Who plays a game: the side's name and the call to play.
    /// </summary>
    public class GoalDescUp
    {
        public GoalDescUp(string _desc1, string _desc2)
        {
            Desc1 = _desc1;
            Desc2 = _desc2;
        }

        public string Desc1 { get; private set; }
        public string Desc2 { get; private set; }
    }

    public static readonly string RuleDesc = "亲子挑战赛：宝宝和爸爸妈妈各跑一局，完成同一个目标，成绩好的一方获胜。"
        + "获胜的一方可以转动幸运转盘，输的一方要遵守转盘上的约定哦！";

    public static readonly IDictionary<QinZiGameTarget, GoalDesc> GoalDescMap = new Dictionary<QinZiGameTarget, GoalDesc>()
    {
        { QinZiGameTarget.HIGHERSCORE, new GoalDesc("比一比谁的得分高", "得分") },
        { QinZiGameTarget.MORECOINS, new GoalDesc("比一比谁拾取的金币多", "拾取的金币") },
        { QinZiGameTarget.MOREFRUIT, new GoalDesc("比一比谁拾取的水果多", "拾取的水果") },
        { QinZiGameTarget.MOREMONSTER, new GoalDesc("比一比谁击飞的动物多", "击飞的动物") },
        { QinZiGameTarget.MORENUMBER, new GoalDesc("比一比谁拾取的数字多", "拾取的数字") },
    };

    public static readonly IDictionary<QinZiGameTarget, string> GoalIconMap = new Dictionary<QinZiGameTarget, string>()
    {
        { QinZiGameTarget.HIGHERSCORE, "Icon_Score" },
        { QinZiGameTarget.MORECOINS, "Icon_Gold" },
        { QinZiGameTarget.MOREFRUIT, "Icon_Fruit" },
        { QinZiGameTarget.MOREMONSTER, "Icon_Monster" },
        { QinZiGameTarget.MORENUMBER, "Icon_Number" },
    };

    /// <summary> Keyed by whether the child plays. </summary>
    public static readonly IDictionary<bool, GoalDescUp> WitchPlayDesMap = new Dictionary<bool, GoalDescUp>()
    {
        { true, new GoalDescUp("宝宝", "请宝宝来挑战吧！") },
        { false, new GoalDescUp("爸爸妈妈", "请爸爸妈妈来挑战吧！") },
    };

    /// <summary> Keyed by whether the child has won. </summary>
    public static readonly IDictionary<bool, string> IsChildWinAbideMap = new Dictionary<bool, string>()
    {
        { true, "宝宝赢了！转动转盘，爸爸妈妈要遵守约定哦！" },
        { false, "爸爸妈妈赢了！转动转盘，宝宝要遵守约定哦！" },
    };
}
