using UnityEngine;

/// <summary>
/// One prize on a PK lottery wheel. AwardContent holds "ChipType:count" entries joined by ';'
/// (ChipType as its number); an entity prize (a real object such as a game console) shows its
/// description instead of a count.
/// </summary>
public class WheelAward
{
    public WheelAward(int _awardID, string _awardContent, string _awardCount, bool _isEntity, float _angle4Pos)
    {
        AwardID = _awardID;
        AwardContent = _awardContent;
        AwardCount = _awardCount;
        IsEntity = _isEntity;
        Angle4Pos = _angle4Pos;
    }

    public int AwardID { get; private set; }
    public string AwardContent { get; private set; }
    /// <summary>
    /// The text shown for an entity prize, e.g. "限量1台".
    /// </summary>
    public string AwardCount { get; private set; }
    public bool IsEntity { get; private set; }

    /// <summary>
    /// The slot's angle on the wheel in degrees, counter-clockwise from the right.
    /// </summary>
    public float Angle4Pos { get; private set; }

    public float Radian
    {
        get { return Angle4Pos * Mathf.Deg2Rad; }
    }

    public bool IsMultiAward
    {
        get { return AwardContent.TrimEnd(';').Split(';').Length > 1; }
    }
}
