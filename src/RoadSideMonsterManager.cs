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
    /// A new run: the monsters of the last one are forgotten (their roads are recycled).
    /// </summary>
    public void Reset()
    {
        monsterLst.Clear();
    }
}
