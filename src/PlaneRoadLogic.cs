/*
 * Switches the one assigned collider; OnEnable turns it on each time the object is activated.
 */
using UnityEngine;

public class PlaneRoadLogic : MonoBehaviour 
{
    public Collider CurCollider;

    //屏蔽碰撞
    public void SetColliderDisable()
    {
        CurCollider.enabled = false;
    }

    void OnEnable()
    {
        CurCollider.enabled = true;
    }

    public void SetColliderEnable()
    {
        CurCollider.enabled = true;
    }
}
