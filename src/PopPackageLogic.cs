/*
 * Runs the pop-up purchase, reward and notice prompts for the scene. Each prompt is loaded lazily
 * from a Resources prefab under "Tip/" the first time its accessor is read. It is then parented to
 * the shared pop-up root and, in most cases, registered and initialised with this component. The
 * public Show, Get and Invoke_ methods open or close those prompts, play a sound, and forward
 * purchases to PayManager. Start loads persisted counters for the special offer, the month package
 * and games played, and these decide which package pops. One shared callBack and one PaycallBack
 * carry completion actions between flows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Panel;

/// <summary>
/// 场景运行主逻辑
/// </summary>
public class PopPackageLogic : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it is null until this component has woken; other panels reach every
    /// handler through it.
    /// </summary>
    public static PopPackageLogic m_pIns = null;
    /// <summary>
    /// Checked by UpgradePanelPopPackage and PowerupPanelPopPackage; when false they return early.
    /// </summary>
    public bool ShowPopPackage = true;
    //免费礼包
    private FreePackageTip _freePackageTipObj;
    //超值礼包
    private OverValuePackageTip _overValuePackageTipObj;
    //至尊礼包
    private SuperPackageTip _superPackageTipObj;
    //18元3个月礼包
    public GameObject MonthPackage;
    //3月卡每日获得物品动画（200硬币100糖果30000金币）
    private MonthPackageTodayTip _monthPackageTodayTipObj;
    //支付失败弹板
    public GameObject FailureBuyPackage;
    //一直显示的，可以用来一次性大量购买的PKIF，一个月的
    public GameObject IconFaceMainPackage;
    //小熊买的包
    private PandaPackageTip _pandaPackageTipObj;

    /// <summary>
    /// Receives every prompt created through RegistTip&lt;T&gt;, and any object passed to
    /// RegistTip(GameObject); prompts made by LoadTip are not added.
    /// </summary>
    public List<GameObject> AllPackageParObjLst;

    /// <summary>
    /// Not set in the inspector: Awake copies it from CharacterPanelLogic, so it refers to that
    /// panel's button.
    /// </summary>
    [HideInInspector] public GameObject SpecialOfferBtn;
    [HideInInspector] public GameObject OverValueBtn;
    /// <summary>
    /// Lazy accessor: the first read instantiates and registers the prompt, then calls Init(this),
    /// and later reads return the cached one. Unity's overloaded null test also treats a destroyed
    /// prompt as null, so a destroyed prompt is rebuilt on the next read.
    /// </summary>
    public FreePackageTip freePackageTipObj
    {
        get
        {
            if (null == _freePackageTipObj)
            {
                _freePackageTipObj = this.RegistTip<FreePackageTip>("FreePackageTip");
                _freePackageTipObj.Init(this);
            }

            return _freePackageTipObj;
        }
    }
    public OverValuePackageTip overValuePackageTipObj
    {
        get
        {
            if (null == _overValuePackageTipObj)
            {
                _overValuePackageTipObj = this.RegistTip<OverValuePackageTip>("OverValuePackageTip");
                _overValuePackageTipObj.Init(this);
            }

            return _overValuePackageTipObj;
        }
    }
    public SuperPackageTip superPackageTipObj
    {
        get
        {
            if (null == _superPackageTipObj)
            {
                _superPackageTipObj = this.RegistTip<SuperPackageTip>("SuperPackageTip");
                _superPackageTipObj.Init(this);
            }

            return _superPackageTipObj;
        }
    }
    /// <summary>
    /// The prompt is hidden right after Init so it stays closed until ShowMonthPackageToday opens
    /// it. Start calls ConfigCurMonthPackage, which reads this accessor, so the prompt is created
    /// during Start.
    /// </summary>
    public MonthPackageTodayTip monthPackageTodayTipObj
    {
        get
        {
            if (null == _monthPackageTodayTipObj)
            {
                _monthPackageTodayTipObj = this.RegistTip<MonthPackageTodayTip>("MonthPackageTodayTip");
                _monthPackageTodayTipObj.Init(this);
                _monthPackageTodayTipObj.Show(false);
            }
            return _monthPackageTodayTipObj;
        }
    }
    public PandaPackageTip pandaPackageTipObj
    {
        get
        {
            if (null == _pandaPackageTipObj)
            {
                _pandaPackageTipObj = this.RegistTip<PandaPackageTip>("PandaPackageTip");
                _pandaPackageTipObj.Init(this);
            }

            return _pandaPackageTipObj;
        }
    }
    /// <summary>
    /// Reads CharacterPanelLogic.m_pIns, so that component must have woken before this one or the
    /// lookup fails.
    /// </summary>
    private void Awake()
    {
        m_pIns = this;

        SpecialOfferBtn = CharacterPanelLogic.m_pIns.SpecialOfferBtn;
        OverValueBtn = CharacterPanelLogic.m_pIns.OverValueBtn;
    }
    /// <summary>
    /// Adds without checking for duplicates; registering the same object twice lists it twice.
    /// </summary>
    public void RegistTip(GameObject _tipObj)
    {
        AllPackageParObjLst.Add(_tipObj);
    }
    /// <summary>
    /// Loads the prefab typed as T and clones it. It parents the clone to UILogic's pop-up root,
    /// then resets local position to zero and local scale to one, so the prompt sits centred at
    /// unit scale whatever the parent's transform is. If the prefab is missing, Resources.Load
    /// returns null and Instantiate throws.
    /// </summary>
    public T  RegistTip<T>(string _tipName) where T : MonoBehaviour
    {
        var _obj2 = Instantiate(Resources.Load<T>("Tip/"+_tipName)) as T;
        _obj2.transform.parent = UILogic.m_pIns.PopPackageRootTrans;
        _obj2.transform.localPosition = Vector3.zero;
        _obj2.transform.localScale = Vector3.one;
        RegistTip(_obj2.gameObject);
        return _obj2;
    }
    /// <summary>
    /// Same placement as RegistTip&lt;T&gt;, but the clone is not added to AllPackageParObjLst.
    /// </summary>
    public T LoadTip<T>(string _tipName) where T : MonoBehaviour
    {
        var _obj2 = Instantiate(Resources.Load<T>("Tip/" + _tipName)) as T;
        _obj2.transform.parent = UILogic.m_pIns.PopPackageRootTrans;
        _obj2.transform.localPosition = Vector3.zero;
        _obj2.transform.localScale = Vector3.one;
        return _obj2;
    }

    TweenScale monthTween;
    /// <summary>
    /// The tween comes from the DisMonthPackageTip, so the first read of MonthTween also creates
    /// that prompt.
    /// </summary>
    public TweenScale MonthTween
    {
        get
        {
            if (null == monthTween)
            {
                monthTween = disMonthTipObj.GetMonthTween();
            }
            return monthTween;
        }
    }
    RedeemGiftTip _redeemGiftTipObj;
    public RedeemGiftTip redeemGiftTipObj
    {
        get
        {
            if (null == _redeemGiftTipObj)
            {
                _redeemGiftTipObj = this.RegistTip<RedeemGiftTip>("RedeemGiftTip");
                _redeemGiftTipObj.Init(this);
            }

            return _redeemGiftTipObj;
        }
    }

    /// <summary>
    /// 1 means the special offer was bought. SpecialOfferBtnInit hides the button on 1, and the pop
    /// logic treats 0 as not bought. It is loaded from the "HaveBuySpecialOfferPackage" key in
    /// Start.
    /// </summary>
    public int haveBuySpecialOfferPackage = 0;
    /// <summary>
    /// Set to 1 and saved by GetMonthPackage; Invoke_BuyMonthPackageBtn checks the stored key
    /// rather than this field.
    /// </summary>
    private int haveBuyMonthPackage = 0;
    public int HaveBuyMonthPackage
    { get { return haveBuyMonthPackage; } }
    /// <summary>
    /// Read once in Start and never written by this class; FinishPanelClickPackage and
    /// characterPanelOtherPackage branch on it.
    /// </summary>
    private int timesPlayGame = 0;
    /// <summary>
    /// 是否已经领了当日的包；
    /// 如果领了，haveGetTodayMonthPackage置为1；
    /// </summary>
    public int haveGetTodayMonthPackage = 0;
    /// <summary>
    /// 记录购买月包后领取到的天数，从1开始；
    /// 每领取一次加一，超过7天后重置为1，同时HaveBuyMonthPackage存为0
    /// </summary>
    private int GetMonthPackageallDays = 1;
    /// <summary>
    /// True while the daily month-package prompt is open. characterPanelOtherPackage keeps
    /// rescheduling itself while it stays true.
    /// </summary>
    private bool isShowMonthPackageToday = false;


    /// <summary>
    /// 进入游戏弹出主页面购买包
    /// </summary>
    public bool IsShowPKIF = false;
    public UISprite IconFaceRMBSpr;
    /// <summary>
    /// One-shot completion action shared by several flows. Invoke_CloseSuccessBuyAllHeroPop,
    /// Invoke_ClosePackageCallback, Invoke_CloseHandRoleSucesssPanel and Invoke_CloseSuccessBuy
    /// (only when tIndex is 3) run it and then null it. Assigning it again replaces any pending
    /// action.
    /// </summary>
    public Action callBack;
    public GameObject SuccessBuyAllHeroPop;
    /// <summary>
    /// Turning the object off and on makes Unity run OnDisable and then OnEnable on its components,
    /// so enable-time setup runs again.
    /// </summary>
    public void CallBack_RefreshUI(GameObject _obj)
    {
        _obj.SetActive(false);
        _obj.SetActive(true);
    }
    /// <summary>
    /// The order matters. The fields must be loaded before SpecialOfferBtnInit reads
    /// haveBuySpecialOfferPackage. ConfigCurMonthPackage comes last because it derives the
    /// remaining days from GetMonthPackageallDays.
    /// </summary>
    void Start()
    {
        haveBuySpecialOfferPackage = LocalInfoLogic.m_pIns.GetInt("HaveBuySpecialOfferPackage", 0);
        haveBuyMonthPackage = LocalInfoLogic.m_pIns.GetInt("HaveBuyMonthPackage", 0);
        timesPlayGame = LocalInfoLogic.m_pIns.GetInt("TimesOfPlayGame", 0);
        // The key "GetMonthPackageallDay" matches the one Invoke_CloseMonthPackageToday writes;
        // the default of 1 means the first claim day.
        GetMonthPackageallDays = LocalInfoLogic.m_pIns.GetInt("GetMonthPackageallDay", 1);
        haveGetTodayMonthPackage = GamePlayerPrefsData.Instance.HaveGetTodayMonthPackage;
        SpecialOfferBtnInit();

        // 234特殊处理
        if (PGIAPManager.sharedInstance.payChannel == PAY_CHANNEL.PC_THREENET)
        {
            // Only on the PC_THREENET channel is the more-games button shown, and then only when
            // the alone-egame flag is set; other channels leave the button untouched.
            if (GameRunningData.m_pIns.m_bIsAloneEgame)
            {
                MoreGameBtnForEgame.SetActive(true);
            }
            else
            {
                MoreGameBtnForEgame.SetActive(false);
            }
        }
        ConfigCurMonthPackage();
    }
    // 第一次进来如果没买过超值礼包就要一直显示
    public void SpecialOfferBtnInit()
    {
        //以前是进入游戏的时候加载的SpecialOfferBtn，后来统一到CharacterPanel里去加载，这儿属于二重判断
        if (haveBuySpecialOfferPackage == 1)
        {
            // A bought offer always hides the button, whatever the countdown state.
            SpecialOfferBtn.SetActive(false);
        }
        else if (TimeLimitActivityColdDown.instance.m_bIsCountDownOver)
        {
            // Shown only once the time-limit countdown is over; if it is not over, the button
            // keeps its current state.
            SpecialOfferBtn.SetActive(true);
        }
    }
    #region 小熊角色界面弹购买
    /// <summary>
    /// C-弹出免费大礼包
    /// </summary>
    public void ShowFreePackage()
    {
        // 弹出面板
        freePackageTipObj.Show(true);
        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }
    /// <summary>
    /// D-弹出超值礼包
    /// </summary>
    public void ShowSpecialOfferPackage(bool _isReviver = false)
    {
        // Forwards to the tip owned by PayManager, always passing false.
        PayManager.m_pIns.specialOfferPackageTipObj.ShowSpecialOfferPackage(false);
        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }
    /// <summary>
    /// E-弹出特惠礼包
    /// </summary>
    public void ShowOverValuePackage()
    {
        // With the game-win UI enabled, the overview prompt opens first; otherwise the purchase
        // starts directly. The sound plays in both cases.
        if (GameUIController.m_pIns.enableGameWin)
        {
            overValuePackageTipObj.Show(true);
        }
        else
        {
            PayManager.m_pIns.Invoke_BuyOverValuePackage();
        }
        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }
    /// <summary>
    /// F-弹出至尊礼包
    /// </summary>
    public void ShowSuperPackage()
    {
        superPackageTipObj.Show(true);
        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }
    /// <summary>
    /// 弹出18元3个月礼包
    /// </summary>
    public void ShowMonthPackage()
    {
    }
    /// <summary>
    /// Uses the same enableGameWin split as ShowOverValuePackage. The tween is reset before playing
    /// so its scale-in animation restarts on every open.
    /// </summary>
    private void showMonthPackageNormal()
    {
        if (GameUIController.m_pIns.enableGameWin)
        {
            MonthPackage.SetActive(true);
            MonthTween.ResetToBeginning();
            MonthTween.PlayForward();
        }
        else
        {
            PayManager.m_pIns.Invoke_BuyMonthPackage();
        }
    }
    /// <summary>
    /// 全英雄大礼包
    /// </summary>
    AllHeroPackageTip _allHeroPackageTipObj;
    /// <summary>
    /// Lazy accessor for the all-hero prompt; the first read instantiates, registers and
    /// initialises it.
    /// </summary>
    AllHeroPackageTip allHeroPackageTipObj
    {
        get
        {
            if (null == _allHeroPackageTipObj)
            {
                _allHeroPackageTipObj = this.RegistTip<AllHeroPackageTip>("AllHeroPackageTip");
                _allHeroPackageTipObj.Init(this);
            }
            return _allHeroPackageTipObj;
        }
    }
    public void ShowAllHeroPackage()
    {
    }
    public void OpenAllHeroPackage()
    {
        // When every hero is already unlocked, nothing opens and no sound plays.
        if (!GameRunningData.m_pIns.IsAllHeroUnlcok())
        {
            allHeroPackageTipObj.Show(true);
            SoundController.m_pIns.PlaySoundByName("LevelUp");
        }
    }
    /// <summary>
    /// 显示Tip：每天领取硬币糖果礼包
    /// </summary>
    public void ShowMonthPackageToday()
    {
        // The flag is raised before the prompt opens so that characterPanelOtherPackage holds back
        // its random pop while the daily reward is on screen.
        isShowMonthPackageToday = true;
        monthPackageTodayTipObj.Show(true);
        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }
    /// <summary>
    /// 	显示头像礼包
    /// </summary>
    public void ShowIconFaceMainPackage()
    {

    }
    public void ShowIconFacePackage()
    {
        // Opens only while the IronFaceMan hero is in the YET_LOAD state. The hero must be present
        // in LoadedHeroInfoMap, because indexing a missing key throws.
        if (GameRunningData.m_pIns.LoadedHeroInfoMap[GameLogicNew.RoleLogicNew.HeroType.IronFaceMan].RoleRunningInfoObj.HeroState == Global.PERSON_STATE.YET_LOAD)
        {
            IconFaceMainPackage.SetActive(true);
            SoundController.m_pIns.PlaySoundByName("GetProp");
        }
    }
    NewYearPackageTip _newYearPackageTipObj;
    /// <summary>
    /// Unlike most accessors, this one does not call Init on the new prompt.
    /// </summary>
    NewYearPackageTip newYearPackageTipObj
    {
        get
        {
            if (null == _newYearPackageTipObj)
            {
                _newYearPackageTipObj = this.RegistTip<NewYearPackageTip>("NewYearPackageTip");
            }
            return _newYearPackageTipObj;
        }
    }
    public void HideNewYearPackage()
    {
        newYearPackageTipObj.Hide();
    }
    /// <summary>
    /// The count is refreshed first, so the prompt shows the final number before it is hidden when
    /// _isOver is true.
    /// </summary>
    public void RefreshNewYearPackageNum(bool _isOver, int _showNum)
    {
        newYearPackageTipObj.RefreshNewYearPackageNum(_isOver, _showNum);
        if (_isOver)
        {
            HideNewYearPackage();
        }
    }
    /// <summary>
    /// Opening the prompt also starts the activity's package-number countdown.
    /// </summary>
    public void Invoke_OpenIconFacePackage()
    {
        newYearPackageTipObj.Show(true);
        TimeLimitActivityColdDown.instance.StartPackageNumDown();
        SoundController.m_pIns.PlaySoundByName("Button");
    }
    /// <summary>
    /// Setting m_bIsCountDownOver lets the next SpecialOfferBtnInit call show SpecialOfferBtn,
    /// provided the special offer has not been bought.
    /// </summary>
    public void BuyPreferencePackageSuccess()
    {
        newYearPackageTipObj.Show(false);
        SoundController.m_pIns.PlaySoundByName("LevelUp");
        TimeLimitView.instance.IconFacePackageBtn_Obj.SetActive(false);
        TimeLimitActivityColdDown.instance.m_bIsCountDownOver = true;
    }
    public void Invoke_CloseDiscountIconFacePackage()
    {
        SoundController.m_pIns.PlaySoundByName("Button");
    }
    public void Invoke_CloseDisMonth()
    {
        SoundController.m_pIns.PlaySoundByName("Button");
    }
    //小熊的包被拉去和别的合并
    public void ShowPandaPackage()
    {
    }
    /// <summary>
    /// 关闭小熊礼包弹板
    /// </summary>
    public void ClosePandaPackage()
    {
        // Only hides the prompt; its first read creates it if needed.
        pandaPackageTipObj.Show(false);
    }
    /// <summary>
    /// I-领取免费大礼包
    /// </summary>
    public void GetFreePackage()
    {
        // The prompt itself grants the free package; this method only adds the sound.
        freePackageTipObj.GetFreePackage();
        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }
    /// <summary>
    /// 领取超值礼包
    /// </summary>
    public void GetOverValuePackage()
    {
        // ShowPackageGet(false) is set before the prompt opens; Invoke_CloseOverValuePackage sets
        // it back to true before hiding, so each open starts from the same state.
        overValuePackageTipObj.ShowPackageGet(false);
        // 弹出面板
        overValuePackageTipObj.Show(true);
        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }
    /// <summary>
    /// 领取全英雄礼包
    /// </summary>
    public void GetAllHeroPackage()
    {
        // The success pop opens before the package prompt closes, and the shop's package list is
        // refreshed so it reflects the purchase.
        SuccessBuyAllHeroPop.SetActive(true);
        allHeroPackageTipObj.Show(false);
        PowerupsPanelLogic.m_pIns.RefreshShopPackage();
        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }
    /// <summary>
    /// 关闭全英雄礼包购买成功弹窗
    /// </summary>
    public void Invoke_CloseSuccessBuyAllHeroPop()
    {
        // The pending action runs before the pop hides and the all-hero button updates, and it is
        // cleared so it cannot fire twice.
        if (null != callBack)
        {
            callBack();
            callBack = null;
        }
        SuccessBuyAllHeroPop.SetActive(false);
        allHeroPackageTipObj.Show(false);
        CharacterPanelLogic.m_pIns.UpdateAllHeroBtn();
        SoundController.m_pIns.PlaySoundByName("Button");
    }
    public void Invoke_ClosePackageCallback()
    {
        if (null != callBack)
        {
            callBack();
            callBack = null;
        }
    }
    /// <summary>
    /// 领取至尊礼包
    /// </summary>
    public void GetSuperPackage()
    {
        superPackageTipObj.ShowPackageGet(false);
        // 弹出面板
        superPackageTipObj.Show(true);
        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }
    /// <summary>
    /// 领取三月现金大放送
    /// </summary>
    public void GetMonthPackage()
    { //31元远古包购买
        // Both month-package views close before the daily prompt opens. The bought flag is then
        // set and saved, so a later Start reloads it as 1.
        disMonthTipObj.Show(false);
        MonthPackage.SetActive(false);
        ShowMonthPackageToday();
        haveBuyMonthPackage = 1;
        LocalInfoLogic.m_pIns.SetInt("HaveBuyMonthPackage", haveBuyMonthPackage);
    }
    /// <summary>
    /// 关闭免费礼包弹窗
    /// </summary>
    public void Invoke_CloseFreePackage()
    {
        freePackageTipObj.ShowPackageGet(true);
        freePackageTipObj.Show(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }
    /// <summary>
    /// 关闭超值礼包弹窗
    /// </summary>
    public void Invoke_CloseOverValuePackage()
    {
        overValuePackageTipObj.ShowPackageGet(true);
        overValuePackageTipObj.Show(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }
    /// <summary>
    /// 关闭至尊礼包弹窗
    /// </summary>
    public void Invoke_CloseSuperPackage()
    {
        superPackageTipObj.ShowPackageGet(true);
        superPackageTipObj.Show(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    /// <summary>
    /// 关闭18元3个月礼包
    /// </summary>
    public void Invoke_CloseMonthPackage()
    {
        MonthPackage.SetActive(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    /// <summary>
    /// 关闭当日三个月礼包领取
    /// 合上tip动画后，给对应的红票,糖果,硬币，调用函数调整三月礼包变量
    /// </summary>
    public void Invoke_CloseMonthPackageToday()
    {
        // The daily items are granted before the state moves on. Example: with the day count at 7,
        // it becomes 8, which is above 7. The stored bought flag, the stored today flag and the
        // stored day count are then reset to 0, 0 and 1. The in-memory fields keep their values
        // until Start reads storage again.
        PayManager.m_pIns.AcceptPurchaseItem(PayType.Item5);
        monthPackageTodayTipObj.Show(false);
        isShowMonthPackageToday = false;
        haveGetTodayMonthPackage = 1;
        GetMonthPackageallDays++;
        LocalInfoLogic.m_pIns.SetInt("GetMonthPackageallDay", GetMonthPackageallDays);
        // The today flag is stored through GamePlayerPrefsData, whereas the day count goes through
        // LocalInfoLogic.
        GamePlayerPrefsData.Instance.SethaveGetTodayMonthPackageValue(haveGetTodayMonthPackage);
        SoundController.m_pIns.PlaySoundByName("Button");
        if (GetMonthPackageallDays > 7)
        {
            LocalInfoLogic.m_pIns.SetInt("HaveBuyMonthPackage", 0);
            GamePlayerPrefsData.Instance.SethaveGetTodayMonthPackageValue(0);
            LocalInfoLogic.m_pIns.SetInt("GetMonthPackageallDay", 1);
        }

    }

    /// <summary>
    /// 领取BONUS->购买奖励弹板显示当前获得的糖果与金币，
    /// 得到当天购买的包的具体信息
    /// </summary>
    /// 
    //当前获得的糖果与金币
    private int hadGetMonthPackageDays;
    private int remainderDays;
    private int remainderCandys;
    private int remainderCoins;
    /// <summary>
    /// Length, in claim days, of one month-package period; ConfigCurMonthPackage counts the
    /// remaining days against it.
    /// </summary>
    private readonly int oneMonthDays = 7;
    /// <summary>
    /// Derives what is left of the package from the claimed-day count. Example: with 3 days
    /// claimed, 4 days remain, which gives 4 × 30 × 1000 = 120000 coins and 4 × 100 = 400 candies.
    /// These are passed to the daily prompt.
    /// </summary>
    public void ConfigCurMonthPackage()
    {
        hadGetMonthPackageDays = GetMonthPackageallDays;
        remainderDays = oneMonthDays - hadGetMonthPackageDays;
        remainderCoins = remainderDays * 30 * 1000;
        remainderCandys = remainderDays * 100;
        monthPackageTodayTipObj.ConfigCurMonthPackage(hadGetMonthPackageDays, remainderDays, remainderCandys, remainderCoins);
    }
    /// <summary>
    /// 关闭18元头像礼包
    /// </summary>
    public void Invoke_CloseIconFacePackage()
    {
        IconFaceMainPackage.SetActive(false);
        SoundController.m_pIns.PlaySoundByName("Button");
        // The PK progress view is shown, and IsShowPKIF cleared, only when the flag is set and the
        // PK entrance panel is current; otherwise the flag stays for a later close.
        if (IsShowPKIF && UILogic.m_pIns.CurPanelName == PANEL_NAME.PKENTERANCEPANEL)
        {
            IsShowPKIF = false;
            PKEntrancePanelLogic.m_pIns.ShowPKProgress();
        }
    }
    #endregion

    #region 弹包子方法
    /// <summary>
    /// 角色界面弹包
    /// </summary>
    public void CharacterPanelPopPackage()
    {

    }
    /// <summary>
    /// 主要负责间邀更新包
    /// 强制弹包
    /// </summary>
    private void characterPanelOtherPackage()
    {
        // Invoke by method name reaches this private method too; the check repeats every 2 seconds
        // until the daily prompt has closed.
        if (isShowMonthPackageToday)
        {
            //当日礼包弹窗还在显示，2秒后再检查
            Invoke("characterPanelOtherPackage", 2);
        }
        else
        {
            // When IAP tips are disabled nothing pops, and no retry is scheduled.
            if (!GameUIController.m_pIns.enable_IAP_tip)
            {
                return;
            }

            // One draw is shared by all the thresholds in the cascade, so the ranges do not
            // overlap. For example, with the super role active and the special offer not bought:
            // [0, 0.1) opens the special offer, [0.1, 0.3) takes the all-hero branch, and anything
            // higher opens nothing.
            float _random = UnityEngine.Random.Range(0f, 1f);
            if (ActivityLogic.m_pIns.IsSuperRoleActive())
            {
                if (haveBuySpecialOfferPackage == 0)
                {
                    if (_random < 0.1f)
                    {
                        PayManager.m_pIns.specialOfferPackageTipObj.ShowSpecialOfferPackage(false);
                    }
                    else if (_random < 0.3f)
                    {
                        ShowAllHeroPackage();
                    }
                }
                else if (timesPlayGame >= 3)
                {
                    if (_random < 0.1f)
                    {
                        ShowAllHeroPackage();
                    }
                    else if (_random < 0.2f)
                    {
                        ShowIconFaceMainPackage();
                    }
                    else if (_random < 0.3f)
                    {
                        ShowOverValuePackage();
                    }
                }
            }
            else
            {
                // Without the super role, the special offer pops 30% of the time until it is
                // bought.
                if (haveBuySpecialOfferPackage == 0)
                {
                    if (_random < 0.3f)
                    {
                        PayManager.m_pIns.specialOfferPackageTipObj.ShowSpecialOfferPackage(false);
                    }
                }
                else if (timesPlayGame >= 5)
                {
                    if (_random < 0.15f)
                    {
                        ShowOverValuePackage();
                    }
                    else if (_random < 0.3f)
                    {
                        ShowIconFaceMainPackage();
                    }
                }
            }
            
        }
    }
    /// <summary>
    /// Divisor applied to every threshold in finishPop. At 1 the thresholds apply as written; a
    /// larger value shrinks every band.
    /// </summary>
    private float tProba = 1;
    /// <summary>
    /// When false, finishPop skips the icon-face band and falls through to the next branch.
    /// </summary>
    private bool showIron = true;
    /// <summary>
    /// Gates the last branch of finishPop; in the non-super case it gates the over-value package,
    /// not the all-hero one.
    /// </summary>
    private bool showAllHero = true;
    /// <summary>
    /// Only finishPop writes this field, and it never writes 0 back. The first random pick
    /// therefore repeats on every later call for the life of this component.
    /// </summary>
    private int packageIndex = 0; // 0:主弹窗 1:免费礼包 2:超值礼包  3:冰脸礼包  4:全英雄礼包
    /// <summary>
    /// 游戏结束弹包
    /// </summary>
    public void FinishPanelPopPackage()
    {
    }
    /// <summary>
    /// 游戏结束点击就弹包
    /// </summary>
    public void FinishPanelClickPackage()
    {
        // Games 1 and 3 open the free package and game 2 opens the special offer. Every other
        // count, including 0, goes to finishPop.
        switch (timesPlayGame)
        {
            case 1:
                ShowFreePackage();
                break;
            case 2:
                PayManager.m_pIns.specialOfferPackageTipObj.ShowSpecialOfferPackage(false);
                break;
            case 3:
                ShowFreePackage();
                break;
            default:
                finishPop();
                break;
        }
    }
    //第四次开始下面随机弹出三个礼包
    private void finishPop()
    {
        // Only the first successful roll picks a package. For example, with the super role active
        // and tProba at 1: a draw of 0.2 opens over-value and stores 2; 0.5 opens icon-face when
        // showIron is set; 0.8 takes the all-hero branch. If showAllHero is false, 0.8 opens
        // nothing and the index stays 0, so the next call rolls again.
        if (packageIndex == 0)
        {
            float _random = UnityEngine.Random.Range(0f, 1f);

            if (ActivityLogic.m_pIns.IsSuperRoleActive())
            {
                if (_random < 0.1f / tProba)
                {
                    ShowFreePackage();
                    packageIndex = 1;
                }
                else if (_random < 0.35f / tProba)
                {
                    ShowOverValuePackage();
                    packageIndex = 2;
                }
                else if (showIron && _random < 0.6f / tProba)
                {
                    ShowIconFaceMainPackage();
                    packageIndex = 3;
                }
                else if (showAllHero)
                {
                    ShowAllHeroPackage();
                    packageIndex = 4;
                }
            }
            else
            {
                // Without the super role there are two bands: [0, 0.1) opens the free package and,
                // with showIron set, [0.1, 0.7) opens icon-face. The rest open over-value when
                // showAllHero is true.
                if (_random < 0.1f / tProba)
                {
                    ShowFreePackage();
                    packageIndex = 1;
                }
                else if (showIron && _random < 0.7f / tProba)
                {
                    ShowIconFaceMainPackage();
                    packageIndex = 3;
                }
                else if (showAllHero)
                {
                    ShowOverValuePackage();
                    packageIndex = 2;
                }
            }
        }
        else
        {
            // Replays the stored pick without drawing; indices other than 1 to 4 open nothing.
            switch (packageIndex)
            {
                case 1: ShowFreePackage(); break;

                case 2: ShowOverValuePackage(); break;

                case 3: ShowIconFaceMainPackage(); break;

                case 4: ShowAllHeroPackage(); break;
            }
        }
    }
    public void UpgradePanelPopPackage()
    {
        // Returns early when the game-win UI is disabled, during the tutorial, when ShowPopPackage
        // is false, or when IAP tips are off.
        if (!GameUIController.m_pIns.enableGameWin)
        {
            return;
        }
        if (TutorialManager.m_pIns.m_Enable || !ShowPopPackage || !GameUIController.m_pIns.enable_IAP_tip)
        {
            return;
        }
    }
    public void PowerupPanelPopPackage()
    {
        if (!GameUIController.m_pIns.enableGameWin)
        {
            return;
        }
        if (TutorialManager.m_pIns.m_Enable || !ShowPopPackage || !GameUIController.m_pIns.enable_IAP_tip)
        {
            return;
        }
    }
    /// <summary>
    /// 角色道具初始界面的弹包
    /// </summary>
    public void ItemBeginPanelPopPackage()
    {

    }

    /// <summary>
    /// 角色初始界面的弹包
    /// </summary>
    public void InitPanelPopPackage()
    {
    }
    /// <summary>
    /// 得到概率值（每个方法调用一次）
    /// </summary>
    /// <param name="probability"></param>
    private bool GetResultByProbability(float probability)
    {
        return UnityEngine.Random.Range(0f, 1f) < probability;
    }
    #endregion

    #region 角色满级
    MaxLevelTip _maxLvTipObj;
    /// <summary>
    /// Lazy accessor that registers the prompt without calling Init on it.
    /// </summary>
    MaxLevelTip maxLvTipObj
    {
        get
        {
            if (null == _maxLvTipObj)
            {
                _maxLvTipObj = this.RegistTip<MaxLevelTip>("MaxLevelTip");
            }
            return _maxLvTipObj;
        }
    }
    /// <summary>
    /// 显示最大等级
    /// </summary>
    public void ShowMaxLevel()
    {
        // The first argument is the current hero type minus one, while the role name is looked up
        // with the unshifted value.
        maxLvTipObj.ShowMaxLevel(GameRunningData.m_pIns.CurHeroType - 1, RolePropertyManager.m_pIns.GetRoleName(GameRunningData.m_pIns.CurHeroType));
        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }
    /// <summary>
    /// 关闭英雄等级特效
    /// </summary>
    public void Invoke_CloseMaxLevel()
    {
        SoundController.m_pIns.PlaySoundByName("Button");
        // The role model's special effect is replayed only when the character panel is current.
        if (UILogic.m_pIns.CurPanelName == PANEL_NAME.CHARACTER_PANEL)
        {
            RoleModel.m_pIns.ShowSpecialEffect();
        }
    }
    #endregion
    #region 购买支付成功
    SuccessPayTip _successPayTipObj;
    public SuccessPayTip successPayTipObj
    {
        get
        {
            if (null == _successPayTipObj)
            {
                _successPayTipObj = this.RegistTip<SuccessPayTip>("SuccessPayTip");
                _successPayTipObj.Init(this);
            }
            return _successPayTipObj;
        }
    }

    /// <summary>
    /// Remembers the last index given to ShowSuccessBuy, starting at -1. Invoke_CloseSuccessBuy
    /// runs callBack only when it is 3.
    /// </summary>
    int tIndex = -1;
    public void ShowSuccessBuy(CURRENCY_TYPE _type, int _number, int _index)
    {
        tIndex = _index;
        successPayTipObj.ShowSuccessBuy(_type, _number, _index);
    }

    /// <summary>
    /// 关闭购买成功弹窗
    /// </summary>
    public void Invoke_CloseSuccessBuy()
    {
        // The role-exchange work runs first, before the success prompt closes and the shared
        // cleanup that follows.
        if (SuitCharacterPanel.m_pInstance.Buy2ExchangeRole)
        {
            // The exchange path applies only when the current panel shows XiaoMing: the character
            // panel's previewed role, the main panel, or the rank detail panel.
            if ((UILogic.m_pIns.CurPanelName == PANEL_NAME.CHARACTER_PANEL && CharacterPanelLogic.m_pIns.PreSeeRoleType == GameLogicNew.RoleLogicNew.HeroType.XiaoMing)
                || (UILogic.m_pIns.CurPanelName == PANEL_NAME.MAIN_PANEL && MainPanelLogic.m_pIns.IsXiaoMing())
                || (UILogic.m_pIns.CurPanelName == PANEL_NAME.RANKDETAIL_PANEL && RankDetailPanel.m_pIns.IsXiaoMing()))
            {
                // When both the role and the cloth are being bought, the exchange tier comes from
                // the combined coin need kept by the suit panel.
                if (SuitCharacterPanel.m_pInstance.PurchaseBothRoleAndCloth)
                {
                    ExchangeIndex = ComputeIndexByCoinsNeed(SuitCharacterPanel.m_pInstance.curNeedCoin4Two);
                    GemExCoin4Suit(ExchangeIndex);

                }
                else
                {
                    // The first entry of the unlock cost is compared with the player's gold.
                    CurrencyTypeValuePair[] _resourceMap = GameRunningData.m_pIns.ComputeUnlockNeed(GameLogicNew.RoleLogicNew.HeroType.XiaoMing);

                    if (_resourceMap == null)
                    {
                        // Writes every chip config entry as key, tab, value to the error log.
                        foreach (var item in ChipManager.m_pIns.ConfigInfo.ConfigInfoMap)
                        {
                            Debug.LogError(item.Key + "\t" + item.Value.ToString());
                        }
                    }
                    if (!GameRunningData.m_pIns.CurrencyInfoMap.ContainsKey(CURRENCY_TYPE.GOLD))
                    {
                        Debug.LogError("No CURRENCY_TYPE.GOLD");
                    }
                    // Example: a cost of 30000 with 12000 gold leaves a shortfall of 18000, which
                    // maps to tier 1. When the cost is below the current gold, the exchange uses
                    // the ExchangeIndex already stored.
                    if ((int)_resourceMap[0].CurrencyValue >= (int)GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue)
                    {
                        ExchangeIndex = ComputeIndexByCoinsNeed((int)(_resourceMap[0].CurrencyValue - GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue));
                        GemExCoin4Suit(ExchangeIndex);
                    }
                    else
                        Invoke_GemExCoin4Suit();
                }
                // The role switch happens after the exchange has been requested.
                SuitCharacterPanel.m_pInstance.SwitchRole(GameLogicNew.RoleLogicNew.HeroType.XiaoMing);
            }
            else
            {
                // Outside the XiaoMing context, the suit panel's own buy-role flow continues.
                SuitCharacterPanel.m_pInstance.Invoke_BuyNewRoleEnough();
            }
        }

        // These steps run on every close, whether or not the exchange path was taken.
        successPayTipObj.Show(false);
        PayManager.m_pIns.purchaseSuccess = false;
        SoundController.m_pIns.PlaySoundByName("Button");
        PayManager.m_pIns.ShowBuyRoleSuccess();

        //要以下方法，才可以执行吃糖果逻辑
        if (MainPanelLogic.m_pIns.buyItem)
        {
            if (MainPanelLogic.m_pIns.buyItemIndex == 1)
            {
                MainPanelLogic.m_pIns.Invoke_BuyIPDash();
                CollectInfoManager.instance.FinishBuyItem("IPDash");
            }
            else if (MainPanelLogic.m_pIns.buyItemIndex == 2)
            {
                MainPanelLogic.m_pIns.Invoke_BuyIPShield();
                CollectInfoManager.instance.FinishBuyItem("IPShield");
            }
            else
            {
                MainPanelLogic.m_pIns.Invoke_BuyIPHealHP();
                CollectInfoManager.instance.FinishBuyItem("IPHealHP");
            }
            MainPanelLogic.m_pIns.buyItem = false;
        }
        // The question panel may not exist, so its instance is null-checked before its chance flag
        // is read.
        if (QuestionPanelLogic.m_pIns != null)
        {
            if (QuestionPanelLogic.m_pIns.BuyQuesChance)
            {
                QuestionPanelLogic.m_pIns.Invoke_MoreAnswerChanceYes();
                QuestionPanelLogic.m_pIns.BuyQuesChance = false;
            }
        }
        if (tIndex == 3)//Buy IPackage
        {
            if (null != callBack)
            {
                callBack();
                callBack = null;
            }
        }

        // Resumes the suit panel's candy-enough purchase if one was in progress when the payment
        // started.
        if (SuitCharacterPanel.m_pInstance.m_bIsBuying)
        {
            SuitCharacterPanel.m_pInstance.Invoke_CandyEnoughBuyBtn();
        }
        // The suit purchase resumes only when the previewed role is not XiaoMing, since that case
        // went through the exchange path above; the flag is then cleared.
        if (SuitCharacterPanel.m_pInstance.BuySuitIAP && CharacterPanelLogic.m_pIns.PreSeeRoleType != GameLogicNew.RoleLogicNew.HeroType.XiaoMing)
        {
            SuitCharacterPanel.m_pInstance.Invoke_BuyNewSuitBtn(0, 0);
            SuitCharacterPanel.m_pInstance.BuySuitIAP = false;
        }
        // The rank detail buttons refresh so they reflect the new ownership.
        if (UILogic.m_pIns.CurPanelName == PANEL_NAME.RANKDETAIL_PANEL)
        {
            RankDetailPanel.m_pIns.RefreshBtnShow();
        }
    }
    #endregion


    #region 二次确认弹板消耗棒棒糖购买
    public WSecConfirm2Tip wSecTip;

    /// <summary>
    /// The price is labelled with the lollipop suffix. The callback goes into PaycallBack, the same
    /// field ShowSecConfirmTip fills, so whichever is called last decides what
    /// Invoke_SecConfirmTip_OK runs.
    /// </summary>
    public void ShowSecTip(int price, string content, System.Action callBack)
    {
        wSecTip.gameObject.SetActive(true);
        wSecTip.Init(price + "棒棒糖", content);

        PaycallBack = callBack;
    }

    public void CloseSecTip()
    {
        wSecTip.gameObject.SetActive(false);
    }
    #endregion

    #region 支付失败
    /// <summary>
    /// 每次支付失败后会弹出来
    /// </summary>
    public void ShowFailureBuy()
    {
        // The tween is reset before playing so the pop animates from its start on every failure.
        FailureBuyPackage.SetActive(true);
        FailureBuyTween.ResetToBeginning();
        FailureBuyTween.PlayForward();
    }

    public void Invoke_CloseFailureBuy()
    {
        FailureBuyPackage.SetActive(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }
    #endregion

    #region buy package
    public void Invoke_BuyMonthPackageBtn()
    {
        // The stored key, not the in-memory field, decides; with it at 1 the tap does nothing, and
        // not even the sound plays.
        int _isBuyXMonthPackage = LocalInfoLogic.m_pIns.GetInt("HaveBuyMonthPackage", 0);
        if (_isBuyXMonthPackage == 1)
        {
            return;
        }
        PayManager.m_pIns.Invoke_BuyMonthPackage();
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_BuyOverValuePackageBtn()
    {
        PayManager.m_pIns.Invoke_BuyOverValuePackage();
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_BuySuperPackageBtn()
    {
        PayManager.m_pIns.Invoke_BuySuperPackage();
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    #endregion

    #region 游戏中金币棒棒糖不足
    NeedMoreCoinCandyTip _needMoreCoinCandyTipObj;
    public NeedMoreCoinCandyTip needMoreCoinCandyTipObj
    {
        get
        {
            if (null == _needMoreCoinCandyTipObj)
            {
                _needMoreCoinCandyTipObj = this.RegistTip<NeedMoreCoinCandyTip>("NeedMoreCoinCandyTip");
                _needMoreCoinCandyTipObj.Init(this);
            }
            return _needMoreCoinCandyTipObj;
        }
    }

    /// <summary>
    /// Purchase passed to PayManager when Invoke_GetMoreCoinCandyYES runs.
    /// </summary>
    [HideInInspector]
    public PayType curBuyIndex;

    /// <summary>
    /// Coin amount of the exchange tier last chosen by GetNeedGems; it is shown in the need-more
    /// prompt.
    /// </summary>
    private int coinNum;
    /// <summary>
    /// Exchange tier from 0 to 3, set by GetNeedGems or by Invoke_CloseSuccessBuy, and used by the
    /// gem-to-coin exchange calls.
    /// </summary>
    private int exchangeIndex;
    public int ExchangeIndex
    {
        get { return exchangeIndex; }
        set { exchangeIndex = value; }
    }

    /// <summary>
    /// Set when the player accepts a gem exchange and cleared when they refuse; the character
    /// screen reads it too.
    /// </summary>
    private bool needExchangeCoin = false;
    public bool NeedExchangeCoin
    {
        get { return needExchangeCoin; }
        set { needExchangeCoin = value; }
    }

    /// <summary>
    /// GetNeedGems must run first, because it also sets coinNum and ExchangeIndex, and both are
    /// then handed to the prompt.
    /// </summary>
    public void ShowNeedMoreCoinCandy(CURRENCY_TYPE _type, int _curCost)
    {
        int _needGems = GetNeedGems(_curCost);
        needMoreCoinCandyTipObj.ShowNeedMoreCoinCandy(_type, _curCost, _needGems, coinNum, beIn360Mode);

    }

    public void Invoke_GemExCoin()
    {
        NeedExchangeCoin = true;
        // Uses the tier chosen by the last GetNeedGems call.
        PowerupsPanelLogic.m_pIns.GemExchangeCoin(ExchangeIndex);
        needMoreCoinCandyTipObj.Show(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_GemExCoin4Suit()
    {
        GemExCoin4Suit(ExchangeIndex);
    }

    /// <summary>
    /// Runs the suit-specific exchange for the given tier; Invoke_GemExCoin4Suit passes the stored
    /// ExchangeIndex.
    /// </summary>
    public void GemExCoin4Suit(int _index)
    {
        PowerupsPanelLogic.m_pIns.GemExchangeCoin4SuitAbout(_index);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    /// <summary>  获取需要兑换的金币和棒棒糖数量
    /// </summary>
    public int GetNeedGems(int _curCost)
    {
        int _needGems = 0;
        if (_curCost <= 10000)
        {
            _needGems = 30;
            coinNum = 10000;
            ExchangeIndex = 0;
        }
        else if (_curCost > 10000 && _curCost <= 25000)
        {
            _needGems = 60;
            coinNum = 25000;
            ExchangeIndex = 1;
        }
        else if (_curCost > 25000 && _curCost <= 55000)
        {
            _needGems = 120;
            coinNum = 55000;
            ExchangeIndex = 2;
        }
        else
        {
            _needGems = 200;
            coinNum = 98000;
            ExchangeIndex = 3;
        }
        return _needGems;
    }

    /// <summary>
    /// Uses the same tier boundaries as GetNeedGems but only returns the coin amount, without
    /// touching any field.
    /// </summary>
    public int GetExchangeCoins(int _curCost)
    {
        if (_curCost <= 10000)
        {
            return 10000;
        }
        else if (_curCost > 10000 && _curCost <= 25000)
        {
            return 25000;
        }
        else if (_curCost > 25000 && _curCost <= 55000)
        {
            return 55000;
        }
        else
        {
            return 98000;
        }
    }
    #region 棒棒糖购买金币
    public void Invoke_GetMoreCoinCandyYES()
    {
        GetMoreCoinCandyYES(curBuyIndex);
    }
    public void GetMoreCoinCandyYES(PayType _payType)
    {
        // The prompt closes before the purchase starts.
        needMoreCoinCandyTipObj.Show(false);
        SoundController.m_pIns.PlaySoundByName("Button");
        PayManager.m_pIns.callPluginPurchase(_payType);
    }
    #endregion
    public void Invoke_GetMoreCoinCandyNO()
    {
        SoundController.m_pIns.PlaySoundByName("Button");
        // Refusing also abandons the pending role exchange, so Invoke_CloseSuccessBuy will not
        // start it later.
        SuitCharacterPanel.m_pInstance.Buy2ExchangeRole = false;
        m_pIns.NeedExchangeCoin = false; //因为这个字段在角色界面也要用到，所以合起去了
        needMoreCoinCandyTipObj.Show(false);
    }

    /// <summary>
    /// Uses the same boundaries as GetNeedGems. Example: a need of 18000 returns 1. The local
    /// variable shadows the field, so ExchangeIndex is left unchanged and callers must assign the
    /// result.
    /// </summary>
    public int ComputeIndexByCoinsNeed(int _needCoins)
    {
        int exchangeIndex = 0;
        if (_needCoins <= 10000)
        {
            exchangeIndex = 0;
        }
        else if (_needCoins > 10000 && _needCoins <= 25000)
        {
            exchangeIndex = 1;
        }
        else if (_needCoins > 25000 && _needCoins <= 55000)
        {
            exchangeIndex = 2;
        }
        else
        {
            exchangeIndex = 3;
        }
        return exchangeIndex;
    }
    #endregion

    #region 解锁英雄成功方法
    UnlockSuccessTip _unlockSuccessTipObj;
    public UnlockSuccessTip unlockSuccessTipObj
    {
        get
        {
            if (null == _unlockSuccessTipObj)
            {
                _unlockSuccessTipObj = this.RegistTip<UnlockSuccessTip>("UnlockSuccessTip");
            }
            return _unlockSuccessTipObj;
        }
    }
    /// <summary>
    /// The prompt opens before the character panel's update and unlock state is refreshed.
    /// </summary>
    public void HandRoleSucesss(int _index)
    {
        unlockSuccessTipObj.HandRoleSucesss(_index, RolePropertyManager.m_pIns.GetRoleName(_index));
        CharacterPanelLogic.m_pIns.RefreshUpdateAndUnlockState();
        SoundController.m_pIns.PlaySoundByName("GetProp");
    }

    public void Invoke_CloseHandRoleSucesssPanel()
    {
        // The pending action runs first and is cleared. The PK progress and rank detail refreshes
        // then apply only on their own panels.
        if (null != callBack)
        {
            callBack();
            callBack = null;
        }
        SoundController.m_pIns.PlaySoundByName("Button");
        if (IsShowPKIF && UILogic.m_pIns.CurPanelName == PANEL_NAME.PKENTERANCEPANEL)
        {
            IsShowPKIF = false;
            PKEntrancePanelLogic.m_pIns.ShowPKProgress();
        }
        if (UILogic.m_pIns.CurPanelName == PANEL_NAME.RANKDETAIL_PANEL)
        {
            RankDetailPanel.m_pIns.RefreshBtnShow();
        }
    } 
    #endregion
    public GameObject ConnectionFailed;
    public void ShowConnectionFailedPanel()
    {
        ConnectionFailed.SetActive(true);
    }
    public void Invoke_CloseConnectPanel()
    {
        // Closing the connection-failed panel quits the application.
        Application.Quit();
    }

    RequestFailTip _requestFailTipObj;

    public RequestFailTip requestFailTipObj
    {
        get
        {
            if (null == _requestFailTipObj)
            {
                _requestFailTipObj = this.RegistTip<RequestFailTip>("RequestFailTip");
                _requestFailTipObj.Init(this);
            }
            return _requestFailTipObj;
        }
    }

    public void ShowRequestFailTip()
    {
        requestFailTipObj.Show(true);
    }

    public void Invoke_CloseRequestFailTip()
    {
        requestFailTipObj.Show(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    private bool beIn360Mode = false;

    public GameObject MoreGameBtnForEgame;

    public void Invoke_IAPBuy_360_Gem()
    {
        needMoreCoinCandyTipObj.Show(false);
        // The 360 gem purchase always uses Item17, and the coin purchase below uses Item16.
        PayManager.m_pIns.callPluginPurchase(PayType.Item17);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_IAPBuy_360_Coin()
    {
        needMoreCoinCandyTipObj.Show(false);
        PayManager.m_pIns.callPluginPurchase(PayType.Item16);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    // 234特殊处理
    public void Invoke_MoreGame()
    {
        if (PGIAPManager.sharedInstance.payChannel == PAY_CHANNEL.PC_THREENET)
        {
            // Only on the PC_THREENET channel is payInfo cast to PayThreeNet; other channels get
            // just the sound.
            PayThreeNet _pay = (PayThreeNet)PGIAPManager.sharedInstance.payInfo;
            _pay.More();
        }
        SoundController.m_pIns.PlaySoundByName("Button");
    }
    #region redeem
    public GameObject RedeemFailedPanel;
    public GameObject RedeemNetFailedPanel;
    GiftAwardLogic _giftAwardLogic;
    /// <summary>
    /// Taken from the redeem-success prompt's GameObject, so the first read also creates that
    /// prompt.
    /// </summary>
    GiftAwardLogic giftAwardLogic
    {
        get
        {
            if (null == _giftAwardLogic)
            {
                _giftAwardLogic = redeemGiftSuccessTipObj.GetComponent<GiftAwardLogic>();
            }
            return _giftAwardLogic;
        }
    }

    RedeemGiftSuccessTip _redeemGiftSuccessTipObj;
    public RedeemGiftSuccessTip redeemGiftSuccessTipObj
    {
        get
        {
            if (null == _redeemGiftSuccessTipObj)
            {
                _redeemGiftSuccessTipObj = this.RegistTip<RedeemGiftSuccessTip>("RedeemGiftSuccessTip");
                _redeemGiftSuccessTipObj.Init(this);
            }
            return _redeemGiftSuccessTipObj;
        }
    }


    public void Invoke_OpenRedeemPanel()
    {
        redeemGiftTipObj.Show(true);
        SoundController.m_pIns.PlaySoundByName("Button");
        // The code field is cleared after the panel opens, so each visit starts empty.
        redeemGiftTipObj.CDK.value = string.Empty;
    }


    public void Invoke_CloseRedeemPanel()
    {
        redeemGiftTipObj.Show(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_CloseRedeemFailedPanel()
    {
        RedeemFailedPanel.SetActive(false);
        RedeemNetFailedPanel.SetActive(false);
        redeemGiftSuccessTipObj.Show(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    private bool bInGiftRedeem = false;
    private string cdKey = string.Empty; //考虑防止gift code重复点击

    public void Invoke_Submit()
    {
        // A code being redeemed is not sent again.
        if (bInGiftRedeem) return;
        // The code is trimmed, so input made only of whitespace counts as empty and is not sent.
        cdKey = redeemGiftTipObj.CDK.value.Trim();
        if (cdKey.Equals(string.Empty)) return;

        // The flag is raised before the request; OnGetGiftSuccess and OnGetGiftError both lower
        // it.
        bInGiftRedeem = true;
        // Sends the device's unique identifier together with the code.
        Singleton<ServerLogic>.Instance.GetGift(SystemInfo.deviceUniqueIdentifier, cdKey, OnGetGiftSuccess, OnGetGiftError);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    private void OnGetGiftSuccess(string msg)
    {
        bInGiftRedeem = false;

        // The reply is read twice: once into a map that CorrectAward adjusts for display, and once
        // by AnalyseGift, which grants the rewards.
        PopGiftAwardTip(PKLogic.m_pIns.CorrectAward(getAwardMap(msg)), true);
        AnalyseGift(msg);

        redeemGiftTipObj.Show(false);
        redeemGiftSuccessTipObj.Show(true);
        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }
    private void OnGetGiftError(string msg)
    {
        bInGiftRedeem = false;

        redeemGiftTipObj.Show(false);

        // A reply starting with "Error" opens RedeemFailedPanel, and any other failure opens the
        // network-failure panel. Only one of the two is left active.
        if (msg.StartsWith("Error"))
        {
            RedeemNetFailedPanel.SetActive(false);
            RedeemFailedPanel.SetActive(true);
        }
        else
        {
            RedeemNetFailedPanel.SetActive(true);
            RedeemFailedPanel.SetActive(false);
        }
    }

    public void PopGiftAwardTip(IDictionary<ChipType, int> _map,bool _flag)
    {
        // The map is bound before InitShow so the display is built from it.
        giftAwardLogic.Bind(_map);
        giftAwardLogic.InitShow(_flag);
    }
    /// <summary>
    /// Same as PopGiftAwardTip, but it also opens the success prompt.
    /// </summary>
    public void SetAndPopGiftAwardTip(IDictionary<ChipType, int> _map, bool _flag)
    {
        PopGiftAwardTip(_map,_flag);
        redeemGiftSuccessTipObj.Show(true);
    }
    /// <summary>
    /// Parses "type:count" pairs separated by semicolons. Example: "3:100;7:2;" becomes (ChipType)3
    /// → 100 and (ChipType)7 → 2, and the empty piece after the last semicolon is skipped. Pieces
    /// that do not split into exactly two parts are ignored. A non-numeric part makes int.Parse
    /// throw, and a repeated type makes Dictionary.Add throw.
    /// </summary>
    IDictionary<ChipType, int> getAwardMap(string _msg)
    {
        IDictionary<ChipType, int> _map = new Dictionary<ChipType, int>();

        string[] _strArray = _msg.Split(';');
        for (int i = 0; i != _strArray.Length; ++i)
        {
            if (_strArray[i].Equals(string.Empty))
                continue;

            string[] _typeAndNum = _strArray[i].Split(':');
            if (_typeAndNum.Length == 2)
            {
                _map.Add((ChipType)(int.Parse(_typeAndNum[0])), int.Parse(_typeAndNum[1]));
            }
        }

        return _map;
    }
    /// <summary>
    /// 目前通用的cd key 都是到这里来领取资源的
    /// </summary>
    void AnalyseGift(string msg)
    {
        // The pieces pass through CorrectAward first. Unlike getAwardMap, the type text is
        // converted with Convert2EnumType rather than an integer cast, and each pair is granted
        // through AcceptReward.
        string[] _strArray = PKLogic.m_pIns.CorrectAward(msg.Split(';'));
        for (int i = 0; i != _strArray.Length; ++i)
        {
            if (_strArray[i].Equals(string.Empty))
                continue;

            string[] _typeAndNum = _strArray[i].Split(':');
            if (_typeAndNum.Length == 2)
            {
                GameRunningData.m_pIns.AcceptReward(ExMethod.Convert2EnumType<ChipType>(_typeAndNum[0]), int.Parse(_typeAndNum[1]));
            }
        }
    }
    #endregion
    #region disMonth
    DisMonthPackageTip _disMonthTipObj;

    /// <summary>
    /// Lazy accessor that registers the prompt without calling Init on it; MonthTween and
    /// GetMonthPackage both reach it.
    /// </summary>
    DisMonthPackageTip disMonthTipObj
    {
        get
        {
            if (null == _disMonthTipObj)
            {
                _disMonthTipObj = this.RegistTip<DisMonthPackageTip>("DisMonthPackageTip");
            }
            return _disMonthTipObj;
        }
    }
    #endregion

    public TweenScale FailureBuyTween;

    #region LimitActivity
    LimitActivityTip _limitActivityTipObj;
    LimitActivityTip limitActivityTipObj
    {
        get
        {
            if (null == _limitActivityTipObj)
            {
                _limitActivityTipObj = this.RegistTip<LimitActivityTip>("LimitActivityTip");
            }
            return _limitActivityTipObj;
        }
    }
    public void Invoke_OpenLimitActivityIntro()
    {
        // The activity's gem and coin rates are read at the moment the intro opens.
        limitActivityTipObj.OpenLimitActivityTip(ActivityLogic.m_pIns.GemRate, ActivityLogic.m_pIns.CoinRate);
    }
    #endregion

    public GameObject BuyingPopPackage; //正在获取商品的弹窗

    public void ShowBuyingPop()
    {
        BuyingPopPackage.SetActive(true);
    }
    public void HideBuyingPop()
    {
        BuyingPopPackage.SetActive(false);
        // Hiding the buying pop also cancels the pending store purchase.
        PGIAPManager.sharedInstance.CancelBuy();
    }


    #region Vip 

    VipTip _vipTipObj;
    /// <summary>
    /// Built with LoadTip, so this prompt is not added to AllPackageParObjLst.
    /// </summary>
    VipTip vipTipObj
    {
        get
        {
            if (null == _vipTipObj)
            {
                _vipTipObj = this.LoadTip<VipTip>("VipTip");
                _vipTipObj.Init(this);
            }
            return _vipTipObj;
        }
    }
    /// <summary>
    /// Resolves to the VIP tip's own GameObject, so the first read creates that tip.
    /// </summary>
    GameObject vipLevelInfpLittlePanel;
    public GameObject VipLevelInfpLittlePanel
    {
        get
        {
            if (null == vipLevelInfpLittlePanel)
            {
                vipLevelInfpLittlePanel = vipTipObj.gameObject;
            }
            return vipLevelInfpLittlePanel;
        }
    }
    VipUpgradeSuccessTip _vipUpgradeSuccessTipObj;
    VipUpgradeSuccessTip vipUpgradeSuccessTipObj
    {
        get
        {
            if (null == _vipUpgradeSuccessTipObj)
            {
                _vipUpgradeSuccessTipObj = this.RegistTip<VipUpgradeSuccessTip>("VipUpgradeSuccessTip");
                _vipUpgradeSuccessTipObj.Init(this);
            }
            return _vipUpgradeSuccessTipObj;
        }
    }
    VipDailyGetAwardTip _vipDailyGetAwardTipObj;
    VipDailyGetAwardTip vipDailyGetAwardTipObj
    {
        get
        {
            if (null == _vipDailyGetAwardTipObj)
            {
                _vipDailyGetAwardTipObj = this.RegistTip<VipDailyGetAwardTip>("VipDailyGetAwardTip");
                _vipDailyGetAwardTipObj.Init(this);
            }
            return _vipDailyGetAwardTipObj;
        }
    }

    VipBuffType curType;

    /// <summary>
    /// The call returns before recording curType when the VIP info panel is open. During the
    /// tutorial, curType is recorded but nothing is shown. ViplevelTagMap covers levels 0 to 3, and
    /// any other level throws.
    /// </summary>
    public void ShowCurVipTipInfo(VipBuffType _tType)
    {
        if (VipSystemPanelLogic.m_pIns != null && VipSystemPanelLogic.m_pIns.m_bIsVipInfoPanel)
        {
            return;
        }

        curType = _tType;

        if (TutorialManager.m_pIns.m_Enable)
        {
            return;
        }

        int _currVipLevel = Singleton<VipRunningData>.Instance.CurVipLevel;
        Vip _nextVipInfo = Singleton<VipRunningData>.Instance.GetVipInfo(1);
        vipTipObj.ShowCurVipTipInfo(_tType, ViplevelTagMap[_currVipLevel], _currVipLevel, _nextVipInfo);
    }

    bool hasAcceptThisDayVipAward = false;
    /// <summary>
    /// Maps a VIP level to its icon sprite name; levels 2 and 3 share one sprite.
    /// </summary>
    IDictionary<int, string> ViplevelTagMap = new Dictionary<int, string>() {
        {0,"Icon_Gold Vip"},
        {1,"Icon_Platinum Vip"},
        {2,"Icon_Diamonds Vip"},
        {3,"Icon_Diamonds Vip"},
    };

    public void ShowVipUpgradeSuccess()
    {
        // Clearing the flag lets acceptVipAward grant the daily award again for the new level. The
        // tag is looked up one level below CurVipLevel, and the tip is then refreshed with the
        // last recorded curType.
        hasAcceptThisDayVipAward = false;
        vipUpgradeSuccessTipObj.ShowVipUpgradeSuccess(ViplevelTagMap[Singleton<VipRunningData>.Instance.CurVipLevel - 1]);
        ShowCurVipTipInfo(curType);
        SoundController.m_pIns.PlaySoundByName("GetProp");
    }
    /// <summary>
    /// Closing the upgrade prompt leads straight into the daily award flow.
    /// </summary>
    public void Invoke_CloseVipUpVipLevelSuccessPanel()
    {
        vipUpgradeSuccessTipObj.Show(false);
        SoundController.m_pIns.PlaySoundByName("Button");

        ShowDailyGetAwardPanel();
    }

    bool getAwardstate = false;
    /// <summary>
    /// The flag decides whether the daily log pop follows. If the award is already taken,
    /// acceptVipAward opens the log at once; otherwise Invoke_CloseDailyGetAwardPanel opens it when
    /// the award prompt closes.
    /// </summary>
    public void ShowDailyGetAwardPanel(bool _state = false)
    {
        getAwardstate = _state;
        acceptVipAward();
    }
    VipGoldEXAwardTip _vipGoldEXAwardTipObj;
    VipGoldEXAwardTip vipGoldEXAwardTipObj
    {
        get
        {
            if (null == _vipGoldEXAwardTipObj)
            {
                _vipGoldEXAwardTipObj = this.RegistTip<VipGoldEXAwardTip>("VipGoldEXAwardTip");
                _vipGoldEXAwardTipObj.Init(this);
            }
            return _vipGoldEXAwardTipObj;

        }
    }

    public void Invoke_CloseDailyGetAwardPanel()
    {
        vipDailyGetAwardTipObj.Show(false);
        SoundController.m_pIns.PlaySoundByName("Button");

        // The daily log pop takes priority; the gold extra award prompt opens only when no log pop
        // was requested and the VIP level is 1.
        if (getAwardstate)
        {
            UILogic.m_pIns.RegistPanel(PANEL_NAME.DAILYLOG_PANEL, "DailyLogPanel");
            DailyLogPanel.m_pIns.ShowAddUpLogAwardPop();
            getAwardstate = false;
        }
        else if (Singleton<VipRunningData>.Instance.CurVipLevel == 1)
        {
            vipGoldEXAwardTipObj.Show(true);
        }
    }

    public void Invoke_ButtomVipTipBuy()
    {
        // At the top VIP level the button does nothing.
        if (Singleton<VipRunningData>.Instance.IsMaxVipLevel)
        {
            return;
        }
        int _currVipLevel = Singleton<VipRunningData>.Instance.CurVipLevel;
        // Level 0 and level 1 each get their own item name; every higher level uses the third.
        string getItem = _currVipLevel == 0 ? "黄金贵族" : _currVipLevel == 1 ? "白金贵族" : "钻石贵族";
        // Confirms a price of 6 with the currency suffix, since _xm is left false; the purchase
        // runs only if the player presses OK.
        m_pIns.ShowSecConfirmTip(6, getItem, BuyVipBack);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    /// <summary>
    /// Buys the next level from the current one: 0 uses Item31, 1 uses Item32 and 2 uses Item33.
    /// Any other level only logs an error.
    /// </summary>
    private void BuyVip()
    {
        //购买，根据不同的升级购买
        switch (Singleton<VipRunningData>.Instance.CurVipLevel)
        {
            case 0:
                PayManager.m_pIns.callPluginPurchase(PayType.Item31);
                break;
            case 1:
                PayManager.m_pIns.callPluginPurchase(PayType.Item32);
                break;
            case 2:
                PayManager.m_pIns.callPluginPurchase(PayType.Item33);
                break;
            default:
                Debug.LogError("vip Upgrade Error!!!");
                break;
        }
    }
    public void BuyVipBack()
    {
        BuyVip();
    }

    #endregion

    RequestCacheAnim _requestCacheAnimObj;
    public RequestCacheAnim requestCacheAnimObj
    {
        get
        {
            if (null == _requestCacheAnimObj)
            {
                // Built with LoadTip, so it is not registered in AllPackageParObjLst, and it is
                // never given Init.
                _requestCacheAnimObj = this.LoadTip<RequestCacheAnim>("RequestCacheAnim");
            }
            return _requestCacheAnimObj;
        }
    }
    public void ShowRequestCacheAnim(bool _state, bool _needMask = false)
    {
        requestCacheAnimObj.ShowRequestCacheAnim(_state, _needMask);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    RequestFailNewTip _requestFailNewTipObj;
    RequestFailNewTip requestFailNewTipObj
    {
        get
        {
            if (null == _requestFailNewTipObj)
            {
                _requestFailNewTipObj = this.RegistTip<RequestFailNewTip>("RequestFailNewTip");
                _requestFailNewTipObj.Init(this);
            }
            return _requestFailNewTipObj;
        }
    }
    public void ShowRequestFail(string _str)
    {
        // The text is set before the prompt opens, so it never shows stale content.
        requestFailNewTipObj.SetContent(_str);
        requestFailNewTipObj.Show(true);
    }

    public void Invoke_CloseRequestFail()
    {
        requestFailNewTipObj.Show(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }


    [SerializeField]
    GameObject blackLastRankMask;

    public void ShowBlackLastRankMask(bool _state)
    {
        blackLastRankMask.SetActive(_state);
    }

    void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable keeps the handler attached only while
        // this component is enabled.
        ServerTimeManager.OnDateChangeEvent += onDateChangeGetDailyAwardEventHandler;
    }
    void OnDisable()
    {
        ServerTimeManager.OnDateChangeEvent -= onDateChangeGetDailyAwardEventHandler;
    }
    void onDateChangeGetDailyAwardEventHandler(DateTime _newDate)
    {
        // A new server date clears the once-per-day flag, then tries to grant that day's award.
        hasAcceptThisDayVipAward = false;
        acceptVipAward();
    }

    private void acceptVipAward()
    {
        // Players at VIP level 0 receive nothing.
        if (Singleton<VipRunningData>.Instance.CurVipLevel == 0)
        {
            return;
        }

        if (Singleton<VipRunningData>.Instance.CurVipLevel == 1)
        {
            // Level 1 also receives 50 gems here, before the once-per-day check.
            GameRunningData.m_pIns.UpdateGem(50);
        }

        // This flag is held in memory only and is cleared by ShowVipUpgradeSuccess and on a date
        // change. The award tip, the award items and the sound happen once while it is set.
        if (hasAcceptThisDayVipAward == false)
        {
            hasAcceptThisDayVipAward = true;
            vipDailyGetAwardTipObj.ShowVipAward(Singleton<VipRunningData>.Instance.CurVipLevel);
            PayManager.m_pIns.AcceptPurchaseItem(Singleton<VipRunningData>.Instance.GetVipInfo().AwardMap);
            SoundController.m_pIns.PlaySoundByName("GetProp");

            if (ItemBeginPanelLogic.m_pIns != null)
            {
                // The item panel may not exist, so its instance is checked before its counts are
                // refreshed.
                ItemBeginPanelLogic.m_pIns.RefreshSurplusNumber(); //刷新道具界面红票的数量
            }

        }
        else
        {
            // When the award was already taken, the daily log pop opens directly if requested, and
            // its flag is then cleared.
            if (getAwardstate)
            {
                UILogic.m_pIns.RegistPanel(PANEL_NAME.DAILYLOG_PANEL, "DailyLogPanel");
                DailyLogPanel.m_pIns.ShowAddUpLogAwardPop();
                getAwardstate = false;
            }
        }
    }

    #region 初始界面Icon
    public GameObject[] InitPanelIcon;
    public void HideInitPanelIcon()
    {
        // Every entry in InitPanelIcon must be assigned, because a null entry would throw.
        for (int i = 0; i < InitPanelIcon.Length; i++)
        {
            InitPanelIcon[i].SetActive(false);
        }
    }
    public void ShowInitPanelIcon()
    {
        for (int i = 0; i < InitPanelIcon.Length; i++)
        {
            InitPanelIcon[i].SetActive(true);
        }
    }
    #endregion


    #region 二次确认弹板

    public GameObject SecConfirmTipObj;
    public UILabel PriceLeb;
    public UILabel ItemLeb;
    public UILabel Content;
    private Action PaycallBack;


    /// <summary>
    /// _xm picks the lollipop suffix over the currency suffix for the price label. The callback
    /// replaces any earlier PaycallBack and may be null.
    /// </summary>
    public void ShowSecConfirmTip(float _costRMB, string _getItem, System.Action _callBack = null, bool _xm = false)
    {
        if (_xm)
        {
            PriceLeb.SetText(_costRMB + "棒棒糖");
        }
        else
        {
            PriceLeb.SetText(_costRMB + "元");
        }
        ItemLeb.SetText(_getItem);
        SecConfirmTipObj.SetActive(true);
        PaycallBack = _callBack;
    }

    public void Invoke_SecConfirmTip_Cancel()
    {
        SecConfirmTipObj.SetActive(false);
        // Cancelling drops the pending action, so a later OK cannot run it.
        PaycallBack = null;
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_SecConfirmTip_OK()
    {
        SecConfirmTipObj.SetActive(false);

        // Both confirmation UIs are hidden, because either one may have supplied PaycallBack.
        CloseSecTip();

        if (PaycallBack != null)
        {
            PaycallBack();
        }

        SoundController.m_pIns.PlaySoundByName("Button");
    }
    #endregion
}
