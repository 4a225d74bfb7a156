/*
 * Each LateUpdate casts a ray down from one unit above the role, up to 100 units and skipping
 * coins, and sets this object 0.1 above the hit point.
 */
using UnityEngine;

/// <summary>
/// 描述阴影的 public类
/// </summary>
public class Shadow : MonoBehaviour
{
    public static Shadow m_pIns = null;
    void Awake()
    {
        m_pIns = this;
    }

    RaycastHit hit;

    int layerMask;
	// Use this for initialization
	void Start () {

        //* 不与金币进行碰撞 *//
        layerMask = 1 << (int)Common.COIN_LAYER;
        // Inverting the coin bit gives a mask that hits every layer except coins.
        layerMask = ~layerMask;
	}

	void LateUpdate () {

        //* 设置一个发射点 *//
        Vector3 origin = RoleControl.m_pIns.transform.position;
        origin += Vector3.up;

        if(Physics.Raycast(origin, -Vector3.up, out hit, 100, layerMask))
        {
            // With no hit, the shadow keeps its last position.
            transform.position = hit.point + new Vector3(0, 0.1f, 0);
        }
	}

    public void SetRenderEnable(bool able)
    {
        renderer.enabled = able;
    }
}
