using System;
using System.Reflection;

public static class EnumTool
{
    /// <summary>
    /// The [EnumDesc] text of an enum value; a value without one gives its own name.
    /// </summary>
    public static string GetDesc(this Enum _value)
    {
        FieldInfo _field = _value.GetType().GetField(_value.ToString());
        if (_field != null)
        {
            object[] _attrs = _field.GetCustomAttributes(typeof(EnumDescAttribute), false);
            if (_attrs.Length > 0)
            {
                return ((EnumDescAttribute)_attrs[0]).Desc;
            }
        }
        return _value.ToString();
    }
}
