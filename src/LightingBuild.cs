/*
 * Every three seconds spawns the first effect in PrefabInterface's list at the role, parents it to
 * the role, shifts it sideways at random and ahead, and destroys it three seconds later.
 */
using UnityEngine;

/// <summary>
/// LightningBuild:制造闪电特效
/// 通过固定时间在随机范围出生闪电特效来模拟闪电
/// </summary>
public class LightingBuild : MonoBehaviour {
	
    /// <summary>
    /// 计时器
    /// </summary>
	private float m_Timer;

    public GameObject Camera;
	
	void Start () 
	{
	}

	void Update () 
	{
		m_Timer += Time.deltaTime;
		if(m_Timer > 3)
		{
			//更新计时器
			m_Timer = 0;
			//获取机器人位置
			Vector3 curRolePos= RoleControl.m_pIns.gameObject.transform.position;
			//产生闪电
			GameObject lightingObj = (GameObject)Instantiate(PrefabInterface.m_pIns.m_EffectList[0], curRolePos, Quaternion.identity);
            //*【注意，这里把闪电特效挂在机器人下，到下一次产生闪电时删除，留着后续项目用】*//
			lightingObj.transform.parent = RoleControl.m_pIns.gameObject.transform;
			Destroy(lightingObj, 3);
		    // With int bounds the upper one is excluded, so x is a whole number from -15 to 14;
		    // the shift is in the role's local space.
		    float x = Random.Range(-15,15);
		    lightingObj.transform.localPosition += new Vector3(x, 10, 35);
		}

	}
}
