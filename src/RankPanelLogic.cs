/*
 * Rank panel shown after a run. It builds one row per configured rank plus the player's row, fills
 * score text, and shows the best role's model. When the player's best rank is higher than the last
 * rank, it swaps rows in itemList to move the player up. It plays the rise animation, then on
 * timers replays the boosted row, renumbers the rows and grants rank-up rewards. ResetModelAbout
 * restores the model and camera role state on either exit button.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This class is rank panel.
/// This  shows our character rank. If our character get high score than others, Character will change his rank with original high rank role.
/// </summary>
public class RankPanelLogic : BaseWin
{

    /// <summary>
    /// Lazy singleton: when no instance is set yet, it asks UILogic to register the rank panel,
    /// whose Awake is expected to assign the instance.
    /// </summary>
    public static RankPanelLogic m_pIns
    {
        get
        {
            if (RankPanelLogic._pIns == null) UILogic.m_pIns.RegistPanel(PANEL_NAME.RANK_PANEL,"RankPanel"); 
            return RankPanelLogic._pIns;
        }
        private set { RankPanelLogic._pIns = value; }
    }
    private static RankPanelLogic _pIns = null;

    [HideInInspector]
    public UILabel NextButtonTxt;

    [HideInInspector]
    public GameObject ReturnBtn;

    public RankItemInfo RankItem;
    public GameObject ItemRoot;

    List<RankItemInfo> _itemList;
    /// <summary>
    /// Rows are created on first access, so the first read instantiates every row under ItemRoot.
    /// </summary>
    List<RankItemInfo> itemList
    {
        get
        {
            if (_itemList == null) initItemList();
            return _itemList;
        }
        set { _itemList = value; }
    }


    public UISprite ScorePic;
    public UILabel ScoreTxt;

    public GameObject StartAgainBtn;


    public GameObject AnimRoot1;
    public GameObject AnimRoot2;
    public Animation RankAnim;
    public GameObject BoostAnimObj;

    private List<GameObject> _roleModelLst;
    /// <summary>
    /// Copies RoleModel's hero model list on first access; later changes to that source list are
    /// not picked up.
    /// </summary>
    private List<GameObject> roleModelLst
    {
        get
        {
            if (_roleModelLst == null)
            {
                _roleModelLst = new List<GameObject>();
                _roleModelLst.AddRange(RoleModel.m_pIns.HeroModelLst);
            }
            return _roleModelLst;
        }
    }
    /// <summary>
    /// roleOri keeps the PreSeeRoleType that was active before this panel, and ResetModelAbout
    /// restores it.
    /// </summary>
    private int roleOri;
    private int curShowRoleNum;
    /// <summary>
    /// Scale of the shown model before showMode enlarged it, restored by ResetModelAbout.
    /// </summary>
    Vector3 formerModelOri = new Vector3(0, 0, 0);

    RankAwardTip _rankAwardTipObj;
    /// <summary>
    /// Registers the award tip through PopPackageLogic on first use and reuses it afterwards.
    /// </summary>
    RankAwardTip rankAwardTipObj
    {
        get
        {
            if (null == _rankAwardTipObj)
            {
                _rankAwardTipObj = PopPackageLogic.m_pIns.RegistTip<RankAwardTip>("RankAwardTip");
            }
            return _rankAwardTipObj;
        }
    }



    /// <summary>
    /// Sets the singleton and hooks the slide tween. It borrows the restart label and return button
    /// from the finish panel, then starts hidden.
    /// </summary>
    private void Awake()
    {
        m_pIns = this;

        #region TweenFinish
        // When the panel's position tween finishes, the row root's UI is refreshed.
        EventDelegate.Add(this.GetComponent<TweenPosition>().onFinished, ()=>
        {
            PopPackageLogic.m_pIns.CallBack_RefreshUI(ItemRoot);
        });
        #endregion

        NextButtonTxt = FinishPanelLogic.m_pIns.GetRestartGameTxt();
        ReturnBtn = FinishPanelLogic.m_pIns.GetReturnBtn().gameObject;

        this.gameObject.SetActive(false);
    }


    /// <summary>
    /// Builds one row per configured rank plus one for the player, so the count is
    /// RankConfigLst.Count + 1. The player's row goes at LastRank - 1. After it, diff = 1 shifts
    /// config lookups back by one. Example: with 5 configs and LastRank 3, rows 0..1 use configs
    /// 0..1, row 2 is the player, and rows 3..5 use configs 2..4.
    /// </summary>
    void initItemList()
    {
        _itemList = new List<RankItemInfo>();        

        int diff = 0;

        for (int i = 0; i < RankInfo.RankConfigLst.Count + 1; i++)
        {
            RankItemInfo InItem = null;

            InItem = (RankItemInfo)Instantiate(RankItem, Vector3.zero, Quaternion.identity);

            if (RankLogic.m_pIns.LastRank - 1 == i)
            {
                InItem.InitItemDec("Icon_Num" + (i + 1), "Head_Son","你", GameRunningData.m_pIns.SingleStatisticsInfo.Score, true);
                diff = 1;
            }
            else
            {
                InItem.InitItemDec(
                    "Icon_Num" + (i + 1),
                    RankInfo.RankConfigLst[i - diff].IconName,
                    RankInfo.RankConfigLst[i - diff].Name,
                    RankInfo.RankConfigLst[i - diff].Score,
                    false);
            }

            InItem.ResizeRankIcon(i);

            InItem.transform.parent = ItemRoot.transform;
            // Rows are stacked 60 units apart from y = 40. For example, row 0 sits at 40 and row 2
            // at -80.
            InItem.transform.localPosition = new Vector3(0, 40 - (60 * i), 0);
            InItem.transform.localScale = Vector3.one;

            _itemList.Add(InItem);
        }
    }

    /// <summary>
    /// After a rank rise the restart label reads continue and the return button is hidden.
    /// </summary>
    public void RankRiseChange()
    {
        ExMethod.SetText(NextButtonTxt, "继续");
        ReturnBtn.SetActive(false);
    }

    /// <summary>
    /// Clears ForceSeeRank and restores the restart label and return button.
    /// </summary>
    public void EnterRankReset()
    {
        RankLogic.m_pIns.ForceSeeRank = false;
        ExMethod.SetText(NextButtonTxt, "重新开始");
        ReturnBtn.SetActive(true);
    }

    /// <summary>
    /// Updates the score on the player's row, which sits at index LastRank - 1.
    /// </summary>
    public void UpdatePlayerScore()
    {
        this.itemList[RankLogic.m_pIns.LastRank - 1].SetScore(GameRunningData.m_pIns.SingleStatisticsInfo.Score);
    }


    /// <summary>
    /// Flow: optional reset, score header, model display, player icon, then the rank-rise sequence
    /// when the best rank differs from the last rank.
    /// </summary>
    public void EnterRankPanel(bool _charaEnter)
    {
        if (RankLogic.m_pIns.ForceSeeRank) EnterRankReset();

        // A character entry shows the best single-run score and hides start again; other entries
        // show the current run's score.
        if (_charaEnter)
        {
            ScorePic.spriteName = "Text_High";
            ExMethod.SetText(ScoreTxt, GameRunningData.m_pIns.SingleStatisticsInfo.Score);

            StartAgainBtn.SetActive(false);
        }
        else
        {
            ScorePic.spriteName = "Text_Results";
            ExMethod.SetText(ScoreTxt, RoleRunLogic.m_pIns.CurStatisticsInfo.Score);

            StartAgainBtn.SetActive(true);
        }

        showMode();

        string tName = IconTool.GetRoleIconName(RankLogic.m_pIns.BestRole);
        this.itemList[RankLogic.m_pIns.LastRank - 1].UpdateIcon(tName);
        
        // Order matters here. changeRankAnim and awardShow read the old LastRank and the unswapped
        // rows, and LastRank is set to BestRank only after that.
        if(RankLogic.m_pIns.LastRank != RankLogic.m_pIns.BestRank)
        {

            changeRankAnim();
            awardShow();
            RankItemInfo highInfo = new RankItemInfo();

            // Moves the player's row up one slot per pass. For example, LastRank 5 and BestRank 2
            // swap indices 4↔3, 3↔2 and 2↔1, so the row ends at index 1.
            for (int i = RankLogic.m_pIns.LastRank - 1; i > RankLogic.m_pIns.BestRank - 1; --i)
            {
                highInfo = this.itemList[i];
                this.itemList[i] = this.itemList[i - 1];
                this.itemList[i - 1] = highInfo;
            }
            RankLogic.m_pIns.AcceptRankRiseAward();
            RankLogic.m_pIns.LastRank = RankLogic.m_pIns.BestRank;
            // Invoke resolves these methods by name after the delays, so renaming them stops the
            // timed steps.
            Invoke("rankAnim2", 1f);
            Invoke("updateRankIcon", 1f);
            Invoke("showRankRiseAward",3f);
        }
        
    }




    /// <summary>
    /// Parents the player's row to AnimRoot2 and each overtaken row to AnimRoot1. The number of
    /// ranks gained picks the clip, so gaining 3 ranks plays RankAnim3.
    /// </summary>
    void changeRankAnim()
    {
        int num = 0;
        itemList[RankLogic.m_pIns.LastRank-1].transform.parent = AnimRoot2.transform;
        for (int i = RankLogic.m_pIns.LastRank - 1; i > RankLogic.m_pIns.BestRank - 1; --i)
        {
            itemList[i - 1].transform.parent = AnimRoot1.transform;
            num ++;
        }
        SoundController.m_pIns.PlaySoundByName("Add");
        RankAnim.Play("RankAnim" + num);
    }


    /// <summary>
    /// Sets up the boost object as the player's row at the new rank and places it where that row
    /// now sits after the swap.
    /// </summary>
    void rankAnim2()
    {
        string tName = IconTool.GetRoleIconName(RankLogic.m_pIns.BestRole);
        RankItemInfo highInfo = BoostAnimObj.GetComponent<RankItemInfo>();
        highInfo.InitItemDec(
            "Icon_Num" + RankLogic.m_pIns.BestRank, 
            tName, 
            "你",
            GameRunningData.m_pIns.SingleStatisticsInfo.Score, false);
        
        BoostAnimObj.transform.localPosition = itemList[RankLogic.m_pIns.BestRank - 1].transform.localPosition;
        
        BoostAnimObj.SetActive(true);
        BoostAnimObj.GetComponent<Animation>().Play();
    }



    /// <summary>
    /// Renumbers the rows in their swapped order and moves them back from the animation roots to
    /// ItemRoot.
    /// </summary>
    void updateRankIcon()
    {
        for (int i = 0; i < RankInfo.RankConfigLst.Count + 1; i++)
        {
            
            itemList[i].UpdateRankIcon("Icon_Num" + (i + 1), i);

            itemList[i].transform.parent = ItemRoot.transform;
            
        }
    }

    /// <summary>
    /// Resets the camera, hides every hero model, and shows only the best role's model, with its
    /// scale and position adjusted for this panel.
    /// </summary>
    private void showMode()
    {
        CameraController.m_pIns.MainPanelRoleResetCamera();
        CameraController.m_pIns.CharacterPanelRoleSetCamera();

        for (int i = 0; i < roleModelLst.Count; ++i)
        {
            roleModelLst[i].SetActive(false);
        }

        //我们是从第0位开始，而数据的第0位是一个null，所以为了正确的显示，这个值需要-1
        curShowRoleNum = RankLogic.m_pIns.BestRole - 1;

        this.roleOri = CharacterPanelLogic.m_pIns.PreSeeRoleType;
        CharacterPanelLogic.m_pIns.PreSeeRoleType = RankLogic.m_pIns.BestRole;
        roleModelLst[curShowRoleNum].SetActive(true);

        formerModelOri = roleModelLst[curShowRoleNum].transform.localScale;
        // Models at indices 1, 2, 5 and 6 are scaled to 1.7, and all others to 2.1.
        if (curShowRoleNum == 1 || curShowRoleNum == 2 || curShowRoleNum == 5 || curShowRoleNum == 6)
        {
            roleModelLst[curShowRoleNum].transform.localScale = new Vector3(1.7f, 1.7f, 1.7f);
        }
        else
        {
            roleModelLst[curShowRoleNum].transform.localScale = new Vector3(2.1f, 2.1f, 2.1f);
        }

        roleModelLst[curShowRoleNum].transform.localPosition = new Vector3(1f, 3.1f, 0f);
        // The role number passed here adds 1 back, matching BestRole. The wing stays visible only
        // when that role's level is maxed.
        if (!GameRunningData.m_pIns.RoleLevelMax(curShowRoleNum + 1))
            CharacterManager.m_pIns.HideThisHeroWing(curShowRoleNum + 1);
    }

    /// <summary>
    /// Expects showMode to have run, since it uses curShowRoleNum and formerModelOri from that
    /// call.
    /// </summary>
    public void ResetModelAbout()
    {
        this.AnimRoot1.transform.localPosition = Vector3.zero;
        this.AnimRoot2.transform.localPosition = Vector3.zero;
        roleModelLst[curShowRoleNum].transform.localScale = formerModelOri;
        CharacterPanelLogic.m_pIns.PreSeeRoleType = roleOri;
    }

    /// <summary>
    /// Skipped if the player left the rank panel during the 3-second delay.
    /// </summary>
    private void showRankRiseAward()
    {
        if (UILogic.m_pIns.CurPanelName != PANEL_NAME.RANK_PANEL) return;

        SoundController.m_pIns.PlaySoundByName("LevelUp");
        // For i from LastRank down to BestRank + 1, it grants the award of config i - 2, adding
        // its coin, gem and chip item to the player's data.
        for (int i = RankLogic.m_pIns.LastRank; i > RankLogic.m_pIns.BestRank; i--)
        {
            #region ChangetoTeach

            RankAward tAward = RankInfo.RankConfigLst[i - 2].Award;

            GameRunningData.m_pIns.UpdateGold(tAward.Coin);
            GameRunningData.m_pIns.UpdateGem(tAward.Gem);

            GameRunningData.m_pIns.CollectionManager.GetItem(
                (StudyItemType)tAward.ChipObj.CType,
                tAward.ChipObj.CCount);
            #endregion
        }
        
        // Shows the rank-up tip with the new rank and the name stored in the config at index
        // BestRank - 1.
        rankAwardTipObj.ShowRankUpAward(RankLogic.m_pIns.BestRank, RankInfo.RankConfigLst[ RankLogic.m_pIns.BestRank -1].Name);
    }
    public void Invoke_RankAwardOK()
    {
        SoundController.m_pIns.PlaySoundByName("GetProp");
    }


    /// <summary>
    /// Runs while LastRank still holds the old rank, so the tip receives both the old and the new
    /// rank.
    /// </summary>
    void awardShow()
    {
        rankAwardTipObj.AwardShow(RankLogic.m_pIns.LastRank, RankLogic.m_pIns.BestRank);
    }


    /// <summary>
    /// Both exits restore the model state first, then either return to the previous panel or
    /// restart the game.
    /// </summary>
    public void Invoke_Return()
    {
        ResetModelAbout();
        UILogic.m_pIns.BringLastPanelIn();
    }

    public void Invoke_RestartBtn()
    {
        ResetModelAbout();
        FinishPanelLogic.m_pIns.Invoke_RestartGame();
    }
}
