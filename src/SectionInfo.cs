using UnityEngine;

/// <summary>
/// Size and turn data of one road section. Positions are along the section's own z, from its start;
/// a section prefab is built from its start, so the next one follows m_length further on.
/// </summary>
public class SectionInfo
{
    public SectionType m_type;
    public float m_length;
    public Vector3 m_localScale = Vector3.one;

    /// <summary>
    /// Where the next road starts when this is the last section of a road, for a left and a right
    /// turn.
    /// </summary>
    public Vector3 m_leftTurnPos;
    public Vector3 m_rightTurnPos;

    /// <summary>
    /// Turn point and the stretch around it in which the runner takes the turn.
    /// </summary>
    public Vector3 m_turnPoint;
    public Vector3 m_turnMin;
    public Vector3 m_turnMax;

    public SectionInfo(SectionType _type)
    {
        m_type = _type;
    }
}
