using System.Collections.Generic;
using GameLogicNew.ItemLogic;

/// <summary>
/// Items: the table of names, prices and per-level effects (ItemConfigObj) and the player's
/// counts and levels (ItemRunningObj), saved under "ItemCount"/"ItemLevel" plus the item id.
/// Levels start at 1; each level row holds the cost of the next level.
/// </summary>
public class ItemClassManager
{
    private ItemClassManager()
    {
        ItemConfigObj = new ItemConfig();
        ItemRunningObj = new ItemRunningInfo(ItemConfigObj);
    }

    #region 单列模式
    private static readonly object lockHelper = new object();
    private static ItemClassManager _pIns = null;
    public static ItemClassManager m_pIns
    {
        get
        {
            if (_pIns == null)
            {
                lock (lockHelper)
                {
                    if (_pIns == null)
                    {
                        _pIns = new ItemClassManager();
                    }
                }
            }
            return _pIns;
        }
        private set
        {

        }
    }
    #endregion

    #region 配置
    public class ItemInfo
    {
        public ItemInfo(string _name, string _desc, string _priceStr)
        {
            Name = _name;
            Desc = _desc;
            Price = _priceStr.Conver2CurrencyTypeValuePairArr();
        }

        public string Name { get; private set; }
        public string Desc { get; private set; }
        /// <summary> 单价（两种货币都列出，不用的为0） </summary>
        public CurrencyTypeValuePair[] Price { get; private set; }
    }

    public class ItemConfig
    {
        /// <summary> 持有上限 </summary>
        public const int MAX_COUNT = 99;

        public IDictionary<int, ItemInfo> ItemInfoMap = new Dictionary<int, ItemInfo>();

        /// <summary> 物品id -> 等级 -> 该级信息 </summary>
        public IDictionary<int, IDictionary<int, ItemInfoAdvance>> ItemConfigMap = new Dictionary<int, IDictionary<int, ItemInfoAdvance>>();

        // Upgrade cost of levels 1 to 4 in gold; the top level costs nothing more.
        private static readonly int[] upgradeGoldArr = { 1000, 2000, 4000, 8000, 0 };

        public ItemConfig()
        {
            add(ItemType.IBDash, "极限冲刺", "开局极速冲刺一段距离", "GOLD:1500;GEM:0", 3f, 1f);
            add(ItemType.IBMoreHP, "爱心鼓励", "开局增加生命上限", "GOLD:1000;GEM:0", 1f, 1f);
            add(ItemType.IBPlane, "梦想起航", "开局乘纸飞机飞行", "GOLD:2000;GEM:0", 5f, 1f);
            add(ItemType.IPDash, "火箭推进器", "立刻向前冲刺", "GOLD:0;GEM:3", 5f, 0f);
            add(ItemType.IPHealHP, "恢复糖浆", "立刻恢复生命", "GOLD:0;GEM:3", 5f, 0f);
            add(ItemType.IPShield, "防御护盾", "抵挡一次伤害", "GOLD:0;GEM:3", 5f, 0f);
            add(ItemType.ICPMagnet, "磁铁", "延长磁铁吸金币的时间", "GOLD:0;GEM:0", 5f, 1f);
            add(ItemType.ICPDash, "冲刺", "延长冲刺的时间", "GOLD:0;GEM:0", 5f, 1f);
            add(ItemType.ICPJump, "弹簧鞋", "延长弹簧鞋的时间", "GOLD:0;GEM:0", 5f, 1f);
            add(ItemType.ICPPlane, "纸飞机", "延长纸飞机的飞行时间", "GOLD:0;GEM:0", 5f, 1f);
            add(ItemType.ICPHealHP, "回血", "增加回血的量", "GOLD:0;GEM:0", 1f, 1f);
            add(ItemType.ICPBoxFever, "魔力盒", "提高魔力盒的加成", "GOLD:0;GEM:0", 10f, 5f);
            add(ItemType.ICPLottery, "幸运抽奖", "增加结束时的抽奖次数", "GOLD:0;GEM:0", 1f, 1f);
        }

        /// <summary>
        /// An item with a zero step has one level; the others have five, the effect growing by
        /// the step at each level.
        /// </summary>
        private void add(int _itemType, string _name, string _desc, string _priceStr, float _baseEffect, float _step)
        {
            ItemInfoMap.Add(_itemType, new ItemInfo(_name, _desc, _priceStr));

            IDictionary<int, ItemInfoAdvance> levelMap = new Dictionary<int, ItemInfoAdvance>();
            int levelCount = _step > 0f ? upgradeGoldArr.Length : 1;
            for (int i = 0; i < levelCount; i++)
            {
                int gold = i < levelCount - 1 ? upgradeGoldArr[i] : 0;
                levelMap.Add(i + 1, new ItemInfoAdvance(_baseEffect + _step * i,
                    new CurrencyTypeValuePair[] { new Gold(gold), new Gem(0) }));
            }
            ItemConfigMap.Add(_itemType, levelMap);
        }
    }
    #endregion

    #region 玩家数据
    public class ItemRunningInfo
    {
        public IDictionary<int, Int> ItemTypeCountMap = new Dictionary<int, Int>();
        public IDictionary<int, Int> ItemTypeLevelMap = new Dictionary<int, Int>();

        public ItemRunningInfo(ItemConfig _config)
        {
            foreach (int itemType in _config.ItemInfoMap.Keys)
            {
                ItemTypeCountMap.Add(itemType, LocalInfoLogic.m_pIns.GetInt("ItemCount" + itemType, 0));
                ItemTypeLevelMap.Add(itemType, LocalInfoLogic.m_pIns.GetInt("ItemLevel" + itemType, 1));
            }
        }

        public int GetItemSurplusNumber(int _itemType)
        {
            return ItemTypeCountMap.GetValueByKey(_itemType);
        }

        public void SetCount(int _itemType, int _count)
        {
            ItemTypeCountMap[_itemType] = _count;
            LocalInfoLogic.m_pIns.SetInt("ItemCount" + _itemType, _count);
        }

        public void SetLevel(int _itemType, int _level)
        {
            ItemTypeLevelMap[_itemType] = _level;
            LocalInfoLogic.m_pIns.SetInt("ItemLevel" + _itemType, _level);
        }
    }
    #endregion

    public ItemConfig ItemConfigObj { get; private set; }
    public ItemRunningInfo ItemRunningObj { get; private set; }

    #region 数量
    public int GetItemSurplusNumber(int _itemType)
    {
        return ItemRunningObj.GetItemSurplusNumber(_itemType);
    }

    /// <summary>
    /// Adds _count of the item. With _checkMax the count may not pass MAX_COUNT: such a gain is
    /// refused and false returned. Rewards and purchases pass false and always get the items.
    /// </summary>
    public bool GetItem(int _itemType, int _count = 1, bool _checkMax = true)
    {
        int count = GetItemSurplusNumber(_itemType) + _count;
        if (_checkMax && count > ItemConfig.MAX_COUNT)
        {
            return false;
        }
        ItemRunningObj.SetCount(_itemType, count);
        return true;
    }

    /// <summary>
    /// Spends one of the item; false when there is none.
    /// </summary>
    public bool UseItem(int _itemType)
    {
        int count = GetItemSurplusNumber(_itemType);
        if (count <= 0)
        {
            return false;
        }
        ItemRunningObj.SetCount(_itemType, count - 1);
        return true;
    }
    #endregion

    #region 价格 / 描述
    public CurrencyTypeValuePair[] GetCurrencyNeed4Purchase(int _itemType, int _itemNum = 1)
    {
        return CurrencyTypeValuePair.GetCurrencyNeed4Purchase(ItemConfigObj.ItemInfoMap[_itemType].Price, _itemNum);
    }

    public string GetItemName(int _itemType)
    {
        return ItemConfigObj.ItemInfoMap[_itemType].Name;
    }

    public string GetItemDesc(int _itemType)
    {
        return ItemConfigObj.ItemInfoMap[_itemType].Desc;
    }
    #endregion

    #region 等级
    public int GetCurLevel(int _itemType)
    {
        return ItemRunningObj.ItemTypeLevelMap[_itemType];
    }

    public int GetMaxLevel(int _itemType)
    {
        return ItemConfigObj.ItemConfigMap[_itemType].Count;
    }

    public bool IsMaxLevel(int _itemType)
    {
        return GetCurLevel(_itemType) >= GetMaxLevel(_itemType);
    }

    /// <summary>
    /// The cost of the next level (nothing at the top level).
    /// </summary>
    public CurrencyTypeValuePair[] GetCurrencyNeed4Upgrade(int _itemType)
    {
        return ItemConfigObj.ItemConfigMap[_itemType][GetCurLevel(_itemType)].UpgradeNeed;
    }

    /// <summary>
    /// Raises the level by one; the caller has already paid. Nothing happens at the top level.
    /// </summary>
    public void UpgradeItem(int _itemType)
    {
        if (!IsMaxLevel(_itemType))
        {
            ItemRunningObj.SetLevel(_itemType, GetCurLevel(_itemType) + 1);
        }
    }
    #endregion
}
