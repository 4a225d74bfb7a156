/*
 * Runs the idle behaviour of the hero model shown on the character, upgrade and rank panels and in
 * the QinZi result display. Update advances two timers: after POSS_CHANGE_TIME seconds it plays a
 * random pose with a voice line, after EXPRESSION_CHANGE_TIME seconds it blinks and changes the
 * mouth, and once no clip is playing it cross-fades back to Idle. SetQinZi switches poses to the
 * winner's sounds until ResetQinZi is called, and SetQinZiFail plays the fail clip. Init sets the
 * role whose sounds play.
 */
using UnityEngine;

public  class CharacterPanelRolePossAnim : MonoBehaviour
{
    /// <summary>
    ///  动画部分
    /// </summary>
    public Animation m_Animation;
    static float POSS_CHANGE_TIME = 8f;
    static readonly float EXPRESSION_CHANGE_TIME = 3.5f;

    static readonly Vector3 characterPanelpos = new Vector3(0.21f, -0.57f, 0.00f);

    static readonly string animName_Default = "Idle";
    static readonly string animName_1 = "Joke1";
    static readonly string animName_2 = "Joke2";
    static readonly string animName_3 = "Joke3";
    static readonly string animName_Appear = "Appear";
    int winIndex=-1;

    public ExpressionLogic ExpressionLogicObj;

    float animTimeCounter;
    float expressionTimeCounter;

    /// <summary>
    /// Set by SetQinZi and cleared by ResetQinZi; keeps Update running in the QinZi show model and
    /// lets RandomChangePoss pose there.
    /// </summary>
    bool qinZiWinSound;
    public GameObject Wing;

    int curRoleType = GameLogicNew.RoleLogicNew.HeroType.BHSon;

    void Awake()
    {
        m_Animation = GetComponent<Animation>();
        ExpressionLogicObj = GetComponent<ExpressionLogic>();
        m_Animation.Play(animName_Default);
		
    }

    void Start()
    {
        animTimeCounter = 0;
        expressionTimeCounter = 0;
    }

    void init()
    {
        transform.localPosition = characterPanelpos;
        transform.localRotation = Quaternion.identity;
        animTimeCounter = 0;
        expressionTimeCounter = 0;
    }

    void Update()
    {
        // Timers only run while one of these panels is current or a QinZi win is showing;
        // elsewhere they pause without resetting.
        if (UILogic.m_pIns.CurPanelName == PANEL_NAME.CHARACTER_PANEL
            || UILogic.m_pIns.CurPanelName == PANEL_NAME.UPGRADE_PANEL
            || (QinZiResultPanelLogic.m_pIns.InQinZiShowModel && qinZiWinSound)
            || (UILogic.m_pIns.CurPanelName == PANEL_NAME.RANK_PANEL || UILogic.m_pIns.CurPanelName == PANEL_NAME.RANKDETAIL_PANEL))
        {
            animTimeCounter += Time.deltaTime;
            if (animTimeCounter >= POSS_CHANGE_TIME)
            {
                RandomChangePoss(m_Animation);
                animTimeCounter = 0f;
            }

            if (ExpressionLogicObj != null)
            {
                expressionTimeCounter += Time.deltaTime;
                if (expressionTimeCounter >= EXPRESSION_CHANGE_TIME)
                {
                    ExpressionLogicObj.Nictation();
                    ExpressionLogicObj.RandomChangeMouth();
                    expressionTimeCounter = 0;
                }
            }

            if (!m_Animation.isPlaying) 
            {
                m_Animation.CrossFade(animName_Default);
            }
        }
    }
    public void ResetQinZi()
    {
        qinZiWinSound = false;
        gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
    }
    public void SetQinZi(int _index)
    {
        qinZiWinSound = true;
        winIndex = _index;
        SetWing(_index);

    }
    public void SetQinZiFail(int _index)
    {
        QinZiLoseAnim(m_Animation, _index);
        SetWing(_index);
    }

    void SetWing(int _index)
    {
        if (GameRunningData.m_pIns.RoleLevelMax(_index))
        {
            ShowWing();
        }
        else
        {
            HideWing();
        }
    }

    /// <summary>
    /// 随机选择表情与姿势
    /// </summary>
    public void RandomChangePoss(Animation _animation)
    {
        // Outside QinZi and PK modes a pose plays with the current role's sound; inside them a
        // pose plays only after a QinZi win.
        if (!QinZiLogic.m_pIns.IsInQinZiMode && !PKRunningLogic.m_pIns.BeInPKModel)
        {
            possAndSound(_animation);
        }
        else
        {
            if (qinZiWinSound)
            {
                QinZiPlayWinSound(_animation);
            }
        }
    }

    void possAndSound(Animation _animation)
    {
        if (_animation == null) return;
        // Int Random.Range excludes the upper bound, so posIndex is 0 or 1: 0 plays Joke1 with
        // sound Stand1, and 1 plays Joke2 with Stand2.
        int posIndex = Random.Range(0, 2);
        switch (posIndex)
        {
            case 0:
                _animation.CrossFade(animName_1);
                break;
            case 1:
                _animation.CrossFade(animName_2);
                break;
            default:
                break;
        }

        // In the tutorial on the upgrade panel the pose still plays but the voice line is skipped.
        if (TutorialManager.m_pIns.m_Enable && UILogic.m_pIns.CurPanelName == PANEL_NAME.UPGRADE_PANEL) return;
        if (posIndex >= 2 || posIndex < 0) posIndex = 0;
        CharacterPanelLogic.m_pIns.PlayNowHeroSound(curRoleType, "Stand" + (posIndex + 1));
    }

    void QinZiLoseAnim(Animation _animation,int _index)
    {
        if (_animation == null) return;
        // For hero indexes 1, 4 and 8 the fail pose rotates the model 90 degrees on X and lifts it
        // 0.38 units.
        if (_index == 1 || _index == 4 || _index == 8)
        {
            gameObject.transform.localEulerAngles = new Vector3(90, 0, 0);
            gameObject.transform.localPosition += new Vector3(0, 0.38f, 0);
        }
        _animation.Play("Fail");
    }

    void QinZiPlayWinSound(Animation _animation)
    {
        if (_animation == null) 
            return;

        // The last three clips are left out of the draw. With 6 clips posIndex is 0 to 2, and 2
        // takes the default case, which plays Joke1 and, after the clamp below, sound Stand1.
        int clipCount = _animation.GetClipCount();
        clipCount -= 3;//减去值不播放未经录音的动画的声音
        int posIndex = Random.Range(0, clipCount);
        switch (posIndex)
        {
            case 0:
                _animation.CrossFade(animName_1);
                break;
            case 1:
                _animation.CrossFade(animName_2);
                break;
            default:
                _animation.CrossFade(animName_1);
                break;
        }

        if (posIndex >= 2 || posIndex < 0) posIndex = 0;

        // The sound belongs to the hero index given to SetQinZi, not to curRoleType.
        RoleRunLogic.m_pIns.PlaySpecifyHeroSound(winIndex, "Stand" + (posIndex + 1));
        
    }
    /// <summary>
    /// 出场动画
    /// </summary>
    public void AppearPoss()
    {
        // The entrance line is skipped during the tutorial; init then puts the model back at the
        // panel position and restarts both timers.
        if(!TutorialManager.m_pIns.m_Enable)
            CharacterPanelLogic.m_pIns.PlayNowHeroSound(curRoleType, "Characteristic");
        init();
    }

    void OnEnable()
    {
        transform.localRotation = Quaternion.identity;
        RoleModel.m_pIns.Reset(this.transform);
    }

    void OnDisable()
    {
        transform.localRotation = Quaternion.identity;
    }

    public void ShowWing()
    {
        Wing.SetActive(true);
    }

    public void HideWing()
    {
        Wing.SetActive(false);
    }

    public void Init(int _roleType)
    {
        curRoleType = _roleType;
    }
}
