using UnityEngine;

/// <summary>
/// The game speed: a multiplier on every runner's speed. It starts at 1 and grows slowly while the
/// run goes on, up to 2; dashes add to it for a while, and a revive takes some back.
/// </summary>
public class SpeedManager : MonoBehaviour
{
    public static SpeedManager m_pIns = null;

    /// <summary> 复活时超过此速度才减速 </summary>
    public static readonly float REVIVE_TEST_SPEED = 1.5f;
    /// <summary> 复活时减去的速度 </summary>
    public static readonly float REVIVE_REDUCE_SPEED = 0.2f;

    private static readonly float INIT_SPEED = 1f;
    private static readonly float MAX_SPEED = 2f;
    /// <summary> 每秒增加的速度 </summary>
    private static readonly float ACCELERATION = 0.01f;

    public float speed { get; private set; }

    private bool bEnable = true;
    private bool bPause = false;

    void Awake()
    {
        m_pIns = this;
        speed = INIT_SPEED;
    }

    /// <summary>
    /// The speed grows only while enabled and not paused, and never past MAX_SPEED by itself.
    /// </summary>
    void Update()
    {
        if (!bEnable || bPause || speed >= MAX_SPEED)
        {
            return;
        }
        speed = System.Math.Min(MAX_SPEED, speed + ACCELERATION * Time.deltaTime);
    }

    public void ChangeSpeed(float _delta)
    {
        speed += _delta;
    }

    public void Pause(bool _bPause)
    {
        bPause = _bPause;
    }

    /// <summary>
    /// Off while the hero is dead, so the speed waits for the revive.
    /// </summary>
    public void SetEnable(bool _bEnable)
    {
        bEnable = _bEnable;
    }

    public void Reset()
    {
        speed = INIT_SPEED;
        bEnable = true;
    }
}
