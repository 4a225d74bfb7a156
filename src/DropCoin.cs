using UnityEngine;

/// <summary>
/// A coin dropped by a chest monster or boss. It waits where it fell, or is pulled to the player
/// in the sorb state, and adds m_Value gold to the run when the player reaches it.
/// </summary>
public class DropCoin : MonoBehaviour
{
    public int m_Value = 1;

    private DropCoinState state = DropCoinState.Coin_Wait;

    /// <summary>
    /// Sent by SendMessage("SetState", ...) from the code that drops the coin.
    /// </summary>
    public void SetState(DropCoinState _state)
    {
        state = _state;
    }

    void Update()
    {
        if (RoleControl.m_pIns == null)
        {
            return;
        }
        // Measured from half a unit above the player's feet; pulling widens the reach to 2.
        Vector3 heroPos = RoleControl.m_pIns.transform.position + Vector3.up * 0.5f;
        if (state == DropCoinState.Coin_Sorb)
        {
            transform.position += (heroPos - transform.position).normalized * Time.deltaTime * Common.COIN_SORB_SPEED;
        }
        float distance = state == DropCoinState.Coin_Sorb ? 2 : 1;
        if (Vector3.Distance(heroPos, transform.position) < distance)
        {
            pick();
        }
    }

    private void pick()
    {
        if (!RoleControl.m_pIns.m_bDead)
        {
            RoleRunLogic.m_pIns.CurStatisticsInfo.Gold += m_Value;
            SoundController.m_pIns.PlaySoundByName("Coins");
        }
        Destroy(gameObject);
    }
}
