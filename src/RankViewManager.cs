using UnityEngine;

/// <summary>
/// The grand-prix list of CurRankPanel, one RankViewItem a player.
/// </summary>
public class RankViewManager : ViewManager<RankItem, RankViewItem>
{
    public static RankViewManager m_pIns = null;

    private void Awake()
    {
        m_pIns = this;
    }
}
