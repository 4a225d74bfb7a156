using UnityEngine;

/// <summary>
/// An obstacle that moves at the runner: once the runner (SetDestTrans) is within TriggerDistance
/// ahead of it, it comes down the road toward the runner at MoveSpeed.
/// </summary>
public class ObstacleBase : MonoBehaviour
{
    public float MoveSpeed = 8.0f;
    public float TriggerDistance = 40.0f;

    private Transform destTrans;
    private bool isMoving;

    /// <summary>
    /// Called when the obstacle is placed, before it is shown; it waits again for the runner.
    /// </summary>
    public void SetDestTrans(Transform _destTrans)
    {
        destTrans = _destTrans;
        isMoving = false;
    }

    void Update()
    {
        if (null == destTrans || GameUIController.m_pIns.m_PauseGame)
        {
            return;
        }
        if (!isMoving)
        {
            float dis = transform.position.z - destTrans.position.z;
            isMoving = dis > 0 && dis < TriggerDistance;
            return;
        }
        transform.position += new Vector3(0, 0, -MoveSpeed * Time.deltaTime);
    }
}
