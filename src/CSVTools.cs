/*
 * Turns CSV text stored as Unity Resources into objects, and can generate a matching C# data class
 * from the same file. Both LoadAndAnalyse and WriteScript expect one layout: three header rows
 * (display names, property names, type names) followed by data rows, with lines split on '\n' and
 * cells on ','. LoadAndAnalyse creates one T per non-blank data row and passes its cells to
 * ParseData. ParseData fills T's public properties by position, converting each cell with the
 * ExMethod string helpers. WriteScript reads only the header rows and writes a .cs file whose
 * properties follow the column order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using System;

public class CSVTools
{
    /// <summary>
    /// 解析csv文件
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="item"></param>
    /// <param name="values"></param>
    public static void ParseData<T>(T item, IList<string> values)
    {
        // Cell i goes to the i-th property returned by GetProperties, so T's property order must
        // match the column order. Properties beyond the last cell are left untouched, and extra
        // cells are ignored.
        PropertyInfo[] propertys = item.GetType().GetProperties();
        if (propertys != null && propertys.Length > 0)
        {
            for (int i = 0; i < propertys.Length; i++)
            {
                PropertyInfo propertyInfo = propertys[i];
                // 如果数组长度小于属性信息数组的长度  则代表   已近解析到  该csv结束的分支
                if (i >= values.Count)
                {
                    break;
                }

                if (propertyInfo.PropertyType == typeof(string))
                {
                    propertyInfo.SetValue(item, values[i], null);
                }
                else if (propertyInfo.PropertyType == typeof(int))
                {
                    // Conversion failures do not throw: an empty or unparsable int cell becomes 0.
                    // The same holds for the bool and float branches below, which give false and
                    // 0f.
                    propertyInfo.SetValue(item, values[i].ToInt32(), null);
                }
                else if (propertyInfo.PropertyType == typeof(bool))
                {
                    propertyInfo.SetValue(item, values[i].ToBool(), null);
                }
                else if (propertyInfo.PropertyType == typeof(float))
                {
                    propertyInfo.SetValue(item, values[i].ToSingle(), null);
                }
                else if (propertyInfo.PropertyType.IsEnum)
                {
                    // Enum.Parse is case-sensitive and throws ArgumentException for a name that is
                    // not a member, so one bad enum cell aborts the whole LoadAndAnalyse call.
                    propertyInfo.SetValue(item, Enum.Parse(propertyInfo.PropertyType, values[i]), null);
                }
                else
                {
                    // A property of any other type is not assigned and keeps its default value; an
                    // error is logged and the loop continues with the next column.
                    Debug.LogError(propertyInfo.PropertyType.IsEnum);
                }
            }
        }
    }

    /// <summary>
    /// 解析csv文件
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="item"></param>
    /// <param name="values"></param>
    public static void ParseData<T>(T item, string[] values)
    {
        // Same column-to-property mapping as the IList overload. LoadAndAnalyse resolves to this
        // overload because string.Split returns a string array.
        PropertyInfo[] propertys = item.GetType().GetProperties();
        if (propertys != null && propertys.Length > 0)
        {
            for (int i = 0; i < propertys.Length; i++)
            {
                PropertyInfo propertyInfo = propertys[i];
                // 如果数组长度小于属性信息数组的长度  则代表   已近解析到  该csv结束的分支
                if (i >= values.Length)
                {
                    break;
                }

                if (propertyInfo.PropertyType == typeof(string))
                {
                    propertyInfo.SetValue(item, values[i], null);
                }
                else if (propertyInfo.PropertyType == typeof(int))
                {
                    propertyInfo.SetValue(item, values[i].ToInt32(), null);
                }
                else if (propertyInfo.PropertyType == typeof(bool))
                {
                    propertyInfo.SetValue(item, values[i].ToBool(), null);
                }
                else if (propertyInfo.PropertyType == typeof(float))
                {
                    propertyInfo.SetValue(item, values[i].ToSingle(), null);
                }
                else if (propertyInfo.PropertyType.IsEnum)
                {
                    propertyInfo.SetValue(item, Enum.Parse(propertyInfo.PropertyType, values[i]), null);
                }
                else
                {
                    Debug.LogError(propertyInfo.PropertyType.IsEnum);
                }
            }
        }
    }

    /// <summary>
    /// 将资源目录下的csv 文件写为和该file同名为脚本文件
    /// </summary>
    /// <param name="_fileName"></param>
    public static void WriteScript(string _fileName, string _scriptName)
    {
        TextAsset asset = Resources.Load<TextAsset>(_fileName);

        string[] lineArr = asset.text.Split('\n');
        // Row 0 feeds the doc comments, row 1 the field and property names, and row 2 their types,
        // matched by column. names.Length drives the loop, so rows 1 and 2 need at least as many
        // cells as row 0.
        string[] names = lineArr[0].Split(',');
        string[] proNames = lineArr[1].Split(',');
        string[] valueTypes = lineArr[2].Split(',');

        string strbuilder = string.Empty;
        strbuilder += "using System;\nusing System.Collections;\nusing System.Collections.Generic;\n\n";
        strbuilder += string.Format("public class {0}", _scriptName);
        strbuilder += "\n{\n";
        string colStr = string.Empty;
        for (int i = 0; i < names.Length; i++)
        {
            strbuilder += "\t/// <summary>\n";
            strbuilder += string.Format("\t/// {0}\n", names[i]);
            strbuilder += "\t/// <summary>\n";
            strbuilder += string.Format("\tprivate {0} {1};\n", valueTypes[i], "_" + proNames[i]);

            //  设置属性
            strbuilder += string.Format("\tpublic {0} {1}\n", valueTypes[i], proNames[i].FirstToUpper());
            strbuilder += "\t{\n";
            strbuilder += string.Format("\t\tget {0} return {1}; {2}\n", "{", "_" + proNames[i], "}");
            strbuilder += string.Format("\t\tset {0} {1} = value; {2}\n", "{", "_" + proNames[i], "}");
            strbuilder += "\t}\n";

            // colStr builds the ToString body. For property names a, b, c it becomes A + "\t" + B
            // + "\t" + C: the separator is skipped on the last column, which is appended after the
            // loop.
            if (i != names.Length - 1)
                colStr += proNames[i].FirstToUpper() + " + \"\\t\" + ";
        }

        colStr += proNames[names.Length - 1].FirstToUpper();

        strbuilder += "\n\tpublic override string ToString()\n\t{\n\t\treturn " + colStr + ";\n\t}\n";

        strbuilder += "}";

        // Application.dataPath is the project's Assets folder, and any existing file of that name
        // is overwritten. The text is written as UTF-16 (Encoding.Unicode), and the CSVDataLogic
        // folder must already exist.
        File.WriteAllText(Application.dataPath + "/Scripts/CSVDataLogic" + "/" + _scriptName + ".cs", strbuilder, System.Text.Encoding.Unicode);
    }


    public static IList<T> LoadAndAnalyse<T>(string _fileName) where T : new()
    {
        TextAsset csvData = Resources.Load<TextAsset>(_fileName); //加载文本资源  需存在于  Resources目录下
        string[] lineArr = csvData.text.Split('\n');

        Resources.UnloadAsset(csvData);

        // 解析csv文件的格式是否正确
        if (lineArr.Length < 3)
        {
            throw (new System.Exception("CSV Format Error!!"));
        }

        IList<T> resLst = new List<T>();

        // Data starts at row 3, after the three header rows that WriteScript reads. Blank or
        // whitespace-only lines, such as the empty piece after a trailing newline, are skipped.
        for (int i = 3; i < lineArr.Length; i++)
        {
            if (string.IsNullOrEmpty(lineArr[i].Trim()))
                continue;
            T item = new T();
            // Cells are split on every comma with no quote handling, so a cell value cannot itself
            // contain a comma.
            ParseData(item, lineArr[i].Split(','));
            resLst.Add(item);
        }
        return resLst;
    }
}
