/*
 * Runs the end-of-run results panel. While a run is going it mirrors live run statistics into
 * labels, and when ShowNewRecord is called it settles scores, records, daily bests and currency
 * rewards and then animates the result. BindCurStatisticsInfoShow subscribes to the statistics
 * object's change events. SetTotalScore and the two SetEach…BuffValue methods stage the numbers
 * that UpdateData later sums and applies, so they must be set before ShowNewRecord runs.
 * UpdateData calls LaterSettlement for record tracking and then either applies reward multipliers
 * in the RoleMaxReward coroutine or commits currency directly. Buttons are gated by
 * CouldExitFinishPanel and by the tutorial flags IsForceIntoUpgrade and IsForceRestart, and the
 * QinZi, PK and rank mode flags change which labels, buttons and reports appear.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using LitJson;

public class FinishPanelLogic : BaseWin
{

    /// <summary>
    /// Tweens handed to InitPanelLogic in Awake; null slots in this array are skipped there.
    /// </summary>
    [SerializeField]
    private UIPlayTween[] forceColseTweenArr;
    /// <summary>
    /// Objects registered with QinZiPanelLogic in Awake as ones to show.
    /// </summary>
    [SerializeField]
    private GameObject[] qinZiShowArr;
    /// <summary>
    /// Objects registered with QinZiPanelLogic in Awake as ones to hide.
    /// </summary>
    [SerializeField]
    private GameObject[] qinZiHideArr;

    /// <summary>
    /// Backing store for m_pIns; only Awake assigns it, so it stays null until an instance has
    /// woken.
    /// </summary>
    private static FinishPanelLogic _pIns = null;
    public static FinishPanelLogic m_pIns
    {
        get
        {
            // With no instance yet, the panel is registered by name first. The getter still
            // returns _pIns as it stands afterward, so the result is non-null only if that
            // registration caused Awake to run.
            if (_pIns == null)
            {
                UILogic.m_pIns.RegistPanel(PANEL_NAME.FINISH_PANEL, "FinishPanel");
            }
            return _pIns;
        }
        private set { _pIns = value; }
    }

    /// <summary> 金币的数量 </summary>
    public UILabel CoinNumText;
    /// <summary> 宝石的数量 </summary>
    public UILabel JewelNumText;
    /// <summary> 总的分数 </summary>
    public UILabel TotalScoreText;
    /// <summary> 奔跑距离 </summary>
    public UILabel DistanceText;
    /// <summary> 击杀怪物的数量 </summary>
    public UILabel GhostKillText;
    /// <summary>是否可以点退出按钮 </summary>
    public bool CouldExitFinishPanel = false;

    public UISprite StarSprite;

    [SerializeField]
    private UISprite bg;

    [SerializeField]
    private GameObject refreshRoot;

    private float timer = 0;
    private float starRotSpeed = 0.8f;
    public float nextPlayTimer = 1f;
    private int index = 0;

    //记录应该显示的分数
    private float scoreNumber = 0; 
    /// <summary>
    /// Running sums of the staged buff fractions. UpdateData adds into them with +=, so they must
    /// be zero on entry; UpdateData's own tail and Reset set them back to zero.
    /// </summary>
    private float coinNumber = 0;

    /// <summary>
    /// Per-source buff fractions staged by SetEachScoreBuffValue (five slots) and
    /// SetEachCoinBuffValue (four slots) before settlement; 0.25 in a slot means +25%.
    /// </summary>
    private float[] scoreBuffPreNumber = new float[5];
    private float[] coinBuffPreNumber = new float[4];

    [HideInInspector]
    public int TotalCoin = 0;
    [HideInInspector]
    public int TotalMonster = 0;
    [HideInInspector]
    public Int _totalFruit;
    [HideInInspector]
    public Int _totalNumber;
    [HideInInspector]
    public Int TotalDistance;

    /// <summary>
    /// Reward multipliers chosen in RoleMaxReward and applied to the run's gems and gold; 1 leaves
    /// the amounts unchanged.
    /// </summary>
    private float gemRate = 1;//基础翻倍为1
    private float coinRate = 1;

    NewPlayerPackageTip _newPlayerPackageTipObj = null;

    public UIAtlas AtlasATutiral;
    public UIAtlas AtlasOther;
    public GameObject NewRecord;
    public UILabel text_highRecord;
    public UISprite pic_theResults;
    public Animation theResultAnim;
    /// <summary>
    /// Set in ShowNewRecord when the stored best score is 0, so that LaterSettlement prints the
    /// current score as the best.
    /// </summary>
    bool firstPlayGame = false;
    public bool newHisRecord = false;

    /// <summary>
    /// Today's best as read from local storage during LaterSettlement.
    /// </summary>
    int toDayScore = 0;
    public bool toDayBestScore = false;

    public GameObject ShareAwardTipObj;
    public GameObject SharaBtnObj;
    ShareSuccessAwardTip _shareSuccessAwardTipObj = null;
    HighScoreShareTip _highScoreShareTipObj = null;
    /// <summary>
    /// Parsed from a string by ShareCodeInit and passed on to the high score share tip.
    /// </summary>
    int shareCode = 0;

    public GameObject CoinBuffObj;
    public GameObject ScoreBuffObj;
    public GameObject RoleMaxBuffObj;
    public GameObject ActivityAwardBuffObj;
    public GameObject VipAwardBuffObj;
    public UnityEngine.Animation ScoreEffectAnim;
    public UnityEngine.Animation CoinEffectAnim;
    public UnityEngine.Animation CandyEffectAnim;
    public GameObject AnimaObj1;
    public GameObject AnimaObj2;
    public Animation anim_1;
    public Animation anim_2;
    public UILabel GemAddition_lab;
    public UILabel CoinAddition_lab;
    public Animation[] BuffAnim;
    public UILabel ScoreBuffNumber;
    public UILabel CoinBuffNumber;

    /// <summary>
    /// Final score staged by SetTotalScore; UpdateData writes it into the run statistics and
    /// showTotalScore displays it.
    /// </summary>
    int totalScore = 0;
    /// <summary>
    /// Effect sequencing state: playNumber picks which effect fires next, effectTimer counts toward
    /// nextPlayTime, and StopSpecialEffect rewinds playNumber.
    /// </summary>
    bool startShowEffect = false;
    float effectTimer = 0f;
    int playNumber = 0;
    /// <summary>
    /// Offsets from the panel position for the two small settlement effects.
    /// </summary>
    Vector3 firstPos = new Vector3(-0.2f, 0.7f, -0.5f);
    Vector3 secondPos = new Vector3(0.2f, 0.7f, -0.5f);
    float nextPlayTime = 0.4f;

    #region 强制跳过需强制升级
    /// <summary>
    /// Tutorial locks. While either is set, the other result buttons refuse clicks, and only the
    /// matching button or Force_SkipTutorial clears it.
    /// </summary>
    public bool IsForceIntoUpgrade = false;
    public bool IsForceRestart = false;
    #endregion

    private bool couldEnterRank = false;//能否手动打开排行界面

    RankAskTip _rankAskTypObj = null;

    public Animation PackageAnim;

    [SerializeField]
    private UILabel enterRankLstTxt;//显示按钮，底框显示"进入排行榜"
    [SerializeField]
    private UILabel restartGameTxt;//显示按钮，底框显示"再来一局"
    [SerializeField]
    private UIButton invokeBtn;//主按钮
    [SerializeField]
    private UIButton returnBtn;//退出按钮
    [SerializeField]
    private UIButton rankBtn;//排行按钮
    [SerializeField]
    private UILabel couldUpgradeNumTxt;

    /// <summary>
    /// Registers the QinZi show/hide objects and the tweens with their managers, zeroes the labels
    /// through InitFinishPanel, and hooks the slide-in tween so the refresh root is redrawn each
    /// time that tween finishes.
    /// </summary>
    void Awake()
    {
        m_pIns = this;

        for (int i = 0; i < qinZiShowArr.Length; i++)
        {
            QinZiPanelLogic.m_pIns.RegistQinZiShow(qinZiShowArr[i]);
        }
        for (int i = 0; i < qinZiHideArr.Length; i++)
        {
            QinZiPanelLogic.m_pIns.RegistQinZiHide(qinZiHideArr[i]);
        }
        for (int i = 0; i < forceColseTweenArr.Length; i++)
        {
            if (forceColseTweenArr[i] != null)
                InitPanelLogic.m_pIns.RegistTween(forceColseTweenArr[i]);
        }

        InitFinishPanel();

        // NGUI's EventDelegate.Set replaces any existing onFinished handlers with this one instead
        // of adding to them.
        EventDelegate.Set(GetComponent<TweenPosition>().onFinished, delegate()
        {
            PopPackageLogic.m_pIns.CallBack_RefreshUI(refreshRoot);
        });

        UIBackgroundFit.AdaptiveBG(bg);

        // The handler is added once on wake; OnEnable also seeds the badge from the current count
        // each time the panel is shown.
        Singleton<PowerupLogic>.Instance.OnCouldUpgradeNumChangeEvent += onCouldUpgradeNumChangeHandler;
    }


    /// <summary> 二阶目标 : 吃到多少个水果 </summary>
    public Int totalFruit
    {
        get { return _totalFruit; }
        // In a parent-child game whose goal is fruit, each write is pushed to the goal display.
        // During the second game it is also checked against the first game's result.
        set 
        {
            _totalFruit = value;
            if (!QinZiLogic.m_pIns.IsInQinZiMode || QinZiLogic.m_pIns.ChildInfo.CurGoal != QinZiGameTarget.MOREFRUIT)
            {
                return;
            }
            if (QinZiPanelLogic.m_pIns != null)
            {
                QinZiPanelLogic.m_pIns.ChangeGoalNumber((int)_totalFruit);
            }
            if (QinZiLogic.m_pIns != null && QinZiLogic.m_pIns.CurrentGameNum == 2)
            {
                QinZiLogic.m_pIns.WhetherExceed((int)_totalFruit);
            }
        }
    }

    /// <summary>  二阶目标 : 搬运多少个箱子  </summary>
    public Int totalNumber
    {
        get { return _totalNumber; }
        // Same forwarding as totalFruit, for the numbers goal.
        set
        {
            _totalNumber = value; 
            if (!QinZiLogic.m_pIns.IsInQinZiMode || QinZiLogic.m_pIns.ChildInfo.CurGoal != QinZiGameTarget.MORENUMBER)
            {
                return;
            }
            if (QinZiPanelLogic.m_pIns != null)
            {
                QinZiPanelLogic.m_pIns.ChangeGoalNumber((int)_totalNumber);
            }
            if (QinZiLogic.m_pIns != null && QinZiLogic.m_pIns.CurrentGameNum == 2)
            {
                QinZiLogic.m_pIns.WhetherExceed((int)_totalNumber);
            }
        }
    }

    /// <summary>
    /// Settles the run. It shows the summed buffs, picks what the total label shows, schedules the
    /// score effect and the exit unlock, records statistics and rankings outside tutorial, and runs
    /// LaterSettlement. It then either starts the multiplier coroutine or commits currency
    /// directly.
    /// </summary>
    public void UpdateData()
    {
        // Sums the staged fractions. For example, score buffs of 0.5 and 0.25 with the other slots
        // at 0 give 0.75, which is shown as 75%.
        for (int i = 0; i < scoreBuffPreNumber.Length; i++)
        {
            scoreNumber += scoreBuffPreNumber[i];
        }

        for (int i = 0; i < coinBuffPreNumber.Length; i++)
        {
            coinNumber += coinBuffPreNumber[i];
        }

        // A zero sum leaves the buff badge as it was; InitFinishPanel, HidBuffObj and
        // DisableSomeObj are what hide it.
        if (scoreNumber != 0)
        {
            ScoreBuffObj.SetActive(true);
            ScoreBuffNumber.SetText(scoreNumber * 100 + "%");
        }
        if (coinNumber != 0)
        {
            CoinBuffObj.SetActive(true);
            CoinBuffNumber.SetText(coinNumber * 100 + "%");
        }
        //总分赋值
        if (QinZiLogic.m_pIns.IsInQinZiMode)
        {
            // In QinZi mode the total label shows the goal's metric instead of the score, and the
            // score buff badge is hidden.
            ScoreBuffObj.SetActive(false);
            var _curScore = 0;
            switch (QinZiLogic.m_pIns.ChildInfo.CurGoal)
            {
                // Only the score goal also schedules the animated total, and showTotalScore then
                // overwrites the label with totalScore after 1.5 seconds.
                case QinZiGameTarget.HIGHERSCORE:
                    _curScore = totalScore;
                    Invoke("showTotalScore", 1.5f);
                    break;
                case QinZiGameTarget.MORECOINS:
                    _curScore = TotalCoin;
                    break;
                case QinZiGameTarget.MOREFRUIT:
                    _curScore = (int)totalFruit;
                    break;
                case QinZiGameTarget.MOREMONSTER:
                    _curScore = TotalMonster;
                    break;
                case QinZiGameTarget.MORENUMBER:
                    _curScore = (int)totalNumber;
                    break;
            }
            QinZiLogic.m_pIns.CurrentGameResult = (Int)_curScore;
            TotalScoreText.SetText(_curScore);
        }
        else
        {
            // PK runs outside QinZi skip the animated total.
            if (!PKRunningLogic.m_pIns.BeInPKModel)
            {
                Invoke("showTotalScore", 1.5f);
            }
        }
        // Until this fires 2 seconds later, CouldExitFinishPanel stays false, and outside tutorial
        // the restart, powerup, upgrade and rank buttons ignore clicks.
        Invoke("setCouldExit", 2f);

        //判断是不是新手模式，新手模式不统计
        if (!TutorialManager.m_pIns.m_Enable)
        {
            // totalScore must already be staged with SetTotalScore at this point, or the value
            // from an earlier run is recorded, since Reset does not clear it.
            RoleRunLogic.m_pIns.CurStatisticsInfo.Score = totalScore;
            //打开客户端排行榜 && 非枪子模式 && 非进入排行模式
            if (!QinZiLogic.m_pIns.IsInQinZiMode && !Singleton<PrixLogic>.Instance.IsInRankModel && !PKRunningLogic.m_pIns.BeInPKModel)
            {
                // The ranking refresh runs only in ordinary play, meaning not QinZi, not rank
                // model and not PK.
                RankPanelLogic.m_pIns.UpdatePlayerScore();
                RankLogic.m_pIns.WhetherRankingRise();
                // When RankLogic flags that the ranking must be seen, the rise change is prepared
                // here, and Invoke_RestartGame later opens the rank panel instead of starting a
                // run.
                if (RankLogic.m_pIns.ForceSeeRank)
                {
                    RankPanelLogic.m_pIns.RankRiseChange();
                }
            }
            GameRunningData.m_pIns.UpdateTotalStatisticsInfo(RoleRunLogic.m_pIns.CurStatisticsInfo);
        }
       // Record checks run after the statistics update above and before the buff sums are cleared.
       LaterSettlement();
        // Clearing here keeps the next UpdateData from adding onto this run's sums.
        scoreNumber = 0;
        coinNumber = 0;
        // Max hero level, an activity award or any VIP level routes currency through
        // RoleMaxReward, which multiplies before committing. Otherwise the raw amounts are
        // committed at once.
        if (GameRunningData.m_pIns.RoleLevelMax(GameRunningData.m_pIns.CurHeroType) ||
            GameRunningData.m_pIns.m_bIsActivityAwared ||
            Singleton<VipRunningData>.Instance.CurVipLevel > 0)
        {
            StartCoroutine("RoleMaxReward");
        }
        else
        {
            GameRunningData.m_pIns.UpdateCurrencyInfo(RoleRunLogic.m_pIns.CurStatisticsInfo);
            if (TutorialManager.m_pIns.ShowFreePackageState)
            {
                Invoke("showPopPackage", 0.5f);
            }
        }
        // Hides every buff animation; index is a field shared with the loop in OnDisable.
        for (index = 0; index < BuffAnim.Length; index++)
        {
            BuffAnim[index].gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Called by name through Invoke, so renaming it silently stops the delayed score display.
    /// </summary>
    void showTotalScore()
    {
        ScoreEffectAnim.gameObject.SetActive(true);
        ScoreEffectAnim.Play();
        TotalScoreText.SetText(totalScore);
    }
    //能返回游戏
    void setCouldExit()
    {
        // Invoked by name 2 seconds after UpdateData; ShowNewRecord, Force_SkipTutorial and the
        // tutorial and PK paths set the flag directly.
        CouldExitFinishPanel = true;
    }
    /// <summary>
    /// Coroutine started by name from UpdateData. It waits one second, then picks gem and coin
    /// multipliers from max level, activity and VIP state, revealing each badge 0.3 seconds apart.
    /// After that it plays the reward animations, then multiplies and commits the run's gems and
    /// gold.
    /// </summary>
    IEnumerator RoleMaxReward()
    {
        yield return new WaitForSeconds(1f);

        float tGemRate = ActivityLogic.m_pIns.GemRate;
        float tCoinRate = ActivityLogic.m_pIns.CoinRate;

        // Max level plus activity: activity rates of gem 1 and coin 0.5 give gemRate 3 and
        // coinRate 2.5. In rank model the activity part is zeroed, which gives 2 and 2.
        if (GameRunningData.m_pIns.RoleLevelMax(GameRunningData.m_pIns.CurHeroType) && GameRunningData.m_pIns.m_bIsActivityAwared)
        {
            //满级+活动奖励加倍，此时排行模式下应该为0，排行模式下奖励只有1倍.

            if(Singleton<PrixLogic>.Instance.IsInRankModel)
            {
                tGemRate = 0;
                tCoinRate = 0;
            }

            gemRate = 2 + tGemRate;
            GemAddition_lab.SetText(gemRate);
            coinRate = 2 + tCoinRate;
            CoinAddition_lab.SetText(coinRate);
            RoleMaxBuffObj.SetActive(true);
            yield return new WaitForSeconds(0.3f);
            RoleMaxBuffObj.SetActive(false);
            ActivityAwardBuffObj.SetActive(true);
            yield return new WaitForSeconds(0.3f);
        }
        else if (GameRunningData.m_pIns.RoleLevelMax(GameRunningData.m_pIns.CurHeroType) && !GameRunningData.m_pIns.m_bIsActivityAwared)
        {
            gemRate = 2;
            coinRate = 2;
            GemAddition_lab.SetText(2);
            CoinAddition_lab.SetText(2);
            RoleMaxBuffObj.SetActive(true);
            yield return new WaitForSeconds(0.3f);
        }
        else if (!GameRunningData.m_pIns.RoleLevelMax(GameRunningData.m_pIns.CurHeroType) && GameRunningData.m_pIns.m_bIsActivityAwared)
        {
            // Activity only: the multipliers equal the activity rates, except that rank model
            // forces both to 1.
            if (Singleton<PrixLogic>.Instance.IsInRankModel)
            {
                tGemRate = 1;
                tCoinRate = 1;
            }

            gemRate =  tGemRate;
            GemAddition_lab.SetText(gemRate);
            coinRate =  tCoinRate;
            CoinAddition_lab.SetText(coinRate);
            ActivityAwardBuffObj.SetActive(true);
            yield return new WaitForSeconds(0.3f);
        }
        else
        {
            // Reached when UpdateData started this coroutine for VIP alone, so the VIP bonus below
            // is the only addition.
            gemRate = 1;
            coinRate = 1;
        }

        // The VIP coin bonus is added in every branch, but the badge and label update only when a
        // VIP level is set; for example, 2 plus 0.2 shows 2.2.
        coinRate += Singleton<VipRunningData>.Instance.GetVipInfo().UPCoinRate4Show;
        if (Singleton<VipRunningData>.Instance.CurVipLevel != 0)
        {
            CoinAddition_lab.SetText(coinRate);
            VipAwardBuffObj.SetActive(true);
            yield return new WaitForSeconds(0.3f);
        }

        CandyEffectAnim.gameObject.SetActive(true);
        CandyEffectAnim.Play();
        CoinEffectAnim.gameObject.SetActive(true);
        CoinEffectAnim.Play();
        AnimaObj1.SetActive(true);
        AnimaObj2.SetActive(true);
        anim_1.gameObject.SetActive(true);
        anim_1.Play();
        anim_2.gameObject.SetActive(true);
        anim_2.Play();

        // The coin buffs join the multiplier after the label was set, so the label keeps the value
        // before buffs. For example, 2.2 plus buffs of 0.3 gives 2.5, and 100 gold becomes 250.
        for (int i = 0; i < coinBuffPreNumber.Length; i++)
        {
            coinRate += coinBuffPreNumber[i];
        }

        // The int cast truncates: 33 gems at 1.5 gives 49, not 49.5.
        RoleRunLogic.m_pIns.CurStatisticsInfo.Gem = (int)(RoleRunLogic.m_pIns.CurStatisticsInfo.Gem * gemRate);
		RoleRunLogic.m_pIns.CurStatisticsInfo.Gold = (int)(RoleRunLogic.m_pIns.CurStatisticsInfo.Gold * coinRate);
        // Currency is committed only here, after the multipliers have been applied.
        GameRunningData.m_pIns.UpdateTotalStatisticsInfo(RoleRunLogic.m_pIns.CurStatisticsInfo);
        GameRunningData.m_pIns.UpdateCurrencyInfo(RoleRunLogic.m_pIns.CurStatisticsInfo);
        // Keeps the coroutine running until both reward animations have had time to play out.
        yield return new WaitForSeconds(anim_2.clip.length + CandyEffectAnim.clip.length);

    }
    /// <summary>
    /// 展示礼包
    /// </summary>
    void showPopPackage()
    {
    }

    /// <summary> 点击了再来一局 </summary>
    public void Invoke_RestartGame()
    {
        // Outside tutorial the click is ignored until the exit unlock. In tutorial the unlock is
        // not needed, but a pending forced upgrade or forced powerup blocks the click.
        if (!CouldExitFinishPanel && !TutorialManager.m_pIns.m_Enable)
            return;

        if (TutorialManager.m_pIns.m_Enable)
        {
            if (IsForceIntoUpgrade || Singleton<PowerupLogic>.Instance.IsForcePowerup)
                return;
        }

        // Once the tutorial's key node is finished, the restart is logged and one IBPlane item is
        // granted.
        if (TutorialManager.m_pIns.m_Enable && TutorialDialogManager.m_pIns.FinishKeyNode())
        {
            CollectInfoManager.instance.GuideEvent("Guide_Restart");

            ItemClassManager.m_pIns.GetItem(GameLogicNew.ItemLogic.ItemType.IBPlane, 1, false);
        }

        // A forced restart is consumed here, which clears the finger hint and the flag.
        if(IsForceRestart)
        {
            TutorialDialogManager.m_pIns.ResetForceClick();
            IsForceRestart = false;
        }

        // A pending forced rank view replaces the restart: the rank panel opens and no new run
        // starts.
        if (!TutorialManager.m_pIns.m_Enable && RankLogic.m_pIns.ForceSeeRank)
        {
            UILogic.m_pIns.BringIn(PANEL_NAME.RANK_PANEL);
            RankPanelLogic.m_pIns.EnterRankPanel(true);
        }
        else
        {
            // Camera reset, effect stop and role reset come before the run starts. The main panel
            // then comes in with the character and pause panels pushed behind it.
            CameraController.m_pIns.MainPanelRoleSetCamera();
            CameraController.m_pIns.CharacterPanelRoleResetCamera();//转场前主动复位可能切换开启
            StopSpecialEffect();

            RoleControl.m_pIns.Reset();
            GameUIController.m_pIns._invoke_StartGame();
            MainPanelLogic.m_pIns.surplusNumberInit();

            UILogic.m_pIns.BringIn(PANEL_NAME.MAIN_PANEL);
            UILogic.m_pIns.PushPanel(PANEL_NAME.CHARACTER_PANEL);
            UILogic.m_pIns.PushPanel(PANEL_NAME.PAUSE_PANEL);

            SoundController.m_pIns.PlaySoundByName("Button");
            DisableSomeObj();
        }
    }

    /// <summary>
    /// Hides the score, coin and max-level badges and the two reward animation objects;
    /// ActivityAwardBuffObj and VipAwardBuffObj are left for HidBuffObj.
    /// </summary>
    void DisableSomeObj()
    {
        ScoreBuffObj.SetActive(false);
        CoinBuffObj.SetActive(false);
        RoleMaxBuffObj.SetActive(false);
        AnimaObj1.SetActive(false);
        AnimaObj2.SetActive(false);
    }

    /// <summary>
    /// 重置状态
    /// </summary>
    public void Reset()
    {
        scoreNumber = 0;
        coinNumber = 0;
        // The backing fields are cleared directly, so the property setters' QinZi goal updates do
        // not run; totalScore, TotalCoin and TotalMonster are left as they are.
        _totalFruit = 0;
        _totalNumber = 0;
        newHisRecord = false;
        toDayBestScore = false;
    }

   /// <summary> 点击了提升 </summary>
    public void Invoke_PowerupItem()
    {
        // Same exit gate as restart, and here either tutorial lock blocks the click both inside
        // and outside tutorial.
        if (!CouldExitFinishPanel && !TutorialManager.m_pIns.m_Enable)
            return;

        if (IsForceIntoUpgrade || IsForceRestart)
            return;

        StopSpecialEffect();
        UILogic.m_pIns.BringIn(PANEL_NAME.POWERUPS_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.FINISH_PANEL);

        PowerupsPanelLogic.m_pIns.InitShow();
        PowerupsPanelLogic.m_pIns.ShowOneOptionItem(OptionItem.Prop);
        // In the forced powerup tutorial, the finger points at a fixed screen position, IsFirst is
        // raised and the scroll bar is banned.
        if (Singleton<PowerupLogic>.Instance.IsForcePowerup)
        {
            TutorialDialogManager.m_pIns.ForceClick(new Vector3(160f, 493f, 0f), "FingerAnim");
            Singleton<PowerupLogic>.Instance.IsFirst = true;
            PowerupsPanelLogic.m_pIns.BanScrollBar();
        }

        SoundController.m_pIns.PlaySoundByName("Button");
    }

    /// <summary>
    /// The tip is created on first access through PopPackageLogic.RegistTip and then cached; the
    /// other tip properties below follow the same pattern.
    /// </summary>
    NewPlayerPackageTip newPlayerPackageTipObj
    {
        get
        {
            if (null == _newPlayerPackageTipObj)
            {
                _newPlayerPackageTipObj = PopPackageLogic.m_pIns.RegistTip<NewPlayerPackageTip>("NewPlayer_Package");
            }
            return _newPlayerPackageTipObj;
        }
    }

    /// <summary> 点击了角色升级 </summary>
    public void Invoke_UpgradeRole()
    {
        if (!CouldExitFinishPanel && !TutorialManager.m_pIns.m_Enable)
            return;

        // Blocked by a forced powerup or a forced restart, while a forced upgrade is what this
        // click resolves.
        if (Singleton<PowerupLogic>.Instance.IsForcePowerup || IsForceRestart)
            return;

        CharacterPanelLogic.m_pIns.Init();

        UILogic.m_pIns.RegistPanel(PANEL_NAME.UPGRADE_PANEL, "UpgradePanel");
        UpgradePanelLogic.m_pIns.InitShow();
        UILogic.m_pIns.BringIn(PANEL_NAME.UPGRADE_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.FINISH_PANEL);

        // Completing the forced upgrade logs the guide event, clears the finger and the flag, and
        // opens the new player package tip.
        if (IsForceIntoUpgrade)
        {
            CollectInfoManager.instance.GuideEvent("Guide_Role_Upgrade");

            TutorialDialogManager.m_pIns.ResetForceClick();
            IsForceIntoUpgrade = false;

            newPlayerPackageTipObj.ShowNewPlayerPackage();
        }

        SoundController.m_pIns.PlaySoundByName("Button");
    }


    /// <summary>
    /// Takes the forced upgrade path with no click gates, and also unlocks exit at once.
    /// </summary>
    public void Force_SkipTutorial()
    {
        CharacterPanelLogic.m_pIns.Init();

        UILogic.m_pIns.RegistPanel(PANEL_NAME.UPGRADE_PANEL, "UpgradePanel");
        UpgradePanelLogic.m_pIns.InitShow();
        UILogic.m_pIns.BringIn(PANEL_NAME.UPGRADE_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.FINISH_PANEL);

        TutorialDialogManager.m_pIns.ResetForceClick();
        IsForceIntoUpgrade = false;

        CouldExitFinishPanel = true;

        newPlayerPackageTipObj.ShowNewPlayerPackage();

        SoundController.m_pIns.PlaySoundByName("Button");
    }

    /// <summary> 绑定当前数据的显示 </summary>
    public void BindCurStatisticsInfoShow(CurStatistics _curStatisticsInfo)
    {
        // Each call adds new handlers, so binding the same statistics object twice runs every
        // update twice.
        _curStatisticsInfo.OnGoldChangeEvent += (obj =>
        {
            CoinNumText.SetText(obj);
            TotalCoin = obj;

            // With the QinZi coin goal, gold goes to the goal display and, in game 2, to the
            // exceed check. Otherwise, in PK theme 2, gold is sent as the player's score.
            if (QinZiLogic.m_pIns.IsInQinZiMode && QinZiLogic.m_pIns.ChildInfo.CurGoal == QinZiGameTarget.MORECOINS)
            {
                QinZiPanelLogic.m_pIns.ChangeGoalNumber(obj);
                if (QinZiLogic.m_pIns.CurrentGameNum == 2)
                {
                    QinZiLogic.m_pIns.WhetherExceed(obj);
                }
            }
            else if (PKRunningLogic.m_pIns.BeInPKModel && PKLogic.m_pIns.PKProgressInfoObj.CurThemeID == 2)
            {
                MainPanelLogic.m_pIns.UpdatePlayerScore(obj);
            }
        });
        _curStatisticsInfo.OnGemChangeEvent += (obj =>
        {
            JewelNumText.SetText(obj);
        });
        // Outside QinZi the score label tracks the score live. In QinZi the label is left alone,
        // and only the score goal gets updates.
        _curStatisticsInfo.OnScoreChangeEvent += (obj =>
        {
            if (!QinZiLogic.m_pIns.IsInQinZiMode)
            {
                TotalScoreText.SetText(obj);
            }
            else if (QinZiLogic.m_pIns.ChildInfo.CurGoal == QinZiGameTarget.HIGHERSCORE)
            {
                QinZiPanelLogic.m_pIns.ChangeGoalNumber(obj);
                if (QinZiLogic.m_pIns.CurrentGameNum == 2)
                {
                    QinZiLogic.m_pIns.WhetherExceed(obj);
                }
            }
        });
        _curStatisticsInfo.OnLengthChangeEvent += (obj =>
        {
            // Length is kept as TotalDistance, and PK theme 1 sends it as the player's score.
            TotalDistance = (Int)obj;
            DistanceText.SetText(obj);

            if (PKRunningLogic.m_pIns.BeInPKModel && PKLogic.m_pIns.PKProgressInfoObj.CurThemeID == 1)
            {
                MainPanelLogic.m_pIns.UpdatePlayerScore(obj);
            }
        });
        _curStatisticsInfo.OnMonsterKillChangeEvent += (obj =>
        {
            GhostKillText.SetText(obj);
            TotalMonster = obj;

            // Monster kills follow the coin pattern: the QinZi monster goal first, otherwise PK
            // theme 5.
            if (QinZiLogic.m_pIns.IsInQinZiMode && QinZiLogic.m_pIns.ChildInfo.CurGoal == QinZiGameTarget.MOREMONSTER)
            {
                QinZiPanelLogic.m_pIns.ChangeGoalNumber(obj);
                if (QinZiLogic.m_pIns.CurrentGameNum == 2)
                {
                    QinZiLogic.m_pIns.WhetherExceed(obj);
                }
            }
            else if (PKRunningLogic.m_pIns.BeInPKModel && PKLogic.m_pIns.PKProgressInfoObj.CurThemeID == 5)
            {
                MainPanelLogic.m_pIns.UpdatePlayerScore(obj);
            }
        });
    }

    /// <summary> 初始化游戏结算界面 </summary>
    void InitFinishPanel()
    {
        // The labels start at 0 until the bound statistics events fire.
        CoinNumText.SetText("0");
        JewelNumText.SetText("0");
        TotalScoreText.SetText("0");
        DistanceText.SetText("0");
        GhostKillText.SetText("0");

        //游戏初始化时将分享奖励提示关闭
        ShareAwardTipsInit();
        InitShareState(GameUIController.m_pIns.enableShare);
        HidBuffObj();

        UILogic.m_pIns.HideItemProgress();
    }

    /// <summary>
    /// Entry point for settling a finished run. Tutorial and PK runs only unlock exit and return,
    /// so UpdateData and LaterSettlement do not run for them from here.
    /// </summary>
    public void ShowNewRecord()
    {
        if (TutorialManager.m_pIns.m_Enable)
        {
            CouldExitFinishPanel = true;
            return;
        }

        if (PKRunningLogic.m_pIns.BeInPKModel)
        {
            CouldExitFinishPanel = true;
            return;
        }

        // The default header is the results sprite with the stored best. It is swapped below for a
        // first game, and LaterSettlement swaps it again on a new record.
        firstPlayGame = false;
        newHisRecord = false;
        NewRecord.SetActive(false);
        theResultAnim.gameObject.SetActive(true);
        theResultAnim.Play();

        int _hisScore = GameRunningData.m_pIns.SingleStatisticsInfo.Score;
        text_highRecord.SetText("历史最高分" + _hisScore);
        pic_theResults.atlas = AtlasOther;
        pic_theResults.width = 196;
        pic_theResults.height = 56;
        pic_theResults.spriteName = "Text_Results";
        // A stored best of 0 is treated as a first game: the best-score sprite is shown, and
        // firstPlayGame makes LaterSettlement print the current score.
        if (_hisScore == 0)
        {
            text_highRecord.SetText("历史最高分" + 0);
            pic_theResults.atlas = AtlasATutiral;
            pic_theResults.width = 196;
            pic_theResults.height = 88;
            pic_theResults.spriteName = "Text_The highest";
            firstPlayGame = true;
            RankPanelLogic.m_pIns.UpdatePlayerScore();
        }

        // Runs after firstPlayGame is decided. LaterSettlement inside it reads the old stored best
        // before updating it.
        UpdateData();

        // Distance goes to different analytics calls in rank model and in normal play.
        if (Singleton<PrixLogic>.Instance.IsInRankModel)
        {
            CollectInfoManager.instance.DISDistance((int)RoleRunLogic.m_pIns.CurStatisticsInfo.Length);
            CollectInfoManager.instance.DJSEvent("Total_DJS");
        }
        else
        {
            CollectInfoManager.instance.RunningDistance((int)RoleRunLogic.m_pIns.CurStatisticsInfo.Length);
        }

        // QinZi replaces the header with the goal's finish text and the total with the goal
        // metric. For the score goal this reads the run statistics, but UpdateData's delayed
        // showTotalScore later writes totalScore over it.
        if (QinZiLogic.m_pIns.IsInQinZiMode)
        {
            nextPlayTimer = 0;
            text_highRecord.SetText(QinZiConfig.GoalDescMap.GetValueByKey(QinZiLogic.m_pIns.ChildInfo.CurGoal, default(QinZiConfig.GoalDesc)).FinishStr);

            var _curScore = 0;
            switch (QinZiLogic.m_pIns.ChildInfo.CurGoal)
            {
                case QinZiGameTarget.HIGHERSCORE:
                    _curScore = RoleRunLogic.m_pIns.CurStatisticsInfo.Score;
                    break;
                case QinZiGameTarget.MORECOINS:
                    _curScore = TotalCoin;
                    break;
                case QinZiGameTarget.MOREFRUIT:
                    _curScore = (int)totalFruit;
                    break;
                case QinZiGameTarget.MOREMONSTER:
                    _curScore = TotalMonster;
                    break;
                case QinZiGameTarget.MORENUMBER:
                    _curScore = (int)totalNumber;
                    break;
            }
            QinZiLogic.m_pIns.CurrentGameResult = (Int)_curScore;
            TotalScoreText.SetText(_curScore);
        }
    }

    //计算每日最高
    public void LaterSettlement()
    {
        // Skipped in tutorial and in QinZi, so those runs change neither the daily best nor the
        // all-time best.
        if (TutorialManager.m_pIns.m_Enable)
            return;
        if (QinZiLogic.m_pIns.IsInQinZiMode)
            return;

        toDayScore = LocalInfoLogic.m_pIns.GetInt("TodayGameScore", 0);
        int _curScore = RoleRunLogic.m_pIns.CurStatisticsInfo.Score;
        int _hisScore = GameRunningData.m_pIns.SingleStatisticsInfo.Score;

        // Ties count: a score equal to today's stored best still sets toDayBestScore and rewrites
        // the stored value.
        if (_curScore >= toDayScore)
        {
            toDayBestScore = true;
            LocalInfoLogic.m_pIns.SetInt("TodayGameScore", _curScore);
        }
        else
            toDayBestScore = false;

        // _hisScore was read before this update, so the check below compares against the old
        // record. For example, stored 500 and run 800 give newHisRecord true and a header of 800,
        // while a run of 500 does not.
        GameRunningData.m_pIns.UpdateSingleStatisticsInfo(RoleRunLogic.m_pIns.CurStatisticsInfo);

        if (_curScore > _hisScore && !QinZiLogic.m_pIns.IsInQinZiMode)
        {
            newHisRecord = true;

            text_highRecord.SetText("历史最高分" + _curScore);

            pic_theResults.atlas = AtlasATutiral;
            pic_theResults.width = 196;
            pic_theResults.height = 88;
            pic_theResults.spriteName = "Text_The highest";

            RankPanelLogic.m_pIns.UpdatePlayerScore();
            // The current hero is recorded as the one that set the best.
            RankLogic.m_pIns.BestRole = GameRunningData.m_pIns.CurHeroType;
        }

        // For a first game the header shows this run's score, even when no record was beaten.
        if (firstPlayGame && !QinZiLogic.m_pIns.IsInQinZiMode)
            text_highRecord.SetText("历史最高分" + _curScore);
    }

	#region 点击了分享按钮

    ShareSuccessAwardTip shareSuccessAwardTipObj
    {
        get
        {
            if (null == _shareSuccessAwardTipObj)
            {
                _shareSuccessAwardTipObj = PopPackageLogic.m_pIns.RegistTip<ShareSuccessAwardTip>("ShareSuccessAwardTip");
                _shareSuccessAwardTipObj.Init(this);
            }
            return _shareSuccessAwardTipObj;
        }
    }

    /// <summary>
    /// Returns true only when the tip was visible and has now been hidden. Reading the property
    /// creates the tip if it does not exist yet.
    /// </summary>
    public bool HideHighScoreShareTip()
    {
        if (highScoreShareTipObj.gameObject.activeSelf)
        {
            highScoreShareTipObj.Hide();
            return true;
        }

        return false;
    }

    HighScoreShareTip highScoreShareTipObj
    {
        get
        {
            if (null == _highScoreShareTipObj)
            {
                _highScoreShareTipObj = PopPackageLogic.m_pIns.RegistTip<HighScoreShareTip>("HighScoreShareTip");
            }
            return _highScoreShareTipObj;
        }
    }

    public void ShareCodeInit(string _shareCode)
    {
        // int.Parse throws a FormatException on a string that is not a whole number.
        shareCode = int.Parse(_shareCode);
    }

    /// <summary>
    /// QinZi mode hides the share button and the award hint whatever state is passed.
    /// </summary>
    public void InitShareState(bool state)
    {
        if (state)
        {
            SharaBtnObj.SetActive(true);
        }
        else
        {
            SharaBtnObj.SetActive(false);
            ShareAwardTipObj.SetActive(false);
        }

        if (QinZiLogic.m_pIns.IsInQinZiMode)
        {
            SharaBtnObj.SetActive(false);
            ShareAwardTipObj.SetActive(false);
        }
    }

    public void ShareHighScorePanelShow()
    {
        highScoreShareTipObj.ShareHighScorePanelShow(GameRunningData.m_pIns.CurHeroType, RoleRunLogic.m_pIns.CurStatisticsInfo.Score, shareCode, QinZiLogic.m_pIns.IsInQinZiMode, newHisRecord, toDayBestScore);
    }

    #endregion

    #region 分享奖励的隐藏和显示
    /// <summary>
    /// Closes the success tip, then shows the award hint only while today's share award flag in
    /// local storage is 0; OnSharedCallback sets that flag to 1.
    /// </summary>
    public void ShareAwardTipsInit()
    {
        shareSuccessAwardTipObj.Show(false);

        //获得当天是否获得了分享奖励
        int state = LocalInfoLogic.m_pIns.GetInt("TodayShareAwardGet", 0);

        if (state == 0)
            ShareAwardTipObj.SetActive(true);
        else
            ShareAwardTipObj.SetActive(false);
    }

    public void Invoke_CloseShareAwardPanel()
    {
        shareSuccessAwardTipObj.Show(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }
    #endregion

    #region 展现具体奖励
    /// <summary>
    /// Hides every buff badge, both reward animation objects and the score effect; InitFinishPanel
    /// calls it so a new panel starts with none shown.
    /// </summary>
    public void HidBuffObj()
    {
        CoinBuffObj.SetActive(false);
        ScoreBuffObj.SetActive(false);
        RoleMaxBuffObj.SetActive(false);
        ActivityAwardBuffObj.SetActive(false);
        VipAwardBuffObj.SetActive(false);
        AnimaObj1.SetActive(false);
        AnimaObj2.SetActive(false);
        ScoreEffectAnim.gameObject.SetActive(false);
    }

    /// <summary>
    /// Must run before UpdateData, which copies totalScore into the run statistics.
    /// </summary>
    public void SetTotalScore(int _total)
    {
        totalScore = _total;
    }

    /// <summary>
    /// The values are fractions that UpdateData sums, so slot order does not change the result.
    /// </summary>
    public void SetEachScoreBuffValue(float _tSScore, float _tProScoreBuff, float _tLScore, float _tMBScore, float _tSuitBuff)
    {
        scoreBuffPreNumber[0] = _tSScore;//分数加成
        scoreBuffPreNumber[1] = _tProScoreBuff;//道具加成
        scoreBuffPreNumber[2] = _tLScore;//分数加成
        scoreBuffPreNumber[3] = _tMBScore;//老虎机加成
        scoreBuffPreNumber[4] = _tSuitBuff;
    }

    /// <summary>
    /// These are summed for the badge in UpdateData and are also added to coinRate in
    /// RoleMaxReward.
    /// </summary>
    public void SetEachCoinBuffValue(float _tSCoin, float _tProCoinBuff, float _tLCoin, float _tMBCoin)
    {
        coinBuffPreNumber[0] = _tSCoin;//金币加成
        coinBuffPreNumber[1] = _tProCoinBuff;//道具加成
        coinBuffPreNumber[2] = _tLCoin;//金币加成
        coinBuffPreNumber[3] = _tMBCoin;//老虎机加成
    }

    /// <summary>
    /// Lays out the buttons for the current mode and rebinds the main button; OnEnable calls it
    /// with the rank model flag and the forced rank flag.
    /// </summary>
    private void init(bool _isInRankModel, bool _forceSeeLocalRank)
    {
        enterRankLstTxt.gameObject.SetActive(_isInRankModel);
        restartGameTxt.gameObject.SetActive(!_isInRankModel);

        // The return button is hidden while a forced rank view is pending or in rank model.
        if (_forceSeeLocalRank || _isInRankModel)
        {
            returnBtn.gameObject.SetActive(false);
        }
        else
        {
            returnBtn.gameObject.SetActive(true);
        }

        // In QinZi mode the rank button keeps whatever state it already had.
        if (!QinZiLogic.m_pIns.IsInQinZiMode)
            rankBtn.gameObject.SetActive(!_isInRankModel);

        // Clearing first keeps repeated enables from stacking handlers. The handler is bound by
        // method name, so renaming either target breaks the button.
        invokeBtn.onClick.Clear();

        if (_isInRankModel)
            invokeBtn.onClick.Add(new EventDelegate(this, "Invoke_EnterRankLstPanel"));
        else
            invokeBtn.onClick.Add(new EventDelegate(this, "Invoke_RestartGame"));
    }

    /// <summary>
    /// Shows the waiting animation, requests the list for the current account, and brings the list
    /// panel in without waiting for the reply. The callbacks below stop the animation and then
    /// either fill the list or report the failure.
    /// </summary>
    public void Invoke_EnterRankLstPanel()
    {
        PopPackageLogic.m_pIns.ShowRequestCacheAnim(true, true);
        UILogic.m_pIns.RegistPanel(PANEL_NAME.RANKLST_PANEL, "CurRankPanel");
        Singleton<ServerLogic>.Instance.GetRankLstInfo(UserAccount.Instance.UID, getRankLstSuccess, getRankLstFail);
        UILogic.m_pIns.BringIn(PANEL_NAME.RANKLST_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);
    }

    private void getRankLstSuccess(string _rankJson)
    {
        PopPackageLogic.m_pIns.ShowRequestCacheAnim(false, false);
        if (Singleton<ClientRankLogic>.Instance.BInActivity)
        {
            // Only the part after the first '|' in the reply is parsed as the list JSON.
            JsonData _jsonObj = JsonMapper.ToObject(_rankJson.Split('|')[1]);
            Singleton<ClientRankLogic>.Instance.UpdateCurRankLst(_jsonObj, true);
            RankPanel.m_pIns.Invoke_ShowCurRankLst();
        }
        else
        {
            RankPanel.m_pIns.Invoke_ShowLastRankLst();
        }
    }

    /// <summary>
    /// A failed request stops the waiting animation and shows a retry message.
    /// </summary>
    private void getRankLstFail(string _param)
    {
        PopPackageLogic.m_pIns.ShowRequestCacheAnim(false, false);
        PopPackageLogic.m_pIns.ShowRequestFail("网络请求失败，请稍后重试！");
    }

    #endregion

    private void Start()
    {
        // A stored 1 means the rank prompt was accepted before; Inovke_EnterRankYes writes that
        // value.
        if (PGPlayerPrefs.GetInt("FirstEnterRankAsk1", 0) == 1)
        {
            couldEnterRank = true;
        }
    }

    RankAskTip rankAskTypObj
    {
        get
        {
            if (null == _rankAskTypObj)
            {
                _rankAskTypObj = PopPackageLogic.m_pIns.RegistTip<RankAskTip>("RankAskTip");
                _rankAskTypObj.Init(this);
            }
            return _rankAskTypObj;
        }
    }

    /// <summary> 点击了进入排行  -- 确定 </summary>
    public void Inovke_EnterRankYes()
    {
        rankAskTypObj.Show(false);
        PGPlayerPrefs.SetInt("FirstEnterRankAsk1", 1);

        StopSpecialEffect();

        UILogic.m_pIns.BringIn(PANEL_NAME.RANK_PANEL);
        RankPanelLogic.m_pIns.EnterRankPanel(true);
        SoundController.m_pIns.PlaySoundByName("Button");
    }
    /// <summary> 点击了进入排行  -- 取消 </summary>
    public void Invoke_EnterRankNo()
    {
        rankAskTypObj.Show(false);
        // Declining while a forced rank view is pending returns to the previous panel.
        if (RankLogic.m_pIns.ForceSeeRank)
            UILogic.m_pIns.BringLastPanelIn();
    }

    /// <summary> 点击了进入排行 </summary>
    public void Invoke_EnterRank()
    {
        // Refused in tutorial, before the exit unlock, and while a tutorial lock is pending;
        // otherwise it acts the same as accepting the prompt.
        if (TutorialManager.m_pIns.m_Enable)
            return;

        if (!CouldExitFinishPanel)
            return;

        if (IsForceIntoUpgrade || IsForceRestart)
            return;

        Inovke_EnterRankYes();
    }

    /// <summary>
    /// Plays the first box clip, then after one second playBoxAnim, which is called by name,
    /// switches to the second clip.
    /// </summary>
    public void ShowPackageAnim()
    {
        PackageAnim.gameObject.SetActive(true);
        PackageAnim.Play("JiesuanBox_Anim");
        Invoke("playBoxAnim", 1f);
    }

    void playBoxAnim()
    {
        PackageAnim.gameObject.SetActive(true);
        PackageAnim.Play("JiesuanBox_Anim1");
    }

    public void HidePackage()
    {
        PackageAnim.gameObject.SetActive(false);
    }

    public UILabel GetRestartGameTxt()
    {
        return restartGameTxt;
    }
    public UIButton GetReturnBtn()
    {
        return returnBtn;
    }
    #region 记录客户端所有动效

    /// <summary>
    /// Starts the effect sequence and locks the exit buttons again; CouldExitFinishPanel has to be
    /// raised again afterward.
    /// </summary>
    public void ShowSpecialEffect()
    {
        startShowEffect = true;
        CouldExitFinishPanel = false;
        HidePackage();
    }

    /// <summary>
    /// Fires the settlement effects one per interval. The large one fires after 0.4 seconds above
    /// the panel, the first small one 0.7 seconds later at firstPos, and the second 0.3 seconds
    /// after that at secondPos. Each plays a firework sound and is destroyed after one second.
    /// </summary>
    void playSpecialEffect()
    {
        effectTimer += Time.deltaTime;
        GameObject _temEffect = null;
        if (effectTimer > nextPlayTime)
        {
            if (playNumber == 0)
            {
                _temEffect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_SETTLE);
                _temEffect.transform.position = transform.position + new Vector3(0, 0.53f, -3);
                nextPlayTime = 0.7f;
                SoundController.m_pIns.PlaySoundByName("FireWork");
            }
            else if (playNumber == 1)
            {
                _temEffect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_SETTLE_SMALL);
                _temEffect.transform.position = transform.position + firstPos;
                nextPlayTime = 0.3f;
                SoundController.m_pIns.PlaySoundByName("FireWork");
            }
            else if (playNumber == 2)
            {
                _temEffect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_SETTLE_SMALL);
                _temEffect.transform.position = transform.position + secondPos;
                SoundController.m_pIns.PlaySoundByName("FireWork");
            }
            _temEffect.transform.eulerAngles = new Vector3(-90, 0, 0);
            playNumber++;
            Destroy(_temEffect, 1.0f);
            effectTimer = 0;
        }
    }

    /// <summary>
    /// Rewinding playNumber makes the next sequence start again from the large effect.
    /// </summary>
    public void StopSpecialEffect()
    {
        startShowEffect = false;
        playNumber = 0;
    }
    #endregion

    #region  在该有的地方添加强制强制升级
    /// <summary>
    /// 强制点击升级
    /// </summary>
    public void ForceIntoUpgrade()
    {
        // Sets the lock that restart, powerup and rank clicks honour, and points the finger at a
        // fixed screen position; Invoke_UpgradeRole or Force_SkipTutorial clears it.
        this.IsForceIntoUpgrade = true;
        TutorialDialogManager.m_pIns.ForceClick(new Vector3(-93f, 411f, 0f), "FingerAnim");
    }

    public void ForceRestart()
    {
        // Sets the lock that upgrade, powerup and rank clicks honour; Invoke_RestartGame clears
        // it.
        this.IsForceRestart = true;
        TutorialDialogManager.m_pIns.ForceClick(new Vector3(-170f, 968f, 0f), "FingerAnim");
    }
    #endregion

    public void Invoke_QinZiContinue()
    {
        StopSpecialEffect();
        MainPanelLogic.m_pIns.surplusNumberInit();

        SoundController.m_pIns.PlaySoundByName("Button");

        DisableSomeObj();

        // Grades are recorded before the check. With fewer than two games finished, the second
        // game starts; otherwise the result panel shows and the final result is computed.
        QinZiLogic.m_pIns.RecordGrades();

        if (!QinZiLogic.m_pIns.QinZiHaveFinishTwoGame())
        {
            QinZiLogic.m_pIns.StartSecondGame();
            UILogic.m_pIns.BringIn(PANEL_NAME.QINZI_PANEL);
            UILogic.m_pIns.PushPanel(PANEL_NAME.FINISH_PANEL);
        }
        else
        {
            UILogic.m_pIns.BringIn(PANEL_NAME.QINZIRESULT_PANEL);
            QinZiLogic.m_pIns.GetFinallyResult();
        }
    }

    #region 客户端收到微信好友分享回调
    public void OnSharedCallback(string _result)
    {
        // Any result starting with SUCCESS counts. The gem award of 2 is granted only while the
        // stored flag is 0, and later shares just close the tip.
        if (_result.StartsWith("SUCCESS"))
        {
            CollectInfoManager.instance.ShareSuccess();

            //检查是否获得了当天的分享奖励
            if (LocalInfoLogic.m_pIns.GetInt("TodayShareAwardGet", 0) == 0)
            {
                //提升显示分享成功
                shareSuccessAwardTipObj.Show(true);
                highScoreShareTipObj.Hide();

                //赠送宝石
                GameRunningData.m_pIns.UpdateGem(2);
                ShareAwardTipObj.SetActive(false);
                //记录今天已经获得分享的奖励
                LocalInfoLogic.m_pIns.SetInt("TodayShareAwardGet", 1);
            }
            else
            {
                highScoreShareTipObj.Hide();
            }
        }
        else
        {
            Debug.LogError("OnSharedCallback:" + "直接分享失败");
        }
    }
    #endregion

    #region 处理升级提示
    void onCouldUpgradeNumChangeHandler(int _num)
    {
        // Zero hides the upgrade count badge, and any other value shows the badge with that
        // number.
        if(_num == 0)
        {
            couldUpgradeNumTxt.gameObject.SetActive(false);
        }
        else
        {
            couldUpgradeNumTxt.gameObject.SetActive(true);

            couldUpgradeNumTxt.SetText(_num);
        }
    }
    #endregion


    #region 游戏模式选择状态
    void OnEnable()
    {
        // Refreshes the button layout for the current mode each time the panel is shown.
        init(Singleton<PrixLogic>.Instance.IsInRankModel, RankLogic.m_pIns.ForceSeeRank);

        onCouldUpgradeNumChangeHandler(Singleton<PowerupLogic>.Instance.CouldUpgradeItemNumbers);
    }

    void OnDisable()
    {
        // Hides every animation object so that the next showing starts with all of them hidden.
        theResultAnim.gameObject.SetActive(false);
        ScoreEffectAnim.gameObject.SetActive(false);
        CoinEffectAnim.gameObject.SetActive(false);
        CandyEffectAnim.gameObject.SetActive(false);
        for (index = 0; index < BuffAnim.Length; index++)
        {
            BuffAnim[index].gameObject.SetActive(false);
        }
        PackageAnim.gameObject.SetActive(false);
        anim_1.gameObject.SetActive(false);
        anim_2.gameObject.SetActive(false);
    }
    #endregion

    public void Invoke_Share()
    {
        GameUIController.m_pIns._invoke_Share();
    }

    public void Invoke_Return()
    {
        UILogic.m_pIns.BringLastPanelIn();
    }
}
