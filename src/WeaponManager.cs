/*
 * Per-type pool of weapon objects that survives scene loads. GetWeapon takes the first pooled
 * weapon of the requested type, or instantiates the PrefabLst entry at that type's integer value.
 * CollectWeapon returns a weapon to its type's list and deactivates it. The delayed variant leaves
 * the weapon as it is until the delay ends, then resets it.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

class WeaponManager : MonoBehaviour
{
    public List<GameObject> PrefabLst;

    IDictionary<WeaponType, IList<Weapon>> weaponMap;

    public static WeaponManager m_pIns = null;
    void Awake()
    {
        m_pIns = this;
        GameObject.DontDestroyOnLoad(this.gameObject);
    }
    void Start()
    {
        init();
    }

    void init()
    {
        // The map is only created in Start, so GetWeapon and CollectWeapon must not be called
        // before it.
        weaponMap = new Dictionary<WeaponType, IList<Weapon>>();
    }

    public Weapon GetWeapon(WeaponType _weaponType)
    {
        GameObject weaponPrefab = PrefabLst[(int)_weaponType];
        Weapon weapon = null;

        if (weaponMap.ContainsKey(_weaponType) && weaponMap[_weaponType] != null && weaponMap[_weaponType].Count > 0)
        {
            weapon = weaponMap[_weaponType][0];
            weaponMap[_weaponType].RemoveAt(0);
        }

        if (weapon == null)
        {
            GameObject weaponObj = GameObject.Instantiate(weaponPrefab,Vector3.zero,weaponPrefab.transform.localRotation) as GameObject;
            weapon = weaponObj.GetComponent<Weapon>();
        }
        return weapon;
    }

    public void CollectWeapon(Weapon _weapon)
    {
        if (!weaponMap.ContainsKey(_weapon.WeaponType))
        {
            IList<Weapon> weaponLst = new List<Weapon>();
            weaponLst.Add(_weapon);
            weaponMap.Add(_weapon.WeaponType, weaponLst);
        }
        else
        {
            weaponMap[_weapon.WeaponType].Add(_weapon);
        }
        _weapon.gameObject.SetActive(false);
    } 

    //延迟回收
    IEnumerator delayCollect(Weapon _weapon, float _timeDelay)
    {
        yield return new WaitForSeconds(_timeDelay);
        // Reset runs before pooling, so a collected weapon is detached and its effect is off.
        _weapon.Reset();
        CollectWeapon(_weapon);
    }

    public void CollectWeapon(Weapon _weapon, float _timeDelay)
    {
        StartCoroutine(delayCollect(_weapon, _timeDelay));
    }
}
