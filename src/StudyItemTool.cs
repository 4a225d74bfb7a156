/*
 * Groups item type enum values into fixed category lists, built once in the static constructor,
 * and answers membership checks, per-category totals over a collected-item map, and random picks
 * among numbers and fruits. Each query is a linear Contains over a short list. The lists are
 * reachable through public static fields, so any change made to them changes every helper's
 * answer.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

public class StudyItemTool
{
    #region 运动会道具

    /// <summary>
    /// 数字
    /// </summary>
    public static IList<StudyItemType> NumLst;

    /// <summary>
    /// 水果
    /// </summary>
    public static IList<StudyItemType> FriutLst;

    /// <summary>
    /// 碎片
    /// </summary>
    public static IList<StudyItemType> ChipLst;

    /// <summary>
    /// 考试门票
    /// </summary>
    public static IList<StudyItemType> TicketLst;

    /// <summary>
    /// Chip types read by IsItem, kept apart from the StudyItemType lists above.
    /// </summary>
    public static IList<ChipType> ItemLst;

    /// <summary>
    /// Chip types read by IsCloth.
    /// </summary>
    public static IList<ChipType> ClothLst;
    /// <summary>
    /// The static constructor runs before any member is first used, so no helper sees an unset
    /// list; the order added here is the order RndOneFruit and RndOneNumer index into.
    /// </summary>
    static StudyItemTool()
    {
        List<StudyItemType> numLst = new List<StudyItemType>();
        numLst.Add(StudyItemType.ONE);
        numLst.Add(StudyItemType.TWO);
        numLst.Add(StudyItemType.THREE);
        numLst.Add(StudyItemType.FOUR);
        numLst.Add(StudyItemType.FIVE);
        numLst.Add(StudyItemType.SIX);
        numLst.Add(StudyItemType.SEVEN);
        numLst.Add(StudyItemType.EIGHT);
        numLst.Add(StudyItemType.NINE);
        numLst.Add(StudyItemType.TEN);
        NumLst = numLst;

        List<StudyItemType> friutLst = new List<StudyItemType>();
        friutLst.Add(StudyItemType.APPLE_GOLDEN);
        friutLst.Add(StudyItemType.APPLE_GREEN);
        friutLst.Add(StudyItemType.APPLE_RED);
        friutLst.Add(StudyItemType.BANARA);
        friutLst.Add(StudyItemType.CHERRY);
        friutLst.Add(StudyItemType.PEAR);
        friutLst.Add(StudyItemType.WATERMELON);
        friutLst.Add(StudyItemType.WATERMELON_HALF);
        FriutLst = friutLst;

        List<StudyItemType> chipLst = new List<StudyItemType>();
        chipLst.Add(StudyItemType.MotherChip);
        chipLst.Add(StudyItemType.FatherChip);
        chipLst.Add(StudyItemType.XiaoMingChip);
        chipLst.Add(StudyItemType.SugarChip);
        chipLst.Add(StudyItemType.MeiXianChip);
        chipLst.Add(StudyItemType.PanadaChip);
        ChipLst = chipLst;

        List<StudyItemType> ticketLst = new List<StudyItemType>();
        ticketLst.Add(StudyItemType.Cu);
        ticketLst.Add(StudyItemType.Ag);
        ticketLst.Add(StudyItemType.Au);
        TicketLst = ticketLst;

        List<ChipType> itemLst = new List<ChipType>();
        itemLst.Add(ChipType.IBDash);
        itemLst.Add(ChipType.IBMoreHP);
        itemLst.Add(ChipType.IBPlane);
        itemLst.Add(ChipType.IPDash);
        itemLst.Add(ChipType.IPHealHP);
        itemLst.Add(ChipType.IPShield);
        ItemLst = itemLst;

        List<ChipType> clothLst = new List<ChipType>();
        clothLst.Add(ChipType.SonCloth);
        clothLst.Add(ChipType.MotherCloth);
        clothLst.Add(ChipType.XiaoMingCloth);
        clothLst.Add(ChipType.SuagrCloth);
        clothLst.Add(ChipType.PandaCloth);
        clothLst.Add(ChipType.BHFatherCloth);
        clothLst.Add(ChipType.IronFaceManCloth);
        clothLst.Add(ChipType.MeiXianCloth);
        ClothLst = clothLst;
    }

    /// <summary>
    /// 对收集的水果进行计数.
    /// </summary>
    /// <returns>The collected fruit number.</returns>
    /// <param name="_map">Map.</param>
    public static int GetCollectedFruitNum(IDictionary<StudyItemType, Int> _map)
    {
        // Adds the count of every fruit key and ignores the rest, so an empty map gives 0; for
        // example APPLE_RED 2, ONE 5 and PEAR 1 give 3.
        int ret = 0;

        foreach (KeyValuePair<StudyItemType, Int> kvp in _map)
        {
            if (FriutLst.Contains(kvp.Key))
            {
                ret += kvp.Value;
            }
        }

        return ret;
    }

    /// <summary>
    /// 对收集的数字进行计数.
    /// </summary>
    /// <returns>The collected number count.</returns>
    /// <param name="_map">Map.</param>
    public static int GetCollectedNumerNum(IDictionary<StudyItemType, Int> _map)
    {
        // Same sum over number keys: the example map above gives 5.
        int ret = 0;

        foreach (KeyValuePair<StudyItemType, Int> kvp in _map)
        {
            if (NumLst.Contains(kvp.Key))
            {
                ret += kvp.Value;
            }
        }

        return ret;
    }

    /// <summary>
    /// 随机一个水果.
    /// </summary>
    /// <returns>水果类型.</returns>
    public static StudyItemType RndOneFruit()
    {
        // Random.Range with int bounds excludes the maximum, so the index runs from 0 to Count - 1
        // and each of the eight fruits is equally likely.
        return FriutLst[UnityEngine.Random.Range(0, FriutLst.Count)];
    }

    /// <summary>
    /// 随机一个数字.
    /// </summary>
    /// <returns>The number.</returns>
    public static StudyItemType RndOneNumer()
    {
        // Same draw over the ten number types, indices 0 to 9.
        return NumLst[UnityEngine.Random.Range(0, NumLst.Count)];
    }

    /// <summary>
    /// 此物品类型是否为数字.
    /// </summary>
    /// <returns><c>true</c>, if number, <c>false</c> otherwise.</returns>
    /// <param name="_siType">S1type.</param>
    public static bool IsNumer(StudyItemType _siType)
    {
        return NumLst.Contains(_siType);
    }

    /// <summary>
    /// 此物品是否为水果.
    /// </summary>
    /// <returns><c>true</c>, if fruit, <c>false</c> otherwise.</returns>
    /// <param name="_siType">S1type.</param>
    public static bool IsFruit(StudyItemType _siType)
    {
        return FriutLst.Contains(_siType);
    }

    /// <summary>
    /// 此物品是否为碎片.
    /// </summary>
    /// <returns><c>true</c>, if chip, <c>false</c> otherwise.</returns>
    /// <param name="_siType">S1type.</param>
    public static bool IsChip(StudyItemType _siType)
    {
        // Checks the six StudyItemType entries in ChipLst, a separate enum from the ChipType
        // values used by IsItem and IsCloth.
        return ChipLst.Contains(_siType);
    }

    /// <summary>
    /// 此物品是否为门票
    /// </summary>
    /// <returns><c>true</c>, if ticket, <c>false</c> otherwise.</returns>
    /// <param name="_siType">S1type.</param>
    public static bool IsTicket(StudyItemType _siType)
    {
        return TicketLst.Contains(_siType);
    }

    public static bool IsItem(ChipType _siType)
    {
        // True only for the six item chip types; cloth types and all others return false.
        return ItemLst.Contains(_siType);
    }

    public static bool IsCloth(ChipType _siType)
    {
        // True only for the eight cloth chip types listed in the static constructor.
        return ClothLst.Contains(_siType);
    }
    #endregion
}
