using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The question panel: the rules with today's answer chances, a round of questions with four
/// options each, and the round's result with its chips. Out of chances, more can be bought with
/// gems (or, short of gems, after buying gems).
/// </summary>
public class QuestionPanelLogic : BaseWin
{
    public static QuestionPanelLogic m_pIns = null;

    /// <summary> One object a state, in QuestionState order (REGULATION, ANSWER, FINISH). </summary>
    public GameObject[] QuestionStateObj;
    public UILabel RemainChanceTxt;

    public UILabel QuestionTxt;
    public UILabel QuestionIndexTxt;
    /// <summary> Options A to D, and their right and wrong marks. </summary>
    public UILabel[] OptionTxt;
    public GameObject[] RightObj;
    public GameObject[] WrongObj;

    public UILabel ResultTxt;
    public UISprite AwardIcon;
    public UILabel AwardTxt;

    /// <summary> More chances cost gems. </summary>
    private static readonly CurrencyTypeValuePair moreChancePrice = new CurrencyTypeValuePair(CURRENCY_TYPE.GEM, 10);
    private const int MORE_CHANCE_COUNT = 5;

    /// <summary>
    /// Set while gems are being bought for more chances; the purchase then buys them.
    /// </summary>
    public bool BuyQuesChance;

    public QuestionState CurQuestionState { get; private set; }

    private bool canChoose = false;
    private MoreAnswerChanceTip _moreAnswerChanceTipObj;
    private NoAnswerChanceTip _noAnswerChanceTipObj;

    void Awake()
    {
        m_pIns = this;
        CurQuestionState = QuestionState.REGULATION;
    }

    MoreAnswerChanceTip moreAnswerChanceTipObj
    {
        get
        {
            if (null == _moreAnswerChanceTipObj)
            {
                _moreAnswerChanceTipObj = PopPackageLogic.m_pIns.RegistTip<MoreAnswerChanceTip>("MoreAnswerChanceTip");
            }
            return _moreAnswerChanceTipObj;
        }
    }

    NoAnswerChanceTip noAnswerChanceTipObj
    {
        get
        {
            if (null == _noAnswerChanceTipObj)
            {
                _noAnswerChanceTipObj = PopPackageLogic.m_pIns.RegistTip<NoAnswerChanceTip>("NoAnswerChanceTip");
            }
            return _noAnswerChanceTipObj;
        }
    }

    public void ChangeQuestionStateShow(QuestionState _state)
    {
        for (int i = 0; i < QuestionStateObj.Length; i++)
        {
            QuestionStateObj[i].SetActive(i == (int)_state - 1);
        }
        CurQuestionState = _state;
    }

    public void UpdateRemainChance()
    {
        RemainChanceTxt.SetText(GamePlayerPrefsData.Instance.TodayAnswerChance);
    }

    #region answering
    /// <summary>
    /// Starts a round with one of today's chances, or offers more chances when none is left.
    /// </summary>
    public void Invoke_StartAnswer()
    {
        SoundController.m_pIns.PlaySoundByName("Button");
        if (!QuestionLogic.Instance.StartRound())
        {
            moreAnswerChanceTipObj.Show(GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue);
            return;
        }
        UpdateRemainChance();
        ChangeQuestionStateShow(QuestionState.ANSWER);
        showQuestion();
    }

    private void showQuestion()
    {
        Question _question = QuestionLogic.Instance.CurQuestion;
        QuestionTxt.SetText(_question.QContent);
        QuestionIndexTxt.SetText("第" + (QuestionLogic.Instance.CurIndex + 1) + "/" + QuestionLogic.Instance.CurQuestionLst.Count + "题");
        for (int i = 0; i < OptionTxt.Length; i++)
        {
            OptionTxt[i].SetText(_question.QOptionInfo[i]);
            RightObj[i].SetActive(false);
            WrongObj[i].SetActive(false);
        }
        canChoose = true;
    }

    public void Invoke_ChoiceA()
    {
        choose(0);
    }

    public void Invoke_ChoiceB()
    {
        choose(1);
    }

    public void Invoke_ChoiceC()
    {
        choose(2);
    }

    public void Invoke_ChoiceD()
    {
        choose(3);
    }

    /// <summary>
    /// Only the first choice counts; a wrong one also marks the right option. The next question
    /// follows after a second.
    /// </summary>
    private void choose(int _option)
    {
        if (!canChoose)
        {
            return;
        }
        canChoose = false;

        if (QuestionLogic.Instance.Answer(_option))
        {
            RightObj[_option].SetActive(true);
            SoundController.m_pIns.PlaySoundByName("Crecct");
        }
        else
        {
            WrongObj[_option].SetActive(true);
            RightObj[QuestionLogic.Instance.CurQuestion.QAnswerIndex].SetActive(true);
            SoundController.m_pIns.PlaySoundByName("Wrong");
        }
        Invoke("nextQuestion", 1f);
    }

    private void nextQuestion()
    {
        if (QuestionLogic.Instance.NextQuestion())
        {
            showQuestion();
            return;
        }

        int _rightCount = QuestionLogic.Instance.RightCount;
        KeyValuePair<ChipType, int> _award = QuestionLogic.Instance.AcceptRoundAward();
        ChangeQuestionStateShow(QuestionState.FINISH);
        ResultTxt.SetText("答对" + _rightCount + "题");
        AwardIcon.gameObject.SetActive(_award.Value > 0);
        if (_award.Value > 0)
        {
            MailAwardIconTools.m_pIns.SetSprite(ref AwardIcon, _award.Key, ATTACHICON_TYPE.MAIN);
        }
        AwardTxt.SetText(_award.Value > 0 ? EnumTool.GetDesc(_award.Key) + " x" + _award.Value : "没有获得奖励");
        UpdateRemainChance();

        if (GamePlayerPrefsData.Instance.TodayAnswerChance <= 0)
        {
            noAnswerChanceTipObj.Show();
        }
    }

    /// <summary>
    /// Back while answering ends the round: the right answers so far are paid.
    /// </summary>
    public void Invoke_ReturnYesForUILogic()
    {
        CancelInvoke("nextQuestion");
        canChoose = false;
        QuestionLogic.Instance.AcceptRoundAward();
        ChangeQuestionStateShow(QuestionState.REGULATION);
    }

    public void Invoke_Return()
    {
        UILogic.m_pIns.BringLastPanelIn();
    }
    #endregion

    #region chances
    /// <summary>
    /// Buys MORE_CHANCE_COUNT chances with gems; short of gems, a gem pack is offered and the
    /// purchase comes back here.
    /// </summary>
    public void Invoke_MoreAnswerChanceYes()
    {
        if (!GameRunningData.m_pIns.CurrencyInfoMap.IsCurrencyEnoughNoPop(moreChancePrice))
        {
            BuyQuesChance = true;
            PopPackageLogic.m_pIns.ShowSecConfirmTip(5, 20 + "棒棒糖", PayManager.m_pIns.Invoke_BuyCandy1);
            return;
        }
        GameRunningData.m_pIns.CurrencyInfoMap.UseCurrency(moreChancePrice);
        GamePlayerPrefsData.Instance.SetTodayAnswerChanceValue(GamePlayerPrefsData.Instance.TodayAnswerChance + MORE_CHANCE_COUNT);
        UpdateRemainChance();
        BuyQuesChance = false;
        SoundController.m_pIns.PlaySoundByName("GetProp");
    }

    public void Invoke_MoreAnswerChancNo()
    {
        BuyQuesChance = false;
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_HaveNoChanceOK()
    {
        ChangeQuestionStateShow(QuestionState.REGULATION);
        SoundController.m_pIns.PlaySoundByName("Button");
    }
    #endregion
}
