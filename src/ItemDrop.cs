/*
 * Animates a dropped item and lets the player collect it. While visible, the item spins about the
 * up axis. When the player is less than 10 units above it, the item is picked up on contact, or in
 * the absorb state it is parented to the player and pulled toward it.
 */
using UnityEngine;

public class ItemDrop : MonoBehaviour {

	private float rotateSpeed = 180;
	private float angleY;
	private Quaternion baseRotate = Quaternion.identity ;
	private GameObject player;
	private bool activeState;
	private bool needRecycleState = false;
    private DropItemState state = DropItemState.Item_Wait;

	void Start ()
	{
		baseRotate = transform.localRotation;
		player = RoleControl.m_pIns.gameObject;
	}

    /// <summary>
    /// 设置掉落物品的状态
    /// </summary>
    /// <param name="_state"></param>
    public void SetState(DropItemState _state)
    {
        state = _state;
        if (state == DropItemState.Item_Sorb)
        {
            if (conditionY())
            {
                // Reparenting makes local coordinates relative to the player, which the absorb
                // movement relies on, and it marks the item for destruction once it goes off
                // screen.
                this.gameObject.transform.parent = player.transform;
                needRecycleState = true;
            }
        }
    }


	void LateUpdate () {
        if (!activeState) return;
		float deltaValue = rotateSpeed * Time.deltaTime;
		angleY += deltaValue;

		Quaternion quaternionY = Quaternion.AngleAxis(angleY, Vector3.up);

		transform.localRotation = quaternionY * baseRotate;

        if (conditionY())
        {
            //这么做要注意buff的持续时间不能大于掉落物的消失时间
            if (state == DropItemState.Item_Sorb)
            {
                Vector3 prePos = transform.localPosition;
                // (0,1,0) is one unit above the parent's origin, and each frame moves
                // COIN_SORB_SPEED times the frame time toward it.
                Vector3 heroPos = new Vector3(0,1,0);
                Vector3 des = heroPos - prePos;
                Vector3 dir = des.normalized;
                Vector3 newPos = transform.localPosition;
                newPos += dir * Time.deltaTime * Common.COIN_SORB_SPEED;
                transform.localPosition = newPos;
            }

            if (player != null)
            {
                // Absorbing items are picked within 2 units of a point half a unit above the
                // player; other items within 1.
                float distance = state == DropItemState.Item_Sorb ? 2 : 1;
                if (Vector3.Distance(player.transform.position + Vector3.up * 0.5f, transform.position) < distance)
                {
                    pick();
                }
            }
        }
	}

	private void pick()
	{
        if (!RoleControl.m_pIns.m_bDead)
        {
            SoundController.m_pIns.PlaySoundByName("Coins");

            GameObject getCoinEffObj = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_GET_COIN, transform.position, Quaternion.identity);
            if (getCoinEffObj != null)
            {
                getCoinEffObj.transform.parent = player.transform;
                getCoinEffObj.transform.localPosition = new Vector3(0, 1, 0);
                EffectFactory.m_pInstance.RecycleEffectObj(getCoinEffObj, 0.2f);
            }
        }
        // The item is destroyed even when the player is dead, just without the sound or effect.
        Destroy(this.gameObject);
    }

	public void SetAngle(float _angle)
	{
		// C# % keeps the sign, so 370 becomes 10 and -30 stays -30.
		angleY = _angle % 360;
	}

    //y的条件是玩家在怪物下方，这样才能吸收怪物
    private bool conditionY()
    {
        // A player at y 25 and an item at y 12 give 13, which fails; any player below the item
        // passes.
        return player.transform.position.y - this.gameObject.transform.position.y < 10;
    }

    //当渲染器不可见的时候调用
    void OnBecameInvisible()
    {
        activeState = false;
        if (needRecycleState)
        {
            needRecycleState = false;
            Destroy(gameObject);
        }
    }

    //当渲染器可见的时候调用
    void OnBecameVisible()
    {
        activeState = true;   
    }
}
