using System;
using System.Collections.Generic;

/// <summary>
/// Holds one SectionInfo for each section type. Every section is a straight piece SECTION_LENGTH long.
/// SceneBuilder does not build the first section of a road, so the last one is the stretch the
/// next road covers: the next road starts, and the turn is taken, where the last section starts.
/// </summary>
public class SectionFactory
{
    public const float SECTION_LENGTH = 30.0f;

    private IDictionary<SectionType, SectionInfo> m_SectionMap;

    public SectionFactory()
    {
        m_SectionMap = new Dictionary<SectionType, SectionInfo>();
        foreach (SectionType type in Enum.GetValues(typeof(SectionType)))
        {
            if (type == SectionType.SECTION_NONE)
            {
                continue;
            }
            SectionInfo info = new SectionInfo(type);
            info.m_length = SECTION_LENGTH;
            m_SectionMap.Add(type, info);
        }
    }

    public static SectionFactory GetSingleton()
    {
        return Singleton<SectionFactory>.Instance;
    }

    /// <summary>
    /// An unknown type gives a SECTION_NONE info, which RoadInfo leaves out.
    /// </summary>
    public SectionInfo GetSectionInfo(SectionType _type)
    {
        if (!m_SectionMap.ContainsKey(_type))
        {
            return new SectionInfo(SectionType.SECTION_NONE);
        }
        return m_SectionMap[_type];
    }
}
