/*
 * View manager for rank rule items that keeps the most recently awakened instance as its static
 * m_pIns.
 */
using UnityEngine;

public class RankRuleViewManager : ViewManager<RankItem, RankViewItem>
{
    public static RankRuleViewManager m_pIns = null;

    void Awake()
    {
        m_pIns = this;
    }

}
