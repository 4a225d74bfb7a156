/*
 * Runs the weekly sign-in panel. It marks claimed and missed days, highlights today, and grants
 * the day's prize. When the week's sign-in count reaches 3, 5 or 7, it also grants a box prize
 * shown through an opening animation. DayilyLoginLogic calls ShowDailyLog, and player taps then
 * drive the Invoke_ handlers. Week state is kept in LocalInfoLogic under the LoginDayOfWeek0 to 6
 * keys and ThisWeekSignNumber. dadHave, taken from RoleState of the father chip, picks between the
 * two prize sets of each table, and tAddupAward, picked in updateProgressBar, is the box prize
 * that getAddUpLogAward pays later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DailyLogPanel : BaseWin
{
    public GameObject[] HaveGetThisMask;

    public GameObject[] NotGetThisMask;



    /// <summary>
    /// Static handle to the most recently awakened panel; DayilyLoginLogic reaches ShowDailyLog
    /// through it.
    /// </summary>
    public static DailyLogPanel m_pIns = null;

    // this week every day
    private int today = 1;
    /// <summary>
    /// Claim flags reloaded from LocalInfoLogic, indexed by DayOfWeek value (Sunday 0), where 1
    /// means claimed.
    /// </summary>
    public int[] thisWeekLoginDay;

    public string m_nCurrentDay;
    public string m_sLastLoginDay;

    // Daily UI
    public UISprite[] pic_DailyIcon;
    public UILabel[] text_DailyNumber;


    public GameObject DailyDad;
   
    public GameObject DailyHaveDad;

    public bool dadHave;

    public GameObject[] EffectRoot;
    /// <summary>
    /// Highlight effect that ShowDailyLog places on today's slot and that is destroyed when today's
    /// prize is claimed.
    /// </summary>
    private GameObject EffectObj;
    /// <summary>
    /// Week sign-in counts that pay a box prize; updateProgressBar also uses the first two as
    /// thresholds for the prize marker.
    /// </summary>
    private static readonly int[] speciallyDay = { 3, 5, 7};

    // Log Award
    public GameObject LogAward;
    public TweenScale LogAwardTween;
    public GameObject[] AwardIcon;
    public GameObject[] AwardToDay;
    public UILabel AwardNumber;

    // ProBar
    public UIProgressBar AwardProBar;
    /// <summary>
    /// Bar fill per sign-in count, spaced unevenly, so count 4 gives 0.42 and count 7 fills the
    /// bar.
    /// </summary>
    private static readonly Dictionary<int, float> progressValueMap = new Dictionary<int, float>
    {
        {1,0.06f }, {2,0.12f }, {3,0.2f }, {4,0.42f }, {5,0.65f }, {6,0.8f }, {7,1f }
    };

    // Add UP Log Award
    public AddupAward tAddupAward;
    public GameObject AddUpLogAward;
    public TweenScale AddUpLogAwardTween;
    public GameObject[] AddUpLogAwardIcon;

    public GameObject BoxAnimation;
    public GameObject GetItemAnim;
    public UISprite AddRewardItem1;
    public UISprite AddRewardItem2;
    public UISprite AddRewardItem3;
    public UISprite RandomItem;
    public UILabel text_RandtemNumber;
    public UILabel text_RandItemName;
    public UILabel text_addItemNum1;
    public UILabel text_addItemNum2;
    public UILabel text_addItemNum3;
    private int addItemNum1;
    private int addItemNum2;
    private int addItemNum3;
    /// <summary>
    /// Sprite name per chip type. Looking up a type with no entry throws KeyNotFoundException, so
    /// every type a box can yield needs an entry here.
    /// </summary>
    public IDictionary<ChipType, string> ChipTypeMap = new Dictionary<ChipType, string>
    {
        { ChipType.Gem, "ICON_A few lollipop"},
        { ChipType.Coin, "ICON_Gold"},
        { ChipType.IBDash, "ICON_Pusher"},
        { ChipType.IBMoreHP, "ICON_Encourage"},
        { ChipType.IBPlane, "ICON_Start running"},
        { ChipType.SugarChip, "Fragment_Mianhuatang"},
        { ChipType.MeiXianChip, "Fragment_Meixian"},
        { ChipType.FatherChip, "Fragment_Dad"},
        { ChipType.IPShield, "ICON_Protection cover"},
        { ChipType.IPHealHP, "ICON_Bottle"},
        { ChipType.IPDash, "ICON_Jet rocket"}
    };
    public Transform textItem;
    public GameObject Mask;
    /// <summary>
    /// False from the box opening until PlayGetAnim finishes; Invoke_CloseOpenBox ignores taps
    /// while it is false.
    /// </summary>
    public bool MaskClick;

    /// <summary>
    /// Keyed by sign-in count. AwardBefore is used while a hero for the chip is still to be owned,
    /// and AwardAfter once it is owned.
    /// </summary>
    private static readonly IDictionary<int, AddupAwardMap> dayAndAddupAwardMapNew = new Dictionary<int, AddupAwardMap>()
    {
        { 3,  new AddupAwardMap(3, new AddupAward(10, BoxType.D, new ChipInfo(ChipType.FatherChip, 40)),  new AddupAward(10, BoxType.D, new ChipInfo(ChipType.IBPlane, 1))) },
        { 5,  new AddupAwardMap(5, new AddupAward(20, BoxType.E, new ChipInfo(ChipType.FatherChip, 40)),  new AddupAward(20, BoxType.E, new ChipInfo(ChipType.IBMoreHP, 2))) },
        { 7,  new AddupAwardMap(7, new AddupAward(50, BoxType.F, new ChipInfo(ChipType.FatherChip, 40)),  new AddupAward(50, BoxType.F, new ChipInfo(ChipType.IBDash, 3)))},
    };
    /// <summary>
    /// Keyed by DayOfWeek, so Sunday is 0. Each entry pairs the prize while the chip's hero is not
    /// owned yet with the prize once it is.
    /// </summary>
    private static readonly IDictionary<int, DailyAwardMap> dayAndCoinMapNew = new Dictionary<int, DailyAwardMap>()
    {
        { 1, new DailyAwardMap(1, new ChipInfo(ChipType.Coin, 1000), new ChipInfo(ChipType.Coin, 1000))},
        { 2, new DailyAwardMap(2, new ChipInfo(ChipType.FatherChip, 10), new ChipInfo(ChipType.IBPlane, 2))},
        { 3, new DailyAwardMap(3, new ChipInfo(ChipType.Gem, 5), new ChipInfo(ChipType.Gem, 5))},
        { 4, new DailyAwardMap(4, new ChipInfo(ChipType.Coin, 2000), new ChipInfo(ChipType.Coin, 2000))},
        { 5, new DailyAwardMap(5,new ChipInfo(ChipType.FatherChip, 10), new ChipInfo(ChipType.IBDash, 3))}, 
        { 6, new DailyAwardMap(6, new ChipInfo(ChipType.Gem, 10), new ChipInfo(ChipType.Gem, 10))},               
        { 0, new DailyAwardMap(0,new ChipInfo(ChipType.Coin, 3000), new ChipInfo(ChipType.Coin, 3000))}
    };

    private void Awake()
    {
        m_pIns = this;
    }

    public void ShowDailyLog()
    {
        // today follows DayOfWeek numbering, Sunday 0 through Saturday 6.
        today = DayilyLoginLogic.m_pInstance.GetDayOfWeek();

        updateHaveGetMask();

        int tSignNumber = LocalInfoLogic.m_pIns.GetInt("ThisWeekSignNumber");
        // True when the hero of the father chip is owned.
        dadHave = !RoleState(ChipType.FatherChip);

        // The count decides the bar fill, the highlighted box marker and tAddupAward, and the
        // marker layout depends on dadHave being set just above.
        updateProgressBar(tSignNumber);
        RefreshDailyPanel();
        if (today >= 0 && today < 8)
        {
            EffectObj = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_DAILY);

            // The effect slots run Monday first, so Sunday (0) goes to slot 6 and Wednesday (3)
            // goes to slot 2.
            if (today == 0)
            {
                EffectObj.transform.parent = EffectRoot[6].transform;
            }
            else
            {
                EffectObj.transform.parent = EffectRoot[today - 1].transform;
            }
            EffectObj.transform.localPosition = new Vector3(0, 0, 0);
            EffectObj.transform.localScale = new Vector3(1, 1, 1);
        }
        
    }


    /// <summary>
    /// refreshDailyPanel
    /// </summary>
    private void RefreshDailyPanel()
    {
        // Shows the father-chip layout by default and swaps to the alternative layout only when
        // dadHave is true.
        DailyDad.SetActive(true);
        DailyHaveDad.SetActive(false);

        // With dadHave set, the alternative prizes for Tuesday and Friday are IBPlane 2 and IBDash
        // 3, whose sprites ChipTypeMap names ICON_Start running and ICON_Pusher; the first two
        // daily slots show those sprites and counts.
        if (dadHave)
        {
            pic_DailyIcon[0].spriteName = "ICON_Start running";
            pic_DailyIcon[1].spriteName = "ICON_Pusher";
            ExMethod.SetText(text_DailyNumber[0], 2);
            ExMethod.SetText(text_DailyNumber[1], 3);

            DailyDad.SetActive(false);
            DailyHaveDad.SetActive(true);
        }

    }

    private void updateHaveGetMask()
    {
        // Reloads all seven claim flags on every call, so the masks follow LocalInfoLogic after a
        // claim.
        thisWeekLoginDay = new int[7];
        for (int m = 0; m < thisWeekLoginDay.Length; m++)
        {
            string LoginDate = "LoginDayOfWeek" + m.ToString();
            thisWeekLoginDay[m] = LocalInfoLogic.m_pIns.GetInt(LoginDate, 0);
        }

        // HaveGetThisMask is indexed by DayOfWeek value, so it must have no more than seven
        // entries.
        for (int i = 0; i < HaveGetThisMask.Length; i++)
        {
            if (thisWeekLoginDay[i] == 1)
            {
                HaveGetThisMask[i].SetActive(true);
            }
            else
            {
                HaveGetThisMask[i].SetActive(false);
            }
        }

        int nowDayOfWeek = DayilyLoginLogic.m_pInstance.GetDayOfWeek();

        // On Sunday, slot 0 is cleared and the limit becomes 7, so the loop below checks Monday to
        // Saturday.
        if (nowDayOfWeek == 0)
        {
            NotGetThisMask[0].SetActive(false);
            nowDayOfWeek = 7;
        }

        // Only days earlier in the week (Monday first) get a missed mark. On Wednesday (3), slots
        // 1 and 2 are checked, and slots from today onward are left as they were.
        for (int i = 1; i < nowDayOfWeek; i++)
        {
            if (thisWeekLoginDay[i] == 1)
            {
                NotGetThisMask[i].SetActive(false);
            }
            else
            {
                NotGetThisMask[i].SetActive(true); 
            }
        }
    }

    public void Invoke_GetTodayAward()
    {
        if (EffectObj != null)
        {
            Destroy(EffectObj);
        }
        // Recording first bumps ThisWeekSignNumber, so getTodayAward and its progress refresh see
        // a count that includes today.
        DayilyLoginLogic.m_pInstance.RecordThisDayLog();
        getTodayAward();

        // Refreshing after the record marks today as claimed.
        updateHaveGetMask();
        
        showLogAwardPop();
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    private void getTodayAward()
    {
        // Hides every prize icon so that only the one matching the granted type is shown.
        for (int i = 0; i < AwardIcon.Length; i++)
        {
            AwardIcon[i].SetActive(false);
        }

        // today is a DayOfWeek value, matching the table's Sunday-0 keys.
        DailyAwardMap awardMap = dayAndCoinMapNew.GetValueByKey(today);

        ChipType ctype = awardMap.AwardBefore.CType;
        // Only role chips switch prizes: the chips while their hero is not owned, else the
        // alternative. Other types always use AwardBefore.
        ChipInfo showInfo = ctype.IsRoleChip() ? (RoleState(ctype) ? awardMap.AwardBefore : awardMap.AwardAfter) : awardMap.AwardBefore;

        // The prize is granted before it is displayed. Icons exist only for IBPlane, IBDash, Coin,
        // Gem and FatherChip; any other type is still granted and then only logs an error.
        GameRunningData.m_pIns.AcceptReward(showInfo);

        if (showInfo.CType == ChipType.IBPlane)
        {
            AwardIcon[1].SetActive(true);
            // The IBPlane and IBDash labels are fixed text matching the table counts 2 and 3 and
            // do not read CCount.
            AwardNumber.SetText("梦想起航2个");
        }
        else if (showInfo.CType == ChipType.IBDash)
        {
            AwardIcon[2].SetActive(true);
            AwardNumber.SetText("极限冲刺3个");
        }
        else if (showInfo.CType == ChipType.Coin)
        {
            AwardIcon[0].SetActive(true);
            AwardNumber.SetText("金币"+showInfo.CCount);
        }
        else if (showInfo.CType == ChipType.Gem)
        {
            AwardIcon[4].SetActive(true);
            AwardNumber.SetText("棒棒糖"+showInfo.CCount);
        }
        else if (showInfo.CType == ChipType.FatherChip)
        {
            AwardIcon[3].SetActive(true);
            AwardNumber.SetText("小头爸爸碎片"+showInfo.CCount);
        }
        else
        {
            Debug.LogError("error with today is:" + today + "\t" + showInfo.CType);
        }

        SoundController.m_pIns.PlaySoundByName("LevelUp");
        // Reads the count again, now including today, so tAddupAward is picked for the updated
        // count.
        int tSignNumber = LocalInfoLogic.m_pIns.GetInt("ThisWeekSignNumber");
        updateProgressBar(tSignNumber);
    }

    /// <summary>
    /// True if a hero linked to this chip type is not owned yet (STATE_OWN.OWN). The cast assumes
    /// ChipType and StudyItemType share numeric values.
    /// </summary>
    public bool RoleState(ChipType _chipType)
    {
        StudyItemType tType = (StudyItemType)_chipType;

        // Returns true as soon as any hero type linked to the chip has HeroState STATE_OWN.OWN; an
        // empty list gives false.
        bool isHeroGet = false;
        IList<int> heroTypes = ChipManager.m_pIns.ConfigInfo.GetHeroTypeByChipType(tType);
        for (int i = 0; i < heroTypes.Count; i++)
        {
            if(GameRunningData.m_pIns.LoadedHeroInfoMap[heroTypes[i]].RoleRunningInfoObj.HeroState == STATE_OWN.OWN)
            {
                isHeroGet = true;
                break;
            }
        }

        return isHeroGet;
    }

    private void updateProgressBar(int _day)
    {
        // _day is the week's sign-in count. Only 3, 5 and 7 have entries, so other counts leave
        // tAddupAward as it was.
        AddupAwardMap awardMap = dayAndAddupAwardMapNew.GetValueByKey(_day);

        if (awardMap != null)
        {
            ChipType ctype = awardMap.AwardBefore.ChipObj.CType;

            // AwardBefore is taken when RoleState returns true and AwardAfter otherwise; a
            // non-role chip leaves tAddupAward unchanged.
            if (ctype.IsRoleChip())
            {
                tAddupAward = RoleState(ctype) ? awardMap.AwardBefore : awardMap.AwardAfter;               
            }            
        }

        // A count of 5, for example, sets the bar to 0.65.
        AwardProBar.SetValue(progressValueMap.GetValueByKey(_day));

        // The dadHave layout uses marker slots 0 to 2 and the other layout uses slots 3 to 5, so
        // AwardToDay needs at least six entries. Each branch marks the next box prize due; count 4
        // shows slot 1 or slot 4.
        if (dadHave)
        {
            for (int i = 0; i < AwardToDay.Length; i++)
            {
                AwardToDay[i].SetActive(false);
            }

            if (_day < speciallyDay[0])
            {
                AwardToDay[0].SetActive(true);
            }
            else if (_day < speciallyDay[1])
            {
                AwardToDay[1].SetActive(true);
            }
            else
            {
                AwardToDay[2].SetActive(true);
            }
        }
        else
        {
            for (int i = 0; i < AwardToDay.Length; i++)
            {
                AwardToDay[i].SetActive(false);
            }
            // Same thresholds as speciallyDay[0] and speciallyDay[1], written as literals.
            if (_day < 3)
            {
                AwardToDay[3].SetActive(true);
            }
            else if (_day < 5)
            {
                AwardToDay[4].SetActive(true);
            }
            else
            {
                AwardToDay[5].SetActive(true);
            }
        }
    }

    private void showLogAwardPop()
    {
        LogAward.SetActive(true);
        LogAwardTween.PlayForward();
    }

    public void Invoke_LogAwardOK()
    {
        LogAward.SetActive(false);
        // Is VIP?
        if (Singleton<VipRunningData>.Instance.CurVipLevel > 0)
        {
            PopPackageLogic.m_pIns.ShowDailyGetAwardPanel(true);
        }
        else
        {
            ShowAddUpLogAwardPop();
        }

        SoundController.m_pIns.PlaySoundByName("Button");
    }

    // Addup Getting award!
    public void ShowAddUpLogAwardPop()
    {
        int tSignNumber = LocalInfoLogic.m_pIns.GetInt("ThisWeekSignNumber");

        // Only counts 3, 5 and 7 open a box; any other count returns to the initial panel and its
        // package pop-up.
        if (System.Array.IndexOf(speciallyDay, tSignNumber) != -1)
        {
            showAddUpLogAwardPop(tSignNumber);
        }
        else
        {
            UILogic.m_pIns.BringIn(PANEL_NAME.INIT_PANEL);
            PopPackageLogic.m_pIns.InitPanelPopPackage();
        }
    }

    private void showAddUpLogAwardPop(int _day)
    {
        getAddUpLogAward(_day);

        AddUpLogAwardTween.PlayForward();
    }

    private void getAddUpLogAward(int _day)
    {
        PopPackageLogic.m_pIns.VipLevelInfpLittlePanel.SetActive(false);

        // The placeholder name sets a baseline width. After the real box item name is set,
        // textItem shifts by half the width change plus 11, so a change from 40 to 60 gives x =
        // 21.
        ExMethod.SetText(this.text_RandItemName, "糖果");
        float tNowWedith = this.text_RandItemName.localSize.x;

        // BoxAnimPlaying stays true until Invoke_CloseOpenBox, and MaskClick stays false until
        // PlayGetAnim ends.
        Singleton<QuestionLogic>.Instance.BoxAnimPlaying = true;
        MaskClick = false;
        // Pays tAddupAward, which updateProgressBar must already have set for this count; the
        // returned pair is the box's random item type and amount.
        KeyValuePair<ChipType, int> paraKVP = GameRunningData.m_pIns.AcceptReward(tAddupAward);

        this.BoxAnimation.SetActive(true);
        this.Mask.SetActive(false);
        SoundController.m_pIns.PlaySoundByName("OpenBox");

        // The coroutine is started by name, so this string must match the method name.
        base.StartCoroutine("PlayGetAnim");

        // The three reward slots show the gem amount, the random box item and the fixed chip
        // prize.
        this.AddRewardItem1.spriteName = ChipTypeMap[ChipType.Gem];
        this.AddRewardItem2.spriteName = ChipTypeMap[paraKVP.Key];
        this.AddRewardItem3.spriteName = ChipTypeMap[this.tAddupAward.ChipObj.CType];

        this.addItemNum1 = this.tAddupAward.Gem;
        this.addItemNum2 = paraKVP.Value;
        this.addItemNum3 = this.tAddupAward.ChipObj.CCount;

        this.RandomItem.spriteName = ChipTypeMap[paraKVP.Key];
        // The random item type must exist both in the box config for tAddupAward's box type and in
        // ChipTypeMap, or these lookups throw.
        this.text_RandItemName.SetText(BoxManager.m_pIns.ConfigInfo.ConfigInfoMap[this.tAddupAward.BType].BoxInfoMap[paraKVP.Key].Name);
        this.text_RandtemNumber.SetText(this.addItemNum2);

        this.textItem.localPosition = new Vector3((this.text_RandItemName.localSize.x - tNowWedith) / 2 + 11f, this.textItem.localPosition.y, this.textItem.localPosition.z);

        this.text_addItemNum1.SetText(this.addItemNum1);
        this.text_addItemNum2.SetText(this.addItemNum2);
        this.text_addItemNum3.SetText(this.addItemNum3);
    }
    private IEnumerator PlayGetAnim()
    {
        // Times the reveal: the item appears after 3.2 seconds, and taps are accepted after a
        // further 1.2, 4.4 in all.
        yield return new WaitForSeconds(3.2f);
        this.RandomItem.MakePixelPerfect();
        this.GetItemAnim.SetActive(true);
        yield return new WaitForSeconds(1.2f);
        MaskClick = true;
        SoundController.m_pIns.StopSound("OpenBox");
    }

    public void Invoke_CloseOpenBox()
    {
        // Taps before the animation finishes are ignored.
        if (!MaskClick)
        {
            return;
        }

        GetItemAnim.SetActive(false);
        BoxAnimation.SetActive(false);
        // Restores the mask and shows the box prize panel that Invoke_AddUpLogAwardOK later
        // closes.
        Mask.SetActive(true);
        AddUpLogAward.SetActive(true);
        SoundController.m_pIns.StopSound("OpenBox");
        Singleton<QuestionLogic>.Instance.BoxAnimPlaying = false;
    }

    public void Invoke_AddUpLogAwardOK()
    {
        AddUpLogAward.SetActive(false);
        UILogic.m_pIns.BringLastPanelIn();
        SoundController.m_pIns.PlaySoundByName("Button");
    }
}
