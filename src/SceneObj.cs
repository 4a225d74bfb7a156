using UnityEngine;

/// <summary>
/// A piece of roadside scenery made of m_Num parts: the kind, position and scale of each.
/// </summary>
public class SceneObj
{
    public int m_Num;
    public SceneObj_Base_Type[] m_TypeArray;
    public Vector3[] m_PosArray;
    public Vector3[] m_ScaleArray;

    public SceneObj(SceneObj_Base_Type[] _typeArray, Vector3[] _posArray, Vector3[] _scaleArray)
    {
        m_Num = _typeArray.Length;
        m_TypeArray = _typeArray;
        m_PosArray = _posArray;
        m_ScaleArray = _scaleArray;
    }
}
