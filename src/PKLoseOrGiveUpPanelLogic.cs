using UnityEngine;

/// <summary>
/// The end of a lost or given-up tournament: the awards for the turn reached, which are paid
/// when the panel is left, beside the awards for winning that turn and the champion's.
/// </summary>
public class PKLoseOrGiveUpPanelLogic : BaseWin
{
    public static PKLoseOrGiveUpPanelLogic m_pIns = null;

    public UILabel TitleTxt;
    public UISprite[] AwardIcon;
    public UILabel[] AwardTxt;
    public UISprite[] NextAwardIcon;
    public UILabel[] NextAwardTxt;
    public UISprite[] ChampionAwardIcon;
    public UILabel[] ChampionAwardTxt;

    private string[] awards;
    private bool accepted = true;

    void Awake()
    {
        m_pIns = this;
    }

    /// <summary>
    /// Each award list holds "ChipType:count" entries or empty ones, at least as many as icons.
    /// </summary>
    public void InitShow(bool _isLose, string[] _awards, string[] _nextAwards, string[] _championAwards)
    {
        awards = _awards;
        accepted = false;

        TitleTxt.SetText(_isLose ? "很遗憾，你输掉了比赛！" : "你放弃了这次比赛！");
        showAwards(AwardIcon, AwardTxt, _awards);
        showAwards(NextAwardIcon, NextAwardTxt, _nextAwards);
        showAwards(ChampionAwardIcon, ChampionAwardTxt, _championAwards);
        SoundController.m_pIns.PlaySoundByName("PK_Lose");
    }

    private void showAwards(UISprite[] _icons, UILabel[] _txts, string[] _awards)
    {
        for (int i = 0; i < _icons.Length; i++)
        {
            _icons[i].gameObject.SetActive(_awards[i] != string.Empty);
            if (_awards[i] == string.Empty)
            {
                continue;
            }
            string[] _typeAndNum = _awards[i].Split(':');
            MailAwardIconTools.m_pIns.SetSprite(ref _icons[i], _typeAndNum[0].Convert2EnumType<ChipType>(), ATTACHICON_TYPE.MAIN);
            _txts[i].SetText("x" + _typeAndNum[1]);
        }
    }

    /// <summary>
    /// Pays the awards once and closes the tournament.
    /// </summary>
    public void AcceptAward()
    {
        if (accepted)
        {
            return;
        }
        accepted = true;

        PKLogic.m_pIns.AcceptAwards(awards);
        PKEntrancePanelLogic.m_pIns.RoomInfo[PKLogic.m_pIns.PKProgressInfoObj.CurModelID - 1].CloseThisModel();
        PKLogic.m_pIns.PKProgressInfoObj.SetFinish();
        PKLogic.m_pIns.PKHistoryInfo.ClearHistoryRecord();
    }

    public void Invoke_OK()
    {
        UILogic.m_pIns.BringLastPanelIn();
    }
}
