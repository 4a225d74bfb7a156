using System.Collections.Generic;

/// <summary>
/// A round of the question panel: a daily chance buys QUESTION_COUNT random questions, and every
/// right answer earns a chip of a random hero. Also tells the back key when a box animation is
/// playing.
/// </summary>
public class QuestionLogic
{
    public const int QUESTION_COUNT = 5;

    public static QuestionLogic Instance
    {
        get { return Singleton<QuestionLogic>.Instance; }
    }

    public bool BoxAnimPlaying;

    public IList<Question> CurQuestionLst { get; private set; }
    public int CurIndex { get; private set; }
    public int RightCount { get; private set; }

    public Question CurQuestion
    {
        get { return CurQuestionLst[CurIndex]; }
    }

    /// <summary>
    /// Uses one of today's answer chances; false when none is left.
    /// </summary>
    public bool StartRound()
    {
        int _chance = GamePlayerPrefsData.Instance.TodayAnswerChance;
        if (_chance <= 0)
        {
            return false;
        }
        GamePlayerPrefsData.Instance.SetTodayAnswerChanceValue(_chance - 1);
        CurQuestionLst = QuestionManager.m_pIns.Config.RandomQuestions(1, QUESTION_COUNT)[0];
        CurIndex = 0;
        RightCount = 0;
        return true;
    }

    public bool Answer(int _optionIndex)
    {
        bool _right = _optionIndex == CurQuestion.QAnswerIndex;
        if (_right)
        {
            RightCount++;
        }
        return _right;
    }

    /// <summary>
    /// Moves on; false when the round's questions are done.
    /// </summary>
    public bool NextQuestion()
    {
        CurIndex++;
        return CurIndex < CurQuestionLst.Count;
    }

    /// <summary>
    /// Pays the round: one chip of a random hero a right answer (none for no right answer).
    /// </summary>
    public KeyValuePair<ChipType, int> AcceptRoundAward()
    {
        ChipType _chip = (ChipType)StudyItemTool.ChipLst[UnityEngine.Random.Range(0, StudyItemTool.ChipLst.Count)];
        KeyValuePair<ChipType, int> _award = new KeyValuePair<ChipType, int>(_chip, RightCount);
        if (RightCount > 0)
        {
            GameRunningData.m_pIns.AcceptReward(_award);
        }
        RightCount = 0;
        return _award;
    }
}
