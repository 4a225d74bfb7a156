using UnityEngine;

/// <summary>
/// Shown over the grand-prix list when a run lifted the player's place.
/// </summary>
public class RankUpPanel : BaseWin
{
    public static RankUpPanel m_pIns = null;

    [SerializeField]
    private UILabel preRankTxt;
    [SerializeField]
    private UILabel curRankTxt;

    private void Awake()
    {
        m_pIns = this;
    }

    /// <summary>
    /// _preRank 0: the player was not on the list before.
    /// </summary>
    public void Show(int _preRank, int _curRank)
    {
        preRankTxt.SetText(_preRank == 0 ? "未上榜" : "第" + _preRank + "名");
        curRankTxt.SetText("第" + _curRank + "名");
        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }

    public void Invoke_Return()
    {
        UILogic.m_pIns.BringLastPanelIn();
    }
}
