using UnityEngine;

/// <summary>
/// A coin dropped by a chest monster or boss. It waits where it fell and adds m_Value gold to the
/// run when the player comes within a unit of it.
/// </summary>
public class DropCoin : MonoBehaviour
{
    public int m_Value = 1;

    /// <summary>
    /// Sent by SendMessage("SetState", ...) from the code that drops the coin; it is only ever
    /// told to wait, which is what it does.
    /// </summary>
    public void SetState(DropCoinState _state)
    {
    }

    void Update()
    {
        if (RoleControl.m_pIns == null)
        {
            return;
        }
        // Measured from half a unit above the player's feet.
        Vector3 heroPos = RoleControl.m_pIns.transform.position + Vector3.up * 0.5f;
        if (Vector3.Distance(heroPos, transform.position) < 1)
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
