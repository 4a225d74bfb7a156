using System.Collections.Generic;

/// <summary>
/// The magic box (魔力盒) table: answering the pre-run question right grants one random box type
/// for the run. Every type shares one common level; each level row gives the upgrade cost
/// (UCArr), the price of a pre-run question once the free chances are used (PPArr) and the effect
/// in whole percent (EV), which replaces X in the type's description.
/// </summary>
public class MagicBoxConfig
{
    /// <summary> 等级数 </summary>
    public const int LEVEL_COUNT = 5;

    public class MBLevelInfo
    {
        public MBLevelInfo(string _ucStr, string _ppStr, int _ev)
        {
            UCArr = _ucStr.Conver2CurrencyTypeValuePairArr();
            PPArr = _ppStr.Conver2CurrencyTypeValuePairArr();
            EV = _ev;
        }

        public CurrencyTypeValuePair[] UCArr { get; private set; }
        public CurrencyTypeValuePair[] PPArr { get; private set; }
        public int EV { get; private set; }
    }

    public class MBTypeInfo
    {
        public MBTypeInfo(string _name, string _desc, int[] _evArr)
        {
            Name = _name;
            Desc = _desc;
            Map = new List<MBLevelInfo>();
            for (int i = 0; i < _evArr.Length; i++)
            {
                Map.Add(new MBLevelInfo(upgradeCostArr[i], preAnswerPriceArr[i], _evArr[i]));
            }
        }

        public string Name { get; private set; }
        public string Desc { get; private set; }
        public IList<MBLevelInfo> Map { get; private set; }
    }

    public class MBInfo
    {
        public string Name;
        public string Desc;
        public IDictionary<MagicBoxType, MBTypeInfo> MBConfigMap;
    }

    // Per level: the last level has nothing left to pay for.
    private static readonly string[] upgradeCostArr = { "GOLD:2000;GEM:0", "GOLD:5000;GEM:0", "GOLD:10000;GEM:0", "GOLD:20000;GEM:0", "GOLD:0;GEM:0" };
    private static readonly string[] preAnswerPriceArr = { "GOLD:0;GEM:5", "GOLD:0;GEM:5", "GOLD:0;GEM:5", "GOLD:0;GEM:5", "GOLD:0;GEM:5" };

    public MagicBoxConfig()
    {
        MBConfigInfo = new MBInfo();
        MBConfigInfo.Name = "魔力盒";
        MBConfigInfo.Desc = "答对题目，本局随机获得一种加成";
        MBConfigInfo.MBConfigMap = new Dictionary<MagicBoxType, MBTypeInfo>
        {
            { MagicBoxType.MBScore, new MBTypeInfo("分数加成", "本局分数+X%", new int[] { 10, 15, 20, 25, 30 }) },
            { MagicBoxType.MBCoin, new MBTypeInfo("金币加成", "本局金币+X%", new int[] { 10, 15, 20, 25, 30 }) },
            { MagicBoxType.MBHurt, new MBTypeInfo("减少伤害", "本局受到的伤害-X%", new int[] { 10, 15, 20, 25, 30 }) },
        };
    }

    public MBInfo MBConfigInfo { get; private set; }
}
