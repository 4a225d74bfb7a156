/*
 * Shows ClientRankLogic's current or last-season grand-prix list through RankViewManager, with the
 * player's own place for the current season. The start button appears only on the current list
 * while BInActivity holds, and a pending rank rise opens RankUpPanel once. Each panel opened from
 * here pushes RANKLST_PANEL before showing its content.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The grand-prix panel (Panel/CurRankPanel): the current or last season's list, the player's
/// place, the start of a grand-prix run, the rules, a player's detail and the rank-up notice.
/// </summary>
public class RankPanel : BaseWin
{
    /// <summary>
    /// Set in Awake; RankViewItem reaches the panel through it to open a player's detail.
    /// </summary>
    public static RankPanel m_pIns = null;

    [SerializeField]
    private UILabel seasonTxt;
    [SerializeField]
    private UILabel myRankTxt;
    [SerializeField]
    private GameObject startBtn;
    [SerializeField]
    private GameObject curTitle;
    [SerializeField]
    private GameObject lastTitle;

    private void Awake()
    {
        m_pIns = this;
    }

    /// <summary>
    /// Empties the panel while the list is being fetched.
    /// </summary>
    public void PreSet()
    {
        myRankTxt.SetText(string.Empty);
        startBtn.SetActive(false);
        // An empty list clears the rows until the fetched list is shown.
        RankViewManager.m_pIns.ShowMailInfo(new List<RankItem>());
    }

    public void Invoke_ShowCurRankLst()
    {
        ClientRankLogic _logic = Singleton<ClientRankLogic>.Instance;
        show(_logic.CurRankLst, true);
        // A null MyRank means the player is not on the list, shown as 未上榜.
        myRankTxt.SetText(_logic.MyRank == null ? "未上榜" : "第" + _logic.MyRank.Rank + "名  " + _logic.MyRank.Score);

        if (_logic.RankRise)
        {
            // Cleared before the notice opens, so each rise is announced once.
            _logic.RankRise = false;
            UILogic.m_pIns.RegistPanel(PANEL_NAME.RANKUP_PANEL, "RankUpPanel");
            UILogic.m_pIns.BringIn(PANEL_NAME.RANKUP_PANEL);
            // Pushed after RankUpPanel is brought in, so this panel sits under the notice on the
            // panel stack.
            UILogic.m_pIns.PushPanel(PANEL_NAME.RANKLST_PANEL);
            // RankUpPanel reads a PreRank of 0 as not listed before.
            RankUpPanel.m_pIns.Show(_logic.PreRank, _logic.MyRank.Rank);
        }
    }

    public void Invoke_ShowLastRankLst()
    {
        show(Singleton<ClientRankLogic>.Instance.LastRankLst, false);
        // The last season shows no own place.
        myRankTxt.SetText(string.Empty);
    }

    private void show(IList<RankItem> _lst, bool _isCur)
    {
        seasonTxt.SetText(Singleton<ClientRankLogic>.Instance.SeasonName);
        curTitle.SetActive(_isCur);
        lastTitle.SetActive(!_isCur);
        startBtn.SetActive(_isCur && Singleton<ClientRankLogic>.Instance.BInActivity);
        RankViewManager.m_pIns.ShowMailInfo(_lst);
        RankViewManager.m_pIns.RefreshShow();
    }

    /// <summary>
    /// A grand-prix run starts from the hero choice.
    /// </summary>
    public void Invoke_StartRankGame()
    {
        // BInActivity is checked again at click time, since the button's state was set when the
        // list was shown.
        if (!Singleton<ClientRankLogic>.Instance.BInActivity) return;

        PrixLogic.Instance.EnterRankModel();
        UILogic.m_pIns.BringIn(PANEL_NAME.CHARACTER_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.RANKLST_PANEL);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_ShowRule()
    {
        UILogic.m_pIns.RegistPanel(PANEL_NAME.CURRANKRULE_PANEL, "CurRankRulePanel");
        UILogic.m_pIns.BringIn(PANEL_NAME.CURRANKRULE_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.RANKLST_PANEL);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void ShowDetail(RankItem _item)
    {
        UILogic.m_pIns.RegistPanel(PANEL_NAME.RANKDETAIL_PANEL, "RankDetailPanel");
        UILogic.m_pIns.BringIn(PANEL_NAME.RANKDETAIL_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.RANKLST_PANEL);
        Panel.RankDetailPanel.m_pIns.Show(_item);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_Return()
    {
        UILogic.m_pIns.BringLastPanelIn();
    }
}
