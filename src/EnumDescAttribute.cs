using System;

/// <summary>
/// The text shown to the player for an enum value, read back by EnumTool.GetDesc.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class EnumDescAttribute : Attribute
{
    public string Desc { get; private set; }

    public EnumDescAttribute(string _desc)
    {
        Desc = _desc;
    }
}
