/*
 * Turns two gears in opposite directions by 120 degrees per StartRotate call, at 360 degrees per
 * second, stopping exactly at the target.
 */
using UnityEngine;

public class UI_RotateGear : MonoBehaviour {

    public static UI_RotateGear m_pIns = null;

    public GameObject m_GearSmall;
    public GameObject m_GearLarge;

    float m_angle;

    bool m_bStart = false;

    float m_angleTarget = 0;

    void Awake()
    {
        m_pIns = this;
    }

    public void StartRotate()
    {
        // The target is relative to the current angle, so a call during a turn extends from where
        // the gears are now.
        m_angleTarget = m_angle +  120;
        m_bStart = true;
    }

    void Update()
    {
        if (!m_bStart)
            return;

        m_angle += Time.deltaTime * 360;
        if(m_angle > m_angleTarget)
        {
            m_angle = m_angleTarget;
            m_bStart = false;
        }

        m_GearLarge.transform.localRotation = Quaternion.AngleAxis(-m_angle, Vector3.forward);
        m_GearSmall.transform.localRotation = Quaternion.AngleAxis( m_angle, Vector3.forward);
    }
}
