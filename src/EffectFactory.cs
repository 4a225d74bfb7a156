using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Makes the particle effects by EFFECT_TYPE from EffectPrefabLst (indexed by the type's value) and
/// keeps recycled ones for reuse. A type with no prefab gives an empty object of its name, so callers
/// can place and destroy it like any effect.
/// </summary>
public class EffectFactory : MonoBehaviour
{
    public static EffectFactory m_pInstance = null;

    public List<GameObject> EffectPrefabLst;

    private IDictionary<string, List<GameObject>> recycleMap = new Dictionary<string, List<GameObject>>();

    void Awake()
    {
        m_pInstance = this;
    }

    public GameObject CreateEffect(EFFECT_TYPE _type)
    {
        return CreateEffect(_type, Vector3.zero, Quaternion.identity);
    }

    public GameObject CreateEffect(EFFECT_TYPE _type, Vector3 _pos, Quaternion _rot)
    {
        string effectName = _type.ToString();
        GameObject effect = takeRecycled(effectName);
        if (null == effect)
        {
            int index = (int)_type;
            if (index < EffectPrefabLst.Count && null != EffectPrefabLst[index])
            {
                effect = (GameObject)Instantiate(EffectPrefabLst[index], _pos, _rot);
            }
            else
            {
                effect = new GameObject(effectName);
            }
            // Named after its type, which is how RecycleEffectObj files it.
            effect.name = effectName;
        }
        effect.SetActive(true);
        effect.transform.position = _pos;
        effect.transform.rotation = _rot;
        return effect;
    }

    /// <summary>
    /// After _delay seconds the effect is hidden and kept for the next CreateEffect of its type,
    /// unless something destroyed it meanwhile.
    /// </summary>
    public void RecycleEffectObj(GameObject _effect, float _delay)
    {
        StartCoroutine(recycle(_effect, _delay));
    }

    private IEnumerator recycle(GameObject _effect, float _delay)
    {
        yield return new WaitForSeconds(_delay);
        if (_effect == null)
        {
            yield break;
        }
        _effect.SetActive(false);
        _effect.transform.parent = transform;
        List<GameObject> lst;
        if (!recycleMap.TryGetValue(_effect.name, out lst))
        {
            lst = new List<GameObject>();
            recycleMap.Add(_effect.name, lst);
        }
        lst.Add(_effect);
    }

    private GameObject takeRecycled(string _effectName)
    {
        List<GameObject> lst;
        if (!recycleMap.TryGetValue(_effectName, out lst))
        {
            return null;
        }
        while (lst.Count > 0)
        {
            GameObject effect = lst[lst.Count - 1];
            lst.RemoveAt(lst.Count - 1);
            if (effect != null)
            {
                effect.transform.parent = null;
                return effect;
            }
        }
        return null;
    }
}
