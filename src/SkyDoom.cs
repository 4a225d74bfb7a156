/*
 * Each frame places this object at the role's x and z, with y fixed at -2.
 */
using UnityEngine;

/// <summary>
/// 天空的开关
/// 沿着y轴在-2.0处，对水平移动的角色实时跟踪，并使得其在x、z的位置在路面的中轴线上
/// </summary>
public class SkyDoom : MonoBehaviour
{
	void Update () 
	{
        //更新坐标
        Vector3 rolePos = RoleControl.m_pIns.transform.position;
        transform.position = new Vector3(rolePos.x, -2, rolePos.z);
    }
}
