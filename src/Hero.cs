/*
 * Base hero component that equips and throws weapons. Attack asks CreateWeapon for a pooled weapon
 * matching the hero type and current suit. It throws the weapon only if RoleControl still has
 * attacks left, and in every case hands it to WeaponManager for collection two seconds later.
 * After a throw, continueAttack2 is invoked once RoleControl.AttackSpace has passed.
 */
using System.Collections.Generic;
using UnityEngine;


public class Hero : MonoBehaviour
{
    public int HeroType;

    public GameObject ShoeRoot;
    public List<WeaponType> WeaponTypeLst;

    protected Weapon weapon;
    public GameObject WeaponRoot;
    public GameObject Wing;

    /// <summary>
    /// Indexed by the current hero type minus one, so hero types 1 to 8 map onto these eight attack
    /// sounds.
    /// </summary>
    static string[] WeaponSoundName = { "Attack Son", "Attack Son", "Attack Mum", "Attack Mianhuatang", "Attack Xiaoming", "Attack Mianhuatang", "Attack Son", "Attack Son" };

    //用Enable表示复用的new出来的对象是否初始化过
    public virtual void OnEnable()
    {

    }

    public virtual Weapon CreateWeapon(float _attack = 1, bool _attack1 = false)
    {
        Weapon weapon1;
        // A weapon still under the root is reset and hidden before the new one is fetched.
        if ((weapon1 = WeaponRoot.GetComponentInChildren<Weapon>()) != null)
        {
            weapon1.Reset();
            weapon1.gameObject.SetActive(false);
        }
        int curHeroSuitIndex = Singleton<ChangeSuitManager>.Instance.ThisRoleNowSuitIndex(HeroType);
        // Weapon types are laid out in blocks of eight per suit: hero type 3 in suit 2 gives 3 - 1
        // + 8 * 1 = 10.
        Weapon newWeapon = WeaponManager.m_pIns.GetWeapon((WeaponType)(HeroType - 1 + 8 * (curHeroSuitIndex-1)));
        newWeapon.Init(WeaponRoot.transform, _attack);

        return newWeapon;
    }

    public virtual void Attack(float _attack = 1, bool _attack1=false)
    {

        weapon = CreateWeapon(_attack, _attack1);
        if (weapon == null)
        {
            Debug.LogError("weapon is null !!!!");
        }
        if (RoleControl.m_pIns.CurAttackNum > 0)
        {
            throwAway();
        }
        WeaponManager.m_pIns.CollectWeapon(weapon, 2);       
    }

    void throwAway()
    {
        ThrowAwayWeapon();
        RoleControl.m_pIns.HaveWeaponInHand = false;
        int heoType = GameRunningData.m_pIns.CurHeroType;
        SoundController.m_pIns.PlaySoundByName(WeaponSoundName[heoType - 1]);
        //等待前摇后摇结束后赋值
        Invoke("continueAttack2", RoleControl.m_pIns.AttackSpace);
    }

    void continueAttack2()
    {
        RoleControl.m_pIns.ContinueAttack2();
    }

    public void ThrowAwayWeapon()
    {
        weapon.ThrowAway(null);
    }

    /// <summary>
    /// 武器.立即回收（武器回收时，需把特效关闭）
    /// </summary>
    public void immediatelyCollect()
    {
        if (weapon != null)
        {
            weapon.Reset();
            weapon.gameObject.SetActive(false);
        }
    }

    public void ShowHeroWing()
    {
        Wing.SetActive(true);
    }

    public void HideHeroWing()
    {
        Wing.SetActive(false);
    }

}
