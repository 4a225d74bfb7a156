using System.Collections.Generic;

/// <summary>
/// Sprite names of the icons that several panels draw: currencies, role chips, roles and PK
/// champion badges.
/// </summary>
public static class IconTool
{
    private static readonly IDictionary<StudyItemType, string> chipIconMap = new Dictionary<StudyItemType, string>()
    {
        { StudyItemType.MotherChip, "Fragment_Mum" },
        { StudyItemType.FatherChip, "Fragment_Dad" },
        { StudyItemType.XiaoMingChip, "Fragment_Xiaoming" },
        { StudyItemType.SugarChip, "Fragment_Mianhuatang" },
        { StudyItemType.MeiXianChip, "Fragment_Meixian" },
        { StudyItemType.PanadaChip, "Fragment_Panda" },
    };

    public static string GetIconName(CURRENCY_TYPE _type)
    {
        return _type == CURRENCY_TYPE.GOLD ? "Icon_Gold" : "Icon_Candy";
    }

    /// <summary>
    /// A role chip's icon.
    /// </summary>
    public static string GetIconName(StudyItemType _chipType)
    {
        return chipIconMap[_chipType];
    }

    /// <summary>
    /// The head icon of a role, e.g. "Icon_Role3".
    /// </summary>
    public static string GetRoleIconName(int _roleType)
    {
        return "Icon_Role" + _roleType;
    }

    /// <summary>
    /// The picture of a newly won role; the suffix picks the variant ("_Text" for its name,
    /// empty for the plain picture).
    /// </summary>
    public static string GetNewRoleIconName(int _roleType, string _suffix = "_Text")
    {
        return "Icon_NewRole" + _roleType + _suffix;
    }

    /// <summary>
    /// The champion badge of a PK room: the first room uses the base name, later rooms add their
    /// number.
    /// </summary>
    public static string GetChampionIconName(int _modelID, string _baseName)
    {
        return _modelID <= 1 ? _baseName : _baseName + _modelID;
    }
}
