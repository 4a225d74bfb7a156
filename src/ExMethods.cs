/*
 * Extension methods that forward ChipType and StudyItemType checks to StudyItemTool. The ChipType
 * versions of IsRoleChip and IsTicket cast to StudyItemType first, which relies on the two enums
 * sharing numeric values; IsItem and IsCloth pass the ChipType as is.
 */
using UnityEngine;
using System;

public static class ExMethods
{
    /// <summary>
    /// StudyItemType.IsRoleChip
    /// </summary>
    public static bool IsRoleChip(this StudyItemType Type)
    {
        return StudyItemTool.IsChip(Type);
    }
    /// <summary>
    /// ChipType.IsRoleChip
    /// </summary>
    public static bool IsRoleChip(this ChipType Type)
    {
        // DailyLogPanel uses this check to decide which prizes switch with RoleState.
        return StudyItemTool.IsChip((StudyItemType)Type);
    }

    /// <summary>
    /// ChipType.IsTicket
    /// </summary>
    public static bool IsTicket(this ChipType Type)
    {
        return StudyItemTool.IsTicket((StudyItemType)Type);
    }

    /// <summary>
    /// ChipType.IsItem
    /// </summary>
    public static bool IsItem(this ChipType Type)
    {
        return StudyItemTool.IsItem(Type);
    }

    /// <summary>
    /// ChipType.IsCloth
    /// </summary>
    public static bool IsCloth(this ChipType Type)
    {
        return StudyItemTool.IsCloth(Type);
    }

    /// <summary>
    /// StudyItemType.IsFruit
    /// </summary>
    public static bool IsFruit(this StudyItemType Type)
    {
        return StudyItemTool.IsFruit(Type);
    }

    /// <summary>
    /// StudyItemType.IsNumer
    /// </summary>
    public static bool IsNumer(this StudyItemType Type)
    {
        return StudyItemTool.IsNumer(Type);
    }
}
