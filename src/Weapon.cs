/*
 * Throwable weapon that sits in a hero's hand as a kinematic trigger and becomes a physics
 * projectile when thrown. Init attaches it under a parent and stores its damage. ThrowAway
 * detaches it and pushes it along ForceDirect scaled by game speed. Reset returns it to the
 * kinematic, effect-off state used by the pool. OnCollisionEnter uses the hit object's tag to
 * decide whether to damage a boss, chest monster, boss weapon or PK rival, or to vanish on
 * obstacles.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(BoxCollider))]
public class Weapon : MonoBehaviour
{
    public WeaponType WeaponType;
    public GameObject WeaponSpecialEffect;
    public Vector3 ForceDirect = new Vector3(0, 0, 10f);
    public float ForceValue = 200f;

	public float Attack
	{
		get;
		private set;
	}

    public virtual void ThrowAway(object param = null)
    {
        gameObject.SetActive(true);

        WeaponSpecialEffect.SetActive(true);

        // Position is zeroed while the weapon is still parented, so after detaching it starts at
        // its holder's origin in world space.
        transform.localPosition = Vector3.zero;
        transform.parent = null;

        transform.localRotation = Quaternion.identity;
        transform.rigidbody.isKinematic = false;

        transform.rigidbody.velocity = Vector3.zero;
        // With the defaults the force is (0, 0, 10) * speed * 180, which is 1800 times the game
        // speed along z.
        transform.rigidbody.AddForce(ForceDirect * (SpeedManager.m_pIns.speed * (ForceValue - 20)));
        transform.collider.isTrigger = false;
    }

    public virtual void Init(Transform _parentTrans, float _attack)
    {
        // Reset detaches the weapon and turns off the effect first. The weapon is then re-parented
        // and made a kinematic trigger, so it follows the hand without physics.
        Reset();
        gameObject.SetActive(true);

        transform.parent = _parentTrans;

        transform.localPosition = Vector3.zero;
        transform.localEulerAngles=Vector3.zero;
        transform.rigidbody.isKinematic=true;
        transform.collider.isTrigger=true;
        Attack = _attack; 
    }

    public virtual void Reset()
    {
        transform.parent = null;
        transform.rigidbody.isKinematic=true;   
        transform.collider.isTrigger=true; 
        WeaponSpecialEffect.SetActive(false);
    }

    public virtual void OnCollisionEnter(Collision collisionInfo)
    {
        if (RoleControl.tagHitHpMap.ContainsKey(collisionInfo.transform.tag)
            || collisionInfo.transform.tag.StartsWith(CommonStr.Instance.BridgeStr)
            || collisionInfo.transform.tag.StartsWith(CommonStr.Instance.CarStr)
            || collisionInfo.transform.tag.StartsWith(CommonStr.Instance.FlowerCarStr)
	    )
        {
            GameObject anim = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_HIT_OBSTACLE, collider.transform.position + new Vector3(0, 0, -0.5f), Quaternion.identity);
            Destroy(anim, 1f);

            gameObject.SetActive(false);
        }
        else if (collisionInfo.transform.CompareTag(CommonStr.Instance.DeathStr))
        {
            BossLogicManager.m_pIns.CurBossLogic.BeAttack((int)Attack);
            gameObject.SetActive(false);
        }
        else if (collisionInfo.transform.CompareTag(CommonStr.Instance.Monster))
        {
            ChestMonsterLogicManager.m_pIns.CurChestMonsterLogic.BeAttack((int)Attack);
            gameObject.SetActive(false);
        }
        else if (collisionInfo.collider.CompareTag(CommonStr.Instance.BossWeaponStr))
        {
            collisionInfo.transform.GetComponent<BossWeapon>().BeHit(0);
            gameObject.SetActive(false);
        }
        else if (collisionInfo.collider.CompareTag(CommonStr.Instance.PlayerStr))
        {
            // Disabling and re-enabling the collider restarts its contacts with the player.
            collider.enabled=false;
            collider.enabled=true;
        }
        else if (collisionInfo.collider.CompareTag(CommonStr.Instance.RivalStr))
        {
            Physics.IgnoreCollision(collider, collisionInfo.collider);

            PKControl pkcontrol = (PKControl)collisionInfo.gameObject.GetComponent(typeof(PKControl)) as PKControl;
            // Rival damage is a fifth of Attack, varied by 0.8 to 1.2, truncated, plus 3: Attack
            // 50 gives 8 to 12, so 11 to 15.
            pkcontrol.BeAttack((int)(Attack/5*Random.Range(0.8f, 1.2f)) + 3);

            GameObject anim = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_HIT_OBSTACLE,  transform.position + new Vector3(0, 0, -0.5f), Quaternion.identity);
            Destroy(anim, 1f);

            gameObject.SetActive(false);
        }
        else if (collisionInfo.transform.tag.StartsWith("TriggerEnter"))
        {
            gameObject.SetActive(false);
        }
        else if (collisionInfo.transform.CompareTag(CommonStr.Instance.BounceTrickStr)
	         || collisionInfo.transform.CompareTag(CommonStr.Instance.AccelerateTrickStr)
	         || collisionInfo.transform.CompareTag(CommonStr.Instance.DecelerateTrickStr))
        {
            // Trick pads are ignored, so the weapon passes over them.
            Physics.IgnoreCollision(collisionInfo.collider, collider);   
        }
    }
}
