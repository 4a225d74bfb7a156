/*
 * Turns a hero model about its vertical axis while the player drags with a finger or the left
 * mouse button, and plays a level-up effect with a sound. Update does nothing until ActiveState is
 * true and Reset has supplied a transform. On the first pressed frame of each drag it records the
 * start point and the model's rotation, and on each later frame it sets the yaw from the
 * horizontal distance dragged.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoleModel : MonoBehaviour
{
    public static RoleModel m_pIns = null;

    public bool ActiveState = false;
    public GameObject LevelUpEffectRoot;
    public GameObject Effect;
    public List<GameObject> HeroModelLst;

    public Vector2 m_TouchStartPoint = Vector2.zero;

    private Transform transCache;
    private bool m_bTouch;
    private Quaternion oriRotation = Quaternion.identity;

    void Awake()
    {
        m_pIns = this;
        // With multi-touch off, touch 0 is the only finger read.
        Input.multiTouchEnabled = false;
    }

    public void ShowSpecialEffect()
    {
        LevelUpEffectRoot.SetActive(true);
         GameObject _specialEffect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_LEVELUP3);
        _specialEffect.transform.parent = LevelUpEffectRoot.transform;
        _specialEffect.transform.localPosition = new Vector3(-1f, 1f, 1f);
        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }

    void Update()
    {
        if (!ActiveState)
        {
            // Clearing m_bTouch makes the next drag record a fresh start point and rotation.
            m_bTouch = false;
            return;
        }
        if (!transCache)
        {
            return;
        }
        if (Application.platform == RuntimePlatform.IPhonePlayer
            || Application.platform == RuntimePlatform.Android)
        {
            processInput4Mobile();
        }
        else
        {
            processInput4PC();
        }
    }

    private void processInput4Mobile()
    {
        if (Input.touches.Length == 0)
        {
            m_bTouch = false;
            return;
        }
        else
        {
            if (!m_bTouch)
            {
                m_bTouch = true;
                m_TouchStartPoint = Input.touches[0].position;
                oriRotation = transCache.localRotation;
            }
        }
        Vector2 _deltaVec = Input.touches[0].position - m_TouchStartPoint;
        if (_deltaVec != Vector2.zero)
        {
            rotateLogic(_deltaVec * -1);
        }
    }

    private void processInput4PC()
    {
        if (!Input.GetMouseButton(0))
        {
            m_bTouch = false;
            return;
        }
        else
        {
            if (!m_bTouch)
            {
                m_bTouch = true;
                m_TouchStartPoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                oriRotation = transCache.localRotation;
            }
        }
        Vector2 _deltaVec = new Vector2(Input.mousePosition.x - m_TouchStartPoint.x, Input.mousePosition.y - m_TouchStartPoint.y);
        if (_deltaVec != Vector2.zero)
        {
            rotateLogic(_deltaVec * -1);
        }

    }

    private void rotateLogic(Vector2 deltaVec)
    {
        // Lerp with t = 1 returns the target directly. Only horizontal movement counts, at half a
        // degree per pixel and negated by the caller: dragging 100 pixels right from a yaw of 0
        // gives -50 degrees.
        transCache.localRotation = Quaternion.Lerp(transCache.localRotation, Quaternion.Euler(new Vector3(0, deltaVec.x / 2 + oriRotation.eulerAngles.y, 0)), 1f);
    }

    public void Reset(Transform _trans)
    {
        transCache = _trans;
        // Each newly given model starts facing forward.
        transCache.localRotation = Quaternion.identity;
    }

}
