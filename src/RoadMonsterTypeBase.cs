using UnityEngine;

/// <summary>
/// A monster beside or on the road, moving the way its MonsterAIType says: standing, walking toward
/// the runner, walking away, or crossing the road from side to side.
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

    public void Init(MonsterAIType _aiType)
    {
        aiType = _aiType;
        crossDir = 0f;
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
