/*
 * Shows the prize won from a wheel draw. A multi-item prize appears as one box with count x1; any
 * other prize is parsed for its chip type and count. InitCurLotteryView must run before
 * Invoke_GotoMail, which forwards to that view.
 */
using UnityEngine;
using System;

public class PKLotteryWinTip : MonoBehaviour 
{
    #region Instance Filed
    [SerializeField]
    UISprite awardSpr;
    [SerializeField]
    UILabel awardNameTxt;
    [SerializeField]
    UILabel awardCountTxt;
    #endregion

    #region Instance Filed
    PKLotteryView lotteryView;
    #endregion

    #region Instance Method

    public void InitShow(WheelAward _wheelAward)
    {
        gameObject.SetActive(true);
        if (_wheelAward.IsMultiAward)
        {
            MailAwardIconTools.m_pIns.ShowBoxIcon(ref awardSpr, ATTACHICON_TYPE.PK_AWARD); 
            awardNameTxt.SetText("宝箱");
            awardCountTxt.SetText("x1");

        }
        else
        {
            // AwardContent is read as "type:count". For example, "3:5" gives chip type 3 and the
            // label "x5". A missing colon, or a non-numeric type, makes the index or int.Parse
            // throw.
            string[] tmpStr = _wheelAward.AwardContent.Split(':');
            ChipType chipType = (ChipType)(int.Parse(tmpStr[0]));
            MailAwardIconTools.m_pIns.SetSprite(ref awardSpr, chipType, ATTACHICON_TYPE.PK_AWARD); 
            awardNameTxt.SetText(EnumTool.GetDesc(chipType));
            awardCountTxt.SetText("x" + tmpStr[1]);
        }
    }

    public void Invoke_ClosePop()
    {
        gameObject.SetActive(false);
    }

    public void Invoke_GotoMail()
    {
        lotteryView.Invoke_GotoMail();
    }

    public void InitCurLotteryView(PKLotteryView _lotteryView)
    {
        lotteryView = _lotteryView;
    }
    #endregion
}
