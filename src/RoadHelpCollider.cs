/*
 * Tracks whether a road helper collider has been hit and switches that collider on or off. Every
 * assignment to the hit flag raises OnHitEvent. A TYPE_BLOCK collider inverts enable requests, and
 * while the player is dead its Update clears the hit flag and re-enables the collider. OnEnable
 * calls Reset, so each activation starts unhit with the collider on.
 */
using System;
using UnityEngine;

//地面错位碰撞易被判死只好判定后无碰撞 2014.5.27
public class RoadHelpCollider : MonoBehaviour
{
    //——————枚    举——————
    public enum ColliderType
    {
        TYPE_DITCH = 0,
        TYPE_BLOCK = 1
    }
    //————————————————————

    //——————变    量——————
    public ColliderType m_Type;
    private Collider m_cldr;

    [SerializeField]
    bool bHit;
    public bool m_bHit
    {
        get
        {
            return bHit;
        }
        // Raises OnHitEvent on every assignment, even when the value does not change, so Reset and
        // SetBeHit always notify listeners.
        private set
        {
            bHit = value;
            if (OnHitEvent != null)
            {
                OnHitEvent(bHit);
            }
        }
    }
    //——————方    法——————
    void Awake()
    {
        m_cldr = (Collider)GetComponent(typeof(Collider));
    }

    public event Action<bool> OnHitEvent;

    public bool GetBeHit()
    {
        return m_bHit;
    }

    public void SetBeHit(bool bhit)
    {
        m_bHit = bhit;
    }

    //设置阻碍点可用性
    public void SetHelpColliderEnable(bool able)
    {
        if (null == m_cldr)
        {
            return;
        }

        // For a block the request is inverted: SetHelpColliderEnable(true) turns the collider off
        // and false turns it on.
        if (ColliderType.TYPE_BLOCK == m_Type)
        {
            able = !able;
        }

        m_cldr.enabled = able;
    }

    void Update()
    {
        if (ColliderType.TYPE_BLOCK == m_Type)
        {

            // Reads the RoleControl instance every frame, so that instance must exist whenever a
            // block collider is active.
            if (true == RoleControl.m_pIns.m_bDead)
            {
                if (m_bHit == true)
                {
                    m_bHit = false;
                    collider.enabled = true;
                }
            }
        }
    }

    void OnEnable()
    {
        Reset();
    }

    public void Reset()
    {
        m_bHit = false;
        collider.enabled = true;
    }
}
