/*
 * Runs a single multiple-choice question, either before a magic box draw or as a revive check.
 * OnEnter spends one stored answer chance, while ReviveOnEnter clears the revive chance and marks
 * an answer round. Both then reset the option slots, draw and shuffle a question, and schedule a
 * label refresh. A choice locks further input and shows right or wrong. After 1 second only the
 * correct option remains, and after 2 seconds OnExit either continues the revive flow or, on a
 * right answer, draws a random magic box.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

// 随机抽奖预备-答题界面
public class PreWarAnswerPanelLogic : BaseWin {
    public GameObject PreWarAnsPanel;

    private static PreWarAnswerPanelLogic _pInstance = null;
    /// <summary>
    /// Returns null unless loading the panel runs Awake, which assigns _pInstance.
    /// </summary>
    public static PreWarAnswerPanelLogic m_pInstance
    {
        get
        {
            if (_pInstance == null)
            {
                UILogic.m_pIns.LoadPanel("PreAnswerPanel");
            }
            return _pInstance;
        }

        private set
        {
            _pInstance = value;
        }
    }
    private int m_nFreePreWarAnswerchance;



    void Awake() {
        m_pInstance = this;
        Init();
    }
    /// <summary>
    /// The chance is read, reduced by one and saved before the question appears, so leaving through
    /// AnswerQuit still uses it up. _cnArr is not read here.
    /// </summary>
    public void OnEnter( CurrencyTypeValuePair[] _cnArr) {
        m_nFreePreWarAnswerchance = GamePlayerPrefsData.Instance.PreWarAnswerChance;
        m_nFreePreWarAnswerchance--;
        GamePlayerPrefsData.Instance.SetPreWarAnswerChanceValue(m_nFreePreWarAnswerchance);
        // 刷新宝箱剩余次数的显示
        MagicBoxView.m_pIns.RefeshRemainChance(m_nFreePreWarAnswerchance);

        PreWarAnsPanel.SetActive(true);

        PreWarAnsPanelTitle_Sprite.spriteName = "Text_Treasure";
        resetOptions();
        resetRightWrong();
        StartAnswerQus();
        base.Invoke("refreshShow", 0.1f);
        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }

    public void ReviveOnEnter() {
        // 由于该函数只能在MainPanel.setReviveAnswer(1)当中调用，故使用后需要立马设置复活答题次数的值为0
        GamePlayerPrefsData.Instance.SetReviveAnswerChanceValue(0);

        // 显示答题时间的图片更新
        PreWarAnsPanel.SetActive(true);
        PreWarAnsPanelTitle_Sprite.spriteName = "Text_Resurrection";

        // Marks the running game as in an answer round; OnEnter does not set this flag.
        GameRunningData.m_pIns.m_BIsAnswerRound = true;
        resetOptions();
        resetRightWrong();
        StartAnswerQus();
        base.Invoke("refreshShow", 0.1f);
        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }

    public UISprite PreWarAnsPanelTitle_Sprite;
    GameObject[] optionsObj;
    public UILabel QuestionLabel;
    public PreWarQuesOptionsLogic[] PreWarQuesOptions;
    IList<UISprite> SpriteLst;
    IList<UIButton> BtnLst;
    public Animation QuestionAnim_2;
    /// <summary>
    /// Builds optionsObj, SpriteLst and BtnLst from PreWarQuesOptions once; the emptiness checks
    /// let repeated calls keep the existing lists. All three stay index-aligned with
    /// PreWarQuesOptions.
    /// </summary>
    void Init()
    {
        if (optionsObj == null || optionsObj.Length == 0)
        {
            optionsObj = new GameObject[PreWarQuesOptions.Length];
            for (int i = 0; i < PreWarQuesOptions.Length; i++)
            {
                optionsObj[i] = PreWarQuesOptions[i].gameObject;
            }
        }

        if (SpriteLst == null || SpriteLst.Count == 0)
        {
            SpriteLst = new List<UISprite>();
            BtnLst = new List<UIButton>();
            for (int i = 0; i < optionsObj.Length; i++)
            {
                SpriteLst.Add(optionsObj[i].GetComponent<UISprite>());
                BtnLst.Add(optionsObj[i].GetComponent<UIButton>());
            }
        }
    }


    private int rightOptionIndex = -1;
    bool m_BIsCanChoice;
    IList<IList<Question>> tQuestionLst = new List<IList<Question>>();

    /// <summary>
    /// Takes the first generated question. temp keeps the question's original answer index, because
    /// rightOptionIndex is rewritten to the slot where that option lands.
    /// </summary>
    void StartAnswerQus()
    {
        m_BIsCanChoice = true;
        tQuestionLst = QuestionManager.m_pIns.Config.RandomQuestions(1, 5);//生成一部分题库

        Question question = tQuestionLst[0][0];
        string sQuestion = question.QContent;
        ExMethod.SetText(QuestionLabel, sQuestion);

        rightOptionIndex = question.QAnswerIndex;
        int temp = rightOptionIndex;
        /////打乱题目答案顺利优版本
        {
            IList<int> tempIndex = new List<int>();
            int total = question.QOptionInfo.GetCount();
            for (int j = 0; j < total; j++) tempIndex.Add(j);
            // Slots are filled from the last one down, and each slot takes a random remaining
            // option index. Example with four options and original answer 2: if slot 3 draws 2,
            // SetOption marks that slot correct and rightOptionIndex becomes 3.
            for (int i = tempIndex.Count - 1; i >= 0; i--)
            {
                int tIndex = tempIndex[UnityEngine.Random.Range(0, tempIndex.Count)];
                PreWarQuesOptions[i].SetOption(this, question.QOptionInfo[tIndex], temp == tIndex); if (temp == tIndex) rightOptionIndex = i;
                tempIndex.Remove(tIndex);
            }
        }
    }
    /// <summary>
    /// Turning the label's GameObject off and back on makes Unity run its disable and enable
    /// callbacks. This runs 0.1 seconds after entry.
    /// </summary>
    void refreshShow()
    {
        QuestionLabel.gameObject.SetActive(false);
        QuestionLabel.gameObject.SetActive(true);
    }

    /// <summary>
    /// Restores every slot to the plain sprite, visible and at scale 1, undoing what
    /// showRightAnswer changed on the previous question.
    /// </summary>
    void resetOptions()
    {
        for (int i = 0; i < optionsObj.Length; i++)
        {
            setSprite(i, "Panel_Options");
            optionsObj[i].SetActive(true);
            optionsObj[i].transform.localScale = new Vector3(1.0f,1.0f,1.0f);
        }
        // 答案的动画
        QuestionAnim_2.Play();
    }

    void setSprite(int _index, string _spriteName)
    {
        SpriteLst[_index].spriteName = _spriteName;
        BtnLst[_index].normalSprite = _spriteName;
    }

    bool m_bAnswerRight;
    /// <summary>
    /// m_BIsCanChoice lets only the first choice per question count; later clicks return early
    /// until StartAnswerQus sets it again.
    /// </summary>
    public void MakeChoice(FourOptions _option, bool _isRight)
    {
        if (!m_BIsCanChoice) return;
        playRightOrWrong(_isRight, _option);
        m_bAnswerRight = _isRight;
        Invoke("OnExit", 2.0f);

        m_BIsCanChoice = false;
    }

    public GameObject[] FourRight;
    public GameObject[] FourWrong;
    public Animation QuestionAnim_3;
    /// <summary>
    /// The code treats FourOptions as 1-based: value 1 maps to slot 0 of the sprite, FourRight and
    /// FourWrong arrays.
    /// </summary>
    void playRightOrWrong(bool _isRight, FourOptions _option)
    {
        if (_isRight)
        {
            setSprite((int)_option - 1, "Panel_Correct Options");
            FourRight[((int)_option) - 1].SetActive(true);
            SoundController.m_pIns.PlaySoundByName("Crecct");
        }
        else
        {
            setSprite((int)_option - 1, "Panel_Error Options");
            FourWrong[(int)_option - 1].SetActive(true);
            QuestionAnim_3.Play();
            SoundController.m_pIns.PlaySoundByName("Wrong");
        }

        base.Invoke("showRightAnswer", 1.0f);
    }

    void showRightAnswer()
    {
        resetRightWrong();
        for (int i = 0; i < optionsObj.Length; i++)
        {
            if (rightOptionIndex != i)
            {
                optionsObj[i].SetActive(false);
            }
            else
            {
                setSprite(i, "Panel_Correct Options");
            }
        }
    }

    /// <summary>
    /// The loop uses FourRight's length for both arrays, so FourWrong must be at least as long.
    /// </summary>
    void resetRightWrong()
    {
        for (int i = 0; i < FourRight.Length; i++)
        {
            FourRight[i].SetActive(false);
            FourWrong[i].SetActive(false);
        }
    }

    /// <summary>
    /// During a resurrect, a right answer resumes play and a wrong one shows the resurrect tip.
    /// Otherwise a right answer draws a random magic box, and a wrong answer only closes the panel.
    /// </summary>
    public void OnExit()
    {
        PreWarAnsPanel.SetActive(false);

        if (GameUIController.m_pIns.haveShowResurrect)
        {
            if (m_bAnswerRight)
            {
                MainPanelLogic.m_pIns.Invoke_ResurrectYesGoOn();
            }
            else
            {
                MainPanelLogic.m_pIns.ShowResurrectTipReal();
            }
        }
        else
        {
            if (m_bAnswerRight)
            {
                MagicBoxManager.m_pIns.RandomMB();
            }
        }
    }

    /// <summary>
    /// In the resurrect case, quitting goes straight to the resurrect tip; outside it, quitting
    /// only closes the panel and plays the button sound.
    /// </summary>
    public void AnswerQuit()
    {
        PreWarAnsPanel.SetActive(false);

        if (GameUIController.m_pIns.haveShowResurrect)
        {
            MainPanelLogic.m_pIns.ShowResurrectTipReal();
        }
        SoundController.m_pIns.PlaySoundByName("Button");
    }


    public void Invok_ClosePanel()
    {
        PreWarAnsPanel.SetActive(false);
    }
}
