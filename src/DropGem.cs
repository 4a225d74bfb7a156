using UnityEngine;

/// <summary>
/// A gem dropped by a chest monster or boss. It waits where it fell, or is pulled to the player
/// in the sorb state, and adds m_Value gems to the run when the player reaches it.
/// </summary>
public class DropGem : MonoBehaviour
{
    public int m_Value = 1;

    private DropGemState state = DropGemState.Gem_Wait;

    /// <summary>
    /// Sent by SendMessage("SetState", ...) from the code that drops the gem.
    /// </summary>
    public void SetState(DropGemState _state)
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
        if (state == DropGemState.Gem_Sorb)
        {
            transform.position += (heroPos - transform.position).normalized * Time.deltaTime * Common.COIN_SORB_SPEED;
        }
        float distance = state == DropGemState.Gem_Sorb ? 2 : 1;
        if (Vector3.Distance(heroPos, transform.position) < distance)
        {
            pick();
        }
    }

    private void pick()
    {
        if (!RoleControl.m_pIns.m_bDead)
        {
            RoleRunLogic.m_pIns.CurStatisticsInfo.Gem += m_Value;
            SoundController.m_pIns.PlaySoundByName("GetProp");
        }
        Destroy(gameObject);
    }
}
