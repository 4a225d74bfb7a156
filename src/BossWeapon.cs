using UnityEngine;

/// <summary>
/// A bomb a boss throws (tagged BossWeapon). It flies in an arc from the boss to the drop point
/// marked on the road, lies there LifeOnGround seconds and blows up. Running into it hurts the runner
/// HurtValue (RoleControl.OnControllerColliderHit) and, like a hit from the runner's weapon, sets it
/// off at once.
/// </summary>
public class BossWeapon : MonoBehaviour
{
    public int HurtValue = 20;
    public float FlyTime = 1.0f;
    public float FlyHeight = 3.0f;
    public float LifeOnGround = 1.5f;

    private Vector3 startPos;
    private Vector3 destPos;
    private float timer = -1f;
    private GameObject dropTipAnimObj;

    public void PlayThrowAnim(Vector3 _startPos, Vector3 _destPos)
    {
        startPos = _startPos;
        destPos = _destPos;
        timer = 0f;
        transform.position = startPos;
    }

    /// <summary>
    /// The drop-point marker goes with the bomb.
    /// </summary>
    public void BindDropTipAnimObj(GameObject _animObj)
    {
        dropTipAnimObj = _animObj;
    }

    /// <summary>
    /// Whatever the damage, a hit sets the bomb off.
    /// </summary>
    public void BeHit(int _damage)
    {
        explode(EFFECT_TYPE.EFFECT_BOMB_BEHIT);
    }

    void Update()
    {
        if (timer < 0f || GameUIController.m_pIns.m_PauseGame)
        {
            return;
        }
        timer += Time.deltaTime;
        if (timer < FlyTime)
        {
            float t = timer / FlyTime;
            Vector3 pos = Vector3.Lerp(startPos, destPos, t);
            pos.y += Mathf.Sin(t * 180f * Mathf.Deg2Rad) * FlyHeight;
            transform.position = pos;
        }
        else if (timer < FlyTime + LifeOnGround)
        {
            transform.position = destPos;
        }
        else
        {
            explode(EFFECT_TYPE.EFFECT_BOMB_EXPLODE);
        }
    }

    private void explode(EFFECT_TYPE _effectType)
    {
        GameObject effect = EffectFactory.m_pInstance.CreateEffect(_effectType, transform.position, Quaternion.identity);
        Destroy(effect, 1f);
        SoundController.m_pIns.PlaySoundByName("Destroy");
        if (null != dropTipAnimObj)
        {
            Destroy(dropTipAnimObj);
        }
        timer = -1f;
        Destroy(gameObject);
    }
}
