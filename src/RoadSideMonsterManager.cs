using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the roadside monsters of the current run, so they stop with the game's pause.
/// </summary>
public class RoadSideMonsterManager : MonoBehaviour
{
    public static RoadSideMonsterManager m_pIns = null;

    private IList<RoadMonsterTypeBase> monsterLst = new List<RoadMonsterTypeBase>();
    private bool isPause = false;

    void Awake()
    {
        m_pIns = this;
    }

    /// <summary>
    /// A monster placed on a road joins the run, paused if the game is.
    /// </summary>
    public void Regist(RoadMonsterTypeBase _monster)
    {
        if (!monsterLst.Contains(_monster))
        {
            monsterLst.Add(_monster);
        }
        _monster.Pause(isPause);
    }

    public void Pause(bool _state)
    {
        isPause = _state;
        for (int i = 0; i < monsterLst.Count; i++)
        {
            if (null != monsterLst[i])
            {
                monsterLst[i].Pause(_state);
            }
        }
    }

    /// <summary>
    /// A new run: the monsters of the last one, whose roads are recycled, are forgotten; those of
    /// the new run's first roads, placed just before, stay (and go on with the game's pause).
    /// </summary>
    public void Reset()
    {
        for (int i = monsterLst.Count - 1; i >= 0; i--)
        {
            if (null == monsterLst[i] || !monsterLst[i].gameObject.activeInHierarchy)
            {
                monsterLst.RemoveAt(i);
            }
        }
    }
}
