using UnityEngine;

/// <summary>
/// A monster beside or on the road, moving the way its MonsterAIType says: standing, walking toward
/// the runner, walking away, or crossing the road from side to side. The runner who reaches it
/// knocks it flying: it counts one to the run's MonsterKill, with the monster hit effect.
/// </summary>
public class RoadMonsterTypeBase : MonoBehaviour
{
    public float MoveSpeed = 2.0f;
    /// <summary>
    /// A crossing monster turns round this far from the middle of the road.
    /// </summary>
    public float CrossRange = 3.6f;

    private MonsterAIType aiType = MonsterAIType.STAND;
    private bool isPause = false;
    /// <summary>
    /// Side a crossing monster walks toward; 0 until it first moves, as it is placed after Init.
    /// </summary>
    private float crossDir = 0f;
    /// <summary>
    /// Seconds since it was knocked flying, or -1 while it is on the road.
    /// </summary>
    private float flyTime = -1f;

    public void Init(MonsterAIType _aiType)
    {
        aiType = _aiType;
        crossDir = 0f;
        flyTime = -1f;
        RoadSideMonsterManager.m_pIns.Regist(this);
    }

    public void Pause(bool _state)
    {
        isPause = _state;
    }

    void Update()
    {
        if (isPause)
        {
            return;
        }
        if (flyTime >= 0f)
        {
            // Up and away ahead of the runner for a second, then hidden until its road is recycled.
            transform.position += new Vector3(0, 8f, 12f) * Time.deltaTime;
            flyTime += Time.deltaTime;
            if (flyTime > 1f)
            {
                gameObject.SetActive(false);
            }
            return;
        }
        if (RoleControl.m_pIns != null && !RoleControl.m_pIns.m_bDead
            && Vector3.Distance(RoleControl.m_pIns.transform.position, transform.position) < 1f)
        {
            flyTime = 0f;
            RoleRunLogic.m_pIns.CurStatisticsInfo.MonsterKill += 1;
            RoleControl.m_pIns.CreateHitEffect(transform);
            return;
        }
        float step = MoveSpeed * Time.deltaTime;
        switch (aiType)
        {
            case MonsterAIType.WALK:
                transform.localPosition += new Vector3(0, 0, -step);
                break;
            case MonsterAIType.WALKBACK:
                transform.localPosition += new Vector3(0, 0, step);
                break;
            case MonsterAIType.CORSSROAD:
                // It starts toward the far side of the road from where it stands.
                if (crossDir == 0f)
                {
                    crossDir = transform.localPosition.x > 0 ? -1f : 1f;
                }
                transform.localPosition += new Vector3(crossDir * step, 0, 0);
                if (transform.localPosition.x * crossDir >= CrossRange)
                {
                    crossDir = -crossDir;
                }
                break;
            default:
                break;
        }
    }
}
