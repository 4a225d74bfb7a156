namespace GameLogicNew.ItemLogic
{
    /// <summary>
    /// Item ids. IB* are bought before a run, IP* during a run (the same numbers as in ChipType,
    /// so rewards map straight onto them); ICP* are the power-ups that are only upgraded.
    /// </summary>
    public class ItemType
    {
        public const int IBDash = 100;      //极限冲刺
        public const int IBMoreHP = 101;    //爱心鼓励
        public const int IBPlane = 102;     //梦想起航
        public const int IPDash = 103;      //火箭推进器
        public const int IPHealHP = 104;    //恢复糖浆
        public const int IPShield = 105;    //防御护盾

        public const int ICPMagnet = 200;   //磁铁
        public const int ICPDash = 201;     //冲刺
        public const int ICPJump = 202;     //弹簧鞋
        public const int ICPPlane = 203;    //纸飞机
        public const int ICPHealHP = 204;   //回血
        public const int ICPBoxFever = 205; //魔力盒
        public const int ICPLottery = 206;  //幸运抽奖

        private static readonly System.Collections.Generic.IDictionary<int, string> typeNameMap = new System.Collections.Generic.Dictionary<int, string>
        {
            { IBDash, "IBDash" }, { IBMoreHP, "IBMoreHP" }, { IBPlane, "IBPlane" },
            { IPDash, "IPDash" }, { IPHealHP, "IPHealHP" }, { IPShield, "IPShield" },
            { ICPMagnet, "ICPMagnet" }, { ICPDash, "ICPDash" }, { ICPJump, "ICPJump" }, { ICPPlane, "ICPPlane" },
            { ICPHealHP, "ICPHealHP" }, { ICPBoxFever, "ICPBoxFever" }, { ICPLottery, "ICPLottery" },
        };

        /// <summary>
        /// The id's name, or an empty string for an id that is not an item.
        /// </summary>
        public static string GetNameByType(int _itemType)
        {
            return typeNameMap.GetValueByKey(_itemType, string.Empty);
        }
    }
}
