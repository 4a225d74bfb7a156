/*
 * Drives the game-over revive dialog. ShowResurrectTipReal opens it, but in rank mode with no
 * revives left it goes straight to the no-revive flow instead. Otherwise it picks the titles from
 * the first matching case: tutorial, VIP free revive, answer-a-question chance, special-offer
 * package not yet bought, or paid revive. showResurrectRolePanel then picks a hero id to promote
 * from boss state, monster kills or score-to-gold ratio. If that hero is locked it falls back to a
 * random unlocked hero, or to a random panel. The id stays in showRoleIndex, which the unlock
 * button later passes to UnLockCharacterWin.
 */
using UnityEngine;
using System.Collections;
using GameLogicNew.RoleLogicNew;
public class ResurrectTip : MonoBehaviour {
    public GameObject Unlock_Button;

    public UILabel FreeReadVideo_TitleTxt;
    public GameObject FreeVideo_Pic;
    public UILabel fuhuo_TitleTxt;
    public GameObject AnswerGlass_Pic;

    //免费复活道具
    public GameObject FirstBuyReliveaAward;

    [SerializeField]
    private UILabel rescurrectDescTxt;
    [SerializeField]
    private UILabel rescurrectCountTxt;
    /// <summary>
    /// One panel per promotable hero, indexed by hero id minus 2, so element 0 belongs to id 2 (see
    /// resurrectRoleShow).
    /// </summary>
    public GameObject[] ResurrectRolePanel;

    public UILabel VipReliveTimes_Text;


    [SerializeField]
    private UIPlayTween[] playTweenArr;

    public UILabel SuperResurrectTxt;

    /// <summary>
    /// Overwrites the remaining-revive label that ShowResurrectTipReal fills in.
    /// </summary>
    public void SetReviveCount(string _str)
    {
        rescurrectCountTxt.SetText(_str);
    }
    public void RegistTween()
    {
        // Null slots in the serialized array are skipped; every other tween is registered with
        // InitPanelLogic.
        for (int i = 0; i < playTweenArr.Length; i++)
        {
            if (playTweenArr[i] != null)
                InitPanelLogic.m_pIns.RegistTween(playTweenArr[i]);
        }
    }
    void Start()
    {
        SuperResurrectTxt.SetText("4元可购买");
    }

    /// <summary>
    /// Hero id chosen by showResurrectRolePanel; in the tutorial the choice is skipped and the
    /// previous value stays.
    /// </summary>
    public int showRoleIndex;

    //点击解锁当前角色
    public void Invoke_ResurrectLockCurRole()
    {
        // While a forced revive is running, the unlock click does nothing, so the unlock window
        // cannot open over it.
        if (MainPanelLogic.m_pIns.IsForceRevive)
            return;
        CollectInfoManager.instance.ClickUnlickRoleInGameOver();
        UnLockCharacterWin.m_pInstance.OnEnter(showRoleIndex);
        SoundController.m_pIns.PlaySoundByName("Button");
    }
    //点击复活
    public void ShowResurrectTipReal()
    {
        gameObject.SetActive(true);
        FirstBuyReliveaAward.SetActive(false);
        VipReliveTimes_Text.gameObject.SetActive(false);
        MainPanelLogic.m_pIns.b_mIsVipRelive = false;
        if (Singleton<PrixLogic>.Instance.IsInRankModel && !Singleton<PrixLogic>.Instance.CanRevive_Rank)
        {
            MainPanelLogic.m_pIns.Invoke_ResurrectNoReturn();
            return;
        }
        rescurrectDescTxt.gameObject.SetActive(Singleton<PrixLogic>.Instance.IsInRankModel);
        // Remaining rank revives equal the limit minus revives used, e.g. a limit of 3 with 1 used
        // shows 2; outside rank mode the value is still written, but the description label is
        // hidden.
        rescurrectCountTxt.SetText((Singleton<RankConfigManager>.Instance.LimitReviveCount - Singleton<PrixLogic>.Instance.CurReviveCount).ToString());
        MainPanelLogic.m_pIns.HideAllBuyDialog();

        AnswerGlass_Pic.SetActive(false);
        FreeVideo_Pic.SetActive(false);

        GameUIController.m_pIns.haveShowResurrect = true;


        // The cases are checked in priority order and only the first match sets the titles, so a
        // tutorial revive wins over a VIP free revive, which wins over the answer chance, and so
        // on.
        if (TutorialManager.m_pIns.m_Enable || GameUIController.m_pIns.IsTutorialRevive)
        {
            FreeReadVideo_TitleTxt.SetText("免费复活");
            fuhuo_TitleTxt.transform.localPosition = Vector3.zero;
            fuhuo_TitleTxt.SetText("复活");
        }
        else if (Singleton<VipRunningData>.Instance.CanRevive())//vip免费复活
        {
            VipReliveTimes_Text.gameObject.SetActive(true);
            // The VIP flag was reset to false above, so it is true only when this case is taken.
            MainPanelLogic.m_pIns.b_mIsVipRelive = true;
            VipReliveTimes_Text.SetText(Singleton<VipRunningData>.Instance.FreeReviveCount);
            FreeReadVideo_TitleTxt.SetText("贵族免费复活");
            fuhuo_TitleTxt.transform.localPosition = Vector3.zero;
            fuhuo_TitleTxt.SetText("复活");
        }
        else if (GamePlayerPrefsData.Instance.ReviveAnswerChance == 1)
        {
            FreeReadVideo_TitleTxt.SetText("答对题目,免费复活！");
            AnswerGlass_Pic.SetActive(true);
            fuhuo_TitleTxt.transform.localPosition = Vector3.zero;
            fuhuo_TitleTxt.SetText("答题复活");
        }
        else if (LocalInfoLogic.m_pIns.GetInt("HaveBuySpecialOfferPackage", 0) == 0)
        {
            fuhuo_TitleTxt.SetText("复活");
            FreeReadVideo_TitleTxt.SetText("购买0.1元礼包，免费复活！");
        }
        else
        {
            fuhuo_TitleTxt.transform.localPosition = Vector3.zero;
            fuhuo_TitleTxt.SetText("复活");
            FreeReadVideo_TitleTxt.SetText("2元可购买");
            // The first-purchase award is shown only while FirstBuyRelive is still 0.
            if (LocalInfoLogic.m_pIns.GetInt("FirstBuyRelive", 0) == 0)
                FirstBuyReliveaAward.SetActive(true);
            else
                FirstBuyReliveaAward.SetActive(false);
        }

        PopPackageLogic.m_pIns.ShowCurVipTipInfo(VipBuffType.Relive);

        // The unlock button is turned back on at each opening; roleAllLock or RefreshLockBtn may
        // hide it again.
        Unlock_Button.SetActive(true);
        showResurrectRolePanel();
        MainPanelLogic.m_pIns.Mask.SetActive(true);
    }
    public void RefreshLockBtn()
    {
        Unlock_Button.SetActive(false);
    }
    void showResurrectRolePanel()
    {
        // In the tutorial no hero is chosen and the panels keep their current state.
        if (TutorialManager.m_pIns.m_Enable)
            return;

        UILogic.m_pIns.GameEndOpenUI();
        // A boss counts as active when one exists and its status is not Dismiss.
        bool closeTogge = BossLogicManager.m_pIns.CurBossLogic != null && BossLogicManager.m_pIns.CurBossLogic.BStatus != BossLogic.BossStatus.Dismiss;
        if (closeTogge)
        {
            int maxKey = ExMethod.GetMaxKey(MainPanelLogic.m_pIns.MapInfo);
            // The boss data index is clamped to the highest map key, e.g. DataIndex 9 with a
            // highest key of 6 uses 6.
            int bossShowIndex = BossLogicManager.m_pIns.DataIndex > maxKey ? maxKey : BossLogicManager.m_pIns.DataIndex;
            showRoleIndex = MainPanelLogic.m_pIns.RandomOneHero(bossShowIndex);
            if (showRoleIndex == -1)
                roleAllLock();
            else
                resurrectRoleShow();
            return;
        }
        int monsterNum = RoleRunLogic.m_pIns.CurStatisticsInfo.MonsterKill;
        // Above 25 kills the parity decides: 26 kills promotes IronFaceMan, 27 promotes MeiXian.
        if (monsterNum > 25)
        {
            if (monsterNum % 2 == 0)
                roleCheckAndShow(HeroType.IronFaceMan);
            else
                roleCheckAndShow(HeroType.MeiXian);
            return;
        }

        int scoreNum = RoleRunLogic.m_pIns.CurStatisticsInfo.Score;
        int goldPickNum = RoleRunLogic.m_pIns.CurStatisticsInfo.Gold;
        // The gold check avoids division by zero. The ratio uses integer division, so 320 score
        // over 20 gold gives 16 and picks Sugar, while 300 over 20 gives exactly 15 and does not.
        if (goldPickNum > 0 && (scoreNum / goldPickNum) > 15)
        {
            roleCheckAndShow(HeroType.Sugar);
            return;
        }

        // If no earlier rule matched, BHFather is the default choice.
        roleCheckAndShow(HeroType.BHFather);
    }

    /// <summary>
    /// Used when no hero can be offered: it hides the unlock button and shows a random panel for
    /// ids 2 to 6, since the integer Random.Range excludes its upper bound.
    /// </summary>
    void roleAllLock()
    {
        Unlock_Button.SetActive(false);
        showRoleIndex = UnityEngine.Random.Range(2, 7);
        resurrectRoleShow();
    }
    /// <summary>
    /// Shows the preferred hero if it is unlocked, otherwise a random unlocked one, otherwise falls
    /// back to roleAllLock; _type must be a key in LoadedHeroInfoMap.
    /// </summary>
    void roleCheckAndShow(int _type)
    {
        if (GameRunningData.m_pIns.LoadedHeroInfoMap[_type].RoleRunningInfoObj.HeroState == HERO_STATE.UNLOCK)
        {
            showRoleIndex = _type;
            resurrectRoleShow();
        }
        else
        {
            showRoleIndex = otherRandomOneHero();
            if (showRoleIndex == -1)
                roleAllLock();
            else
                resurrectRoleShow();
        }
    }
    void resurrectRoleShow()
    {
        for (int i = 0; i < ResurrectRolePanel.Length; i++)
        {
            // Every panel is hidden first so that exactly one is visible afterward.
            ResurrectRolePanel[i].SetActive(false);
        }
        // showRoleIndex must lie between 2 and the panel count plus 1.
        ResurrectRolePanel[showRoleIndex - 2].SetActive(true);
    }
    //随机一个解锁了的英雄
    int otherRandomOneHero()
    {
        // Collects the ids of unlocked heroes, leaving out id 8, and returns one at random with
        // equal odds, or -1 if none qualify.
        System.Collections.Generic.IList<int> listKey = new System.Collections.Generic.List<int>();
        foreach (var de in GameRunningData.m_pIns.LoadedHeroInfoMap)
        {
            if (de.Value.RoleRunningInfoObj.HeroState == HERO_STATE.UNLOCK && de.Key != 8)
                listKey.Add(de.Key);
        }

        if (listKey.Count > 0)
            return listKey[UnityEngine.Random.Range(0, listKey.Count)];
        else
            return -1;
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Invoke_BuyRevive()
    {
        PayManager.m_pIns.Invoke_BuyRevive();
    }
    public void Invoke_BuySuperRevive()
    {
        PayManager.m_pIns.Invoke_BuySuperRevive();
    }

    public void Invoke_ResurrectNoReturn()
    {
        MainPanelLogic.m_pIns.Invoke_ResurrectNoReturn();
    }
}
