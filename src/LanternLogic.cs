/*
 * Holds the fixed exchange tables for the lantern shop: which role suit each clothes slot unlocks,
 * what each gift slot pays out, and which gifts can be taken only once. The constructor fills
 * every table. The shop panel reads these tables by slot index, so each key must match a slot's
 * position in the panel's item arrays.
 */
using System.Collections.Generic;
using GameLogicNew.RoleLogicNew;
using LitJson;

//兑换数值定义
public class LanternLogic
{
    public int curRuningLanternNums;

    //提交换装属性定义
    public struct RoleSuitNum
    {
        public int RoleNum;
        //换装的编通过换装表格里面的可以查询
        public int SuitNum;

        //换这套衣服需要的龙珠数。和表格数值保持一致。
        public int LanternNeed;

        //创建一个结构体用来保存换装需求
        public RoleSuitNum(int _r, int _s, int _lanternNeed)
        {
            RoleNum = _r;
            SuitNum = _s;
            LanternNeed = _lanternNeed;
        }
    }

    //换装奖励与数据定义
#region 装扮奖励

    //兑换数值
    public IDictionary<int, RoleSuitNum> RoleClothesMap;

#endregion


    #region RoleGiftsDefinition

    # region GiftExchangeInfo

    //兑换数值——礼物
    public IDictionary<int, KeyValuePair<int, IDictionary<ChipType, int>>> LanternGiftMap;
    public IList<int> ExOneTimesGift;

#endregion

    #endregion

    public LanternLogic()
    {
        RoleClothesMap = new Dictionary<int, RoleSuitNum>();
        // Keys 0 to 3 are slot indexes, and each entry unlocks suit 2 of its role; LanternNeed is
        // 100 for BHSon and 200 for the other three roles.
        RoleClothesMap.Add(0, new RoleSuitNum(HeroType.BHFather, 2, 200));
        RoleClothesMap.Add(1, new RoleSuitNum(HeroType.MeiXian, 2, 200));
        RoleClothesMap.Add(2, new RoleSuitNum(HeroType.BHSon, 2, 100));
        RoleClothesMap.Add(3, new RoleSuitNum(HeroType.BHMother, 2, 200));

        #region GiftExchangeInfo

        // Each gift entry pairs an int with a chip-to-amount bundle; gift 1, for example, pairs 40
        // with 20 Gem and 12000 Coin.
        LanternGiftMap = new Dictionary<int, KeyValuePair<int, IDictionary<ChipType, int>>>
        {
            {0, new KeyValuePair<int, IDictionary<ChipType, int>>(10, new Dictionary<ChipType, int>{ { ChipType.Coin, 6000 } })},
            {1, new KeyValuePair<int, IDictionary<ChipType, int>>(40, new Dictionary<ChipType, int>{ { ChipType.Gem, 20 }, { ChipType.Coin, 12000 } })},
            {2, new KeyValuePair<int, IDictionary<ChipType, int>>(20, new Dictionary<ChipType, int>{ { ChipType.IBDash, 3 }, { ChipType.IBMoreHP, 3 }, {ChipType.IBPlane, 3} })},
            {3, new KeyValuePair<int, IDictionary<ChipType, int>>(20, new Dictionary<ChipType, int>{ { ChipType.IPDash, 3 }, { ChipType.IPHealHP, 3 }, {ChipType.IPShield, 3} }) },
            {4, new KeyValuePair<int, IDictionary<ChipType, int>>(10, new Dictionary<ChipType, int>{ { ChipType.Gem, 30 } })}
        };

        //都是一次性物品
        ExOneTimesGift = new List<int>
        {
            4
        };

        #endregion
    }
}
