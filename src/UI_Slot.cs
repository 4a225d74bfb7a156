/*
 * Animates one reel of a slot machine by moving a column of items along its local y axis. In FAST
 * state it scrolls down at 1500 per second, adding HEIGHT_COLUME whenever it passes MIN_HEIGHT so
 * the column loops. StopAtItem switches to SLOW, which covers a computed distance in m_fSlowTime,
 * snaps to the item's position and calls UI_SlotMachine.EndSpin when m_bNotifyEnd is set.
 */
using UnityEngine;

public class SlotData
{
    public static float HEIGHT_ONE = 84.0f;
    public static float HEIGHT_COLUME = 504.0f;
    public static float MAX_HEIGHT = -38.0f;
    public static float MIN_HEIGHT = -458.0f;
    public static float TURN_HEIGHT = 46.0f;
    public static float MAX_SPEED = -1500.0f;
    public static float MIN_SPEED = 100.0f;
    public static float[] ITEM_POS = {-122, -206, -290, -374, -458, -38};
}

public class UI_Slot : MonoBehaviour {

    public float m_fSlowTime = 0.5f;

    public SLOT_STATE m_State = SLOT_STATE.STAY;

    public bool m_bNotifyEnd;

    float m_fSlowSpeed; //<speed*sec
    float m_fSlowTarget;

    float m_fTimer = 0;

    // Use this for initialization
    void Start () {
	}
	
    // Update is called once per frame
    void LateUpdate()
    {
        if (m_State == SLOT_STATE.STAY)
            return;

        if (this.transform.localPosition.y <= SlotData.MIN_HEIGHT)
        {
            MoveY(SlotData.HEIGHT_COLUME);
        }

        if(m_State == SLOT_STATE.FAST)
        {
            float yVal = SlotData.MAX_SPEED * Time.deltaTime;
            MoveY(yVal);
        }
        else if(m_State == SLOT_STATE.SLOW)
        {
            float deltaTime = Time.deltaTime;
            // The last step is clamped to the remaining time, so the total slow movement matches
            // the range set in StopAtItem before the snap.
            if (m_fTimer < Time.deltaTime)
                deltaTime = m_fTimer;
            MoveY(m_fSlowSpeed * deltaTime);

            m_fTimer -= Time.deltaTime;

            if (m_fTimer < 0)
            {
                m_fTimer = m_fSlowTime;
                SetY(m_fSlowTarget);
                m_State = SLOT_STATE.STAY;

                if (m_bNotifyEnd)
                {
                    UI_SlotMachine.m_pIns.EndSpin();
                }
            }
        }
        else
            return;
    }

    void MoveY(float yDelta)
    {
        Vector3 localPos = transform.localPosition;
        localPos.y += yDelta;
        transform.localPosition = localPos;
    }
    void SetY(float yValue)
    {
        Vector3 localPos = transform.localPosition;
        localPos.y = yValue;
        transform.localPosition = localPos;
    }

    public void SpinFast()
    {
        m_State = SLOT_STATE.FAST;
    }

    /// <summary>
    /// Maps height to an index: y = -290 gives (-290 + 38) / -84 = 3, which is then truncated and
    /// clamped to 0..5.
    /// </summary>
    public SLOT_ITEM GetSlotItem()
    {
        if (this.transform.localPosition.y <= SlotData.MIN_HEIGHT)
        {
            MoveY(SlotData.HEIGHT_COLUME);
        }
        float slotHeight = this.transform.localPosition.y - SlotData.MAX_HEIGHT;
        float slotIndex = slotHeight / -SlotData.HEIGHT_ONE;
        int slotItem = (int)slotIndex;
        slotItem = Mathf.Clamp((int)slotIndex, 0, 5 );
        return (SLOT_ITEM)slotItem;
    }

    public void StopAtItem(SLOT_ITEM item)
    {
        int itemIndex = (int)item;

        m_fSlowTarget = SlotData.ITEM_POS[itemIndex];
        // Gives the downward distance, including one wrap. From y = -200 to item 0 (-122), it is
        // -458 + 200 + (-122 - 46) = -426, so the speed is -852 per second over 0.5 s. The wrap at
        // -458 adds 504, and the reel ends at -122.
        float range = SlotData.MIN_HEIGHT - this.transform.localPosition.y + (m_fSlowTarget - SlotData.TURN_HEIGHT);

        m_fSlowSpeed = range / m_fSlowTime;
        m_State = SLOT_STATE.SLOW;

        m_fTimer = m_fSlowTime;
    }

    public void SetItemPos(SLOT_ITEM item)
    {
        int itemIndex = (int)item;

        m_fSlowTarget = SlotData.ITEM_POS[itemIndex];
        SetY(m_fSlowTarget);
    }

    public void SetState(SLOT_STATE state)
    {
        m_State = state;
    }
}
