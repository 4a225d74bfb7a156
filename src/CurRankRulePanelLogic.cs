/*
 * Returns to the previous panel, then refreshes the rank view's display.
 */
using UnityEngine;

public class CurRankRulePanelLogic : BaseWin
{
    public CurRankRulePanelLogic()
    {
    }

    public void Invoke_Return() 
    {
        UILogic.m_pIns.BringLastPanelIn();
        RankViewManager.m_pIns.RefreshShow();
    } 
}
