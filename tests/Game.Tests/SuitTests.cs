using System;
using GameLogicNew.RoleLogicNew;
using UnityEngine;
using Xunit;

/// <summary>The suits (buy, preview, switch, their skills in a run), the lantern shop and the daily sign-in.</summary>
public class SuitTests
{
    #region Helpers
    /// <summary>A restart of the player past the tutorial: its day's sign-in, if it shows, taken.</summary>
    static void Restart(string prefs)
    {
        Play.StartGame(prefs);
        Play.AwaitServerTime();
        Play.TakeDailyAward();
    }

    static ChangeSuitManager Suits { get { return Singleton<ChangeSuitManager>.Instance; } }

    /// <summary>Whether the running model of a hero wears the suit part mounted at its slot of that name.</summary>
    static bool Wears(int _hero, string _part)
    {
        Transform mount = GameObject.Find("/RoleControl/RoleLogic/Hero" + _hero + "/" + _part).transform;
        return mount.childCount > 0 && mount.GetChild(0).gameObject.activeSelf;
    }

    /// <summary>A player past the tutorial, with 30 gems and the given coins, looking at XiaoMing on the character panel.</summary>
    static void ShowXiaoMing(int _gold)
    {
        Play.StartWithoutTutorial();
        GameRunningData.m_pIns.UpdateGem(30);
        GameRunningData.m_pIns.UpdateGold(_gold);
        Play.OpenCharacterPanel();
        for (int i = 0; i < 4; i++)
            Play.Send("/UI Root/CharacterPanel", "Invoke_NextPresentShowRole");
    }

    const string Preview = "/UI Root/SuitPreviewLogic";
    const string Shop = "/UI Root/LanternShopPanel";
    const string Daily = "/UI Root/DailyLogPanel";

    /// <summary>The server's date (none here), handed to DayilyLoginLogic as ServerTime does.</summary>
    static void SignIn(string _date)
    {
        DayilyLoginLogic.m_pInstance.HandleOnGetServerTimeSuccess(new[] { _date });
        Host.Frames(5);
    }
    #endregion

    #region Suits: buy, preview, switch
    [Fact]
    public void BuyingASuitWithGemsDressesTheHeroAndTheSuitsSwitch() => Sandbox.Run(typeof(SuitTests), nameof(BuySuit));

    static void BuySuit()
    {
        Play.StartWithoutTutorial();
        GameRunningData.m_pIns.UpdateGem(150);
        Play.OpenCharacterPanel();
        Play.Send(Preview, "Invoke_ChangeSuitBtn");
        Assert.Equal("100", Play.Label(Preview + "/SuitCandyPriceNum"));

        Play.Send("/UI Root/SuitCharacterPanel", "Invoke_CharacterPanelBuySuitBtn");
        Play.Send("/UI Root/PopPackage/BuyNewSuitTip(Clone)", "Invoke_BuyNewSuitBtn");
        Assert.Equal(50, Play.Gems);
        Assert.True(Suits.RoleThisSuitIsUnlock(HeroType.BHSon, 2));
        Assert.Equal(2, Suits.ThisRoleNowSuitIndex(HeroType.BHSon));
        Assert.True(Wears(HeroType.BHSon, "BigHead_NewYear_MZ"));
        Assert.Equal("大头儿子的新年装", Play.Label("/UI Root/PopPackage/GetClothesSuccessPopTip(Clone)/suitNameTxt"));

        // Back to suit 1 and on to suit 2 again: both are owned, so each is worn at once.
        Play.Send(Preview, "Invoke_ChangeSuitBtn");
        Assert.Equal(1, Suits.ThisRoleNowSuitIndex(HeroType.BHSon));
        Assert.False(Wears(HeroType.BHSon, "BigHead_NewYear_MZ"));
        Play.Send(Preview, "Invoke_ChangeSuitBtn");
        Assert.Equal(2, Suits.ThisRoleNowSuitIndex(HeroType.BHSon));
        Assert.True(Wears(HeroType.BHSon, "BigHead_NewYear_BB"));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void PreviewingLockedSuitsShowsTheirPriceAndKeepsTheWornOne() => Sandbox.Run(typeof(SuitTests), nameof(PreviewLocked));

    static void PreviewLocked()
    {
        Play.StartWithoutTutorial();
        Play.OpenCharacterPanel();

        // Suit 2 is also sold for lanterns; suit 3 only for gems.
        Play.Send(Preview, "Invoke_ChangeSuitBtn");
        Assert.Equal(2, Suits.ThisRolePreviewSuitIndex(HeroType.BHSon));
        Assert.Equal("100", Play.Label(Preview + "/SuitAccessUseLantTxt"));
        Assert.Equal("奔跑50米自动回血1点", Play.Label(Preview + "/SuitDescTxt"));
        Play.Send(Preview, "Invoke_ChangeSuitBtnTwo");
        Assert.Equal(3, Suits.ThisRolePreviewSuitIndex(HeroType.BHSon));
        Assert.Null(GameObject.Find(Preview + "/SuitAccessUseLantObj"));
        Assert.Equal("200", Play.Label(Preview + "/SuitCandyPriceNum"));
        Assert.Equal("葫芦娃装", Play.Label(Preview + "/SuitNameTxt"));
        Assert.Equal(1, Suits.ThisRoleNowSuitIndex(HeroType.BHSon));
        Assert.False(Wears(HeroType.BHSon, "BH_Huluwa_Head"));

        // The second toggle turns back to suit 1; heroes without a suit 3 ignore it.
        Play.Send(Preview, "Invoke_ChangeSuitBtnTwo");
        Assert.Equal(1, Suits.ThisRolePreviewSuitIndex(HeroType.BHSon));
        Play.Send("/UI Root/CharacterPanel", "Invoke_NextPresentShowRole");
        Play.Send(Preview, "Invoke_ChangeSuitBtnTwo");
        Assert.Equal(1, Suits.ThisRolePreviewSuitIndex(HeroType.BHFather));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void TooFewGemsForASuitOffersCandyAndGrantsItOnlyWhenPaid() => Sandbox.Run(typeof(SuitTests), nameof(TooFewGems));

    static void TooFewGems()
    {
        Play.StartWithoutTutorial();
        GameRunningData.m_pIns.UpdateGem(50);
        Play.OpenCharacterPanel();
        Play.Send(Preview, "Invoke_ChangeSuitBtn");
        Play.Send("/UI Root/SuitCharacterPanel", "Invoke_CharacterPanelBuySuitBtn");
        // 50 gems short: the 15 yuan pack of 100 candies (Item10).
        Assert.Equal("仅需15元", Play.Label("/UI Root/PopPackage/BuyNewSuitTip(Clone)/BuySuitNeedMoney"));
        Play.Send("/UI Root/PopPackage/BuyNewSuitTip(Clone)/BuyButton", "OnClick");
        Play.Send("/PopPackageLogic", "Invoke_SecConfirmTip_OK");
        Host.Frames(5);
        Assert.Contains("Billing(10)", AndroidActivity.Calls);
        Assert.Equal(50, Play.Gems);
        Assert.False(Suits.RoleThisSuitIsUnlock(HeroType.BHSon, 2));
        Assert.Equal(1, Suits.ThisRoleNowSuitIndex(HeroType.BHSon));

        // Paid: the candies come, and closing the success pop-up buys the suit with them.
        AndroidActivity.BillingSucceeds = true;
        Play.Send("/UI Root/SuitCharacterPanel", "Invoke_CharacterPanelBuySuitBtn");
        Play.Send("/UI Root/PopPackage/BuyNewSuitTip(Clone)/BuyButton", "OnClick");
        Play.Send("/PopPackageLogic", "Invoke_SecConfirmTip_OK");
        Play.Send("/PopPackageLogic", "Invoke_CloseSuccessBuy");
        Assert.Equal(50 + 200 - 100, Play.Gems); // the first candy pack bought counts double
        Assert.True(Suits.RoleThisSuitIsUnlock(HeroType.BHSon, 2));
        Assert.True(Wears(HeroType.BHSon, "BigHead_NewYear_MZ"));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void XiaoMingsSuitCostsCoinsAndTooFewAskForAnExchangeThatMustBePaid() => Sandbox.Run(typeof(SuitTests), nameof(CoinSuit));

    static void CoinSuit()
    {
        ShowXiaoMing(50000);
        Play.Send(Preview, "Invoke_ChangeSuitBtn");
        Play.Send("/UI Root/SuitCharacterPanel", "Invoke_CharacterPanelBuySuitBtn");
        // 56000 coins short: 200 gems would buy 98000, and 170 gems more come in the 30 yuan pack (Item23).
        Assert.Equal("金币不足，使用200棒棒糖兑换98000金币", Play.Label("/UI Root/PopPackage/BuyNewSuitTip(Clone)/BuySuitNeedCandyToBuy"));
        Play.Send("/UI Root/PopPackage/BuyNewSuitTip(Clone)/BuyButton", "OnClick");
        Play.Send("/PopPackageLogic", "Invoke_SecConfirmTip_OK");
        Assert.Contains("Billing(17)", AndroidActivity.Calls);
        Assert.Equal(50000, Play.Gold);
        Assert.Equal(30, Play.Gems);
        Assert.False(Suits.RoleThisSuitIsUnlock(HeroType.XiaoMing, 2));

        GameRunningData.m_pIns.UpdateGold(60000);
        Play.Send("/UI Root/SuitCharacterPanel", "Invoke_CharacterPanelBuySuitBtn");
        Play.Send("/UI Root/PopPackage/BuyNewSuitTip(Clone)", "Invoke_BuyNewSuitBtn");
        Assert.Equal(4000, Play.Gold);
        Assert.True(Suits.RoleThisSuitIsUnlock(HeroType.XiaoMing, 2));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void XiaoMingWithTooFewCoinsOffersThePackForTheCandyShort() => Sandbox.Run(typeof(SuitTests), nameof(CoinRole));

    static void CoinRole()
    {
        ShowXiaoMing(10000);
        Play.Send("/UI Root/CharacterPanel", "Invoke_StartGame");
        Play.Send("/UI Root/PopPackage/UnlockNewRoleTip(Clone)", "Invoke_BuyNewRoleNotEnough");
        // 35000 coins short: 120 gems buy 55000, so 90 gems more come in the 15 yuan pack (Item10).
        Assert.Equal("15元", Play.Label("/PopPackageLogic/PriceLeb"));
        Assert.Equal("100棒棒糖", Play.Label("/PopPackageLogic/ItemLeb"));
        Play.Send("/PopPackageLogic", "Invoke_SecConfirmTip_OK");
        Assert.Contains("Billing(10)", AndroidActivity.Calls);
        Assert.Empty(Host.Exceptions);
    }
    #endregion

    #region Suit skills in a run
    [Fact]
    public void TheMothersSuitRevivesOnceARun() => Sandbox.Run(typeof(SuitTests), nameof(ReviveOnce));

    static void ReviveOnce()
    {
        Play.StartWithoutTutorial();
        GameRunningData.m_pIns.UpdateGem(240);
        Play.OpenCharacterPanel();
        Play.Send("/UI Root/CharacterPanel", "Invoke_NextPresentShowRole");
        Play.Send("/UI Root/CharacterPanel", "Invoke_NextPresentShowRole");
        // The locked hero with one suit to buy: the hero and its suit together.
        Play.Send("/UI Root/CharacterPanel", "Invoke_StartGame");
        Play.Send("/UI Root/PopPackage/UnlockNewRoleTip(Clone)", "Invoke_CandyEnoughBuyBtn");
        Assert.Equal(2, Suits.ThisRoleNowSuitIndex(HeroType.BHMother));
        Assert.Equal(HeroType.BHMother, GameRunningData.m_pIns.CurHeroType);

        Play.StartRun();
        Play.Cmd("key UpArrow", "frames 100");
        CurStatistics run = RoleRunLogic.m_pIns.CurStatisticsInfo;
        RoleRunLogic.m_pIns.BeAttack(DEATH_TYPE.BLOCK, run.MaxHP);
        Host.Frames(200);
        Assert.False(RoleControl.m_pIns.m_bDead);
        Assert.Equal(run.MaxHP / 2, run.GetHP());
        float length = run.Length;
        Host.Frames(50);
        Assert.True(run.Length > length);

        RoleRunLogic.m_pIns.BeAttack(DEATH_TYPE.BLOCK, run.MaxHP);
        Host.Frames(5);
        Assert.True(RoleControl.m_pIns.m_bDead);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void TheSonsSuitHealsOneHPEveryFiftyMetres() => Sandbox.Run(typeof(SuitTests), nameof(HealByDistance));

    static void HealByDistance()
    {
        Play.StartWithoutTutorial();
        GameRunningData.m_pIns.CollectionManager.GetItem(StudyItemType.LANTERN, 100);
        Play.OpenCharacterPanel();
        Play.Send("/UI Root/CharacterPanel", "Invoke_EnterLanternShop");
        Play.Send(Shop + "/OptionItem0/ClothesGrid/SuitItem2", "Invoke_ClothesExchange");
        Play.Send(Shop, "Invoke_Return");

        Play.StartRun();
        Play.Cmd("key UpArrow", "frames 5");
        CurStatistics run = RoleRunLogic.m_pIns.CurStatisticsInfo;
        RoleRunLogic.m_pIns.BeAttack(DEATH_TYPE.BLOCK, 10);
        int hp = run.GetHP();
        foreach (int metres in new[] { 49, 51, 99, 101 })
        {
            Play.Until(() => run.Length >= metres, 1000);
            Assert.Equal(hp + metres / 50, run.GetHP());
        }
        Assert.Empty(Host.Exceptions);
    }
    #endregion

    #region Lantern shop
    [Fact]
    public void LanternsBuyASuitAndAOneTimeGiftThatStaysTaken() => Sandbox.Run(typeof(SuitTests), nameof(LanternShop));

    static void LanternShop()
    {
        Play.StartWithoutTutorial();
        GameRunningData.m_pIns.CollectionManager.GetItem(StudyItemType.LANTERN, 150);
        Play.OpenCharacterPanel();
        Play.Send("/UI Root/CharacterPanel", "Invoke_EnterLanternShop");
        Assert.Equal("150", Play.Label(Shop + "/lanternNumText"));

        Play.Send(Shop + "/OptionItem0/ClothesGrid/SuitItem2", "Invoke_ClothesExchange");
        Assert.Equal(50, Play.Collected(StudyItemType.LANTERN));
        Assert.Equal(2, Suits.ThisRoleNowSuitIndex(HeroType.BHSon));
        Assert.Null(GameObject.Find(Shop + "/OptionItem0/ClothesGrid/SuitItem2"));

        Play.Send(Shop, "Invoke_SpringFestivalGift");
        Play.Send(Shop + "/OptionItem1/GiftGrid/GiftItem4", "Invoke_GiftExchange");
        Assert.Equal(40, Play.Collected(StudyItemType.LANTERN));
        Assert.Equal(30, Play.Gems);
        Assert.Null(GameObject.Find(Shop + "/OptionItem1/GiftGrid/GiftItem4"));
        Assert.Equal("棒棒糖 30", Play.Label("/UI Root/PopPackage/ExchangeAwardSuccessTip(Clone)/root/giftAwardItemPrefab(Clone)/descAndCountTxt"));
        Assert.Empty(Host.Exceptions);
        Play.Restart(typeof(SuitTests), nameof(LanternShopRestarted));
    }

    /// <summary>After a restart the one-time gift and the suit bought stay off the shop; the repeatable gift stays.</summary>
    static void LanternShopRestarted(string prefs)
    {
        Restart(prefs);
        Play.OpenCharacterPanel();
        Play.Send("/UI Root/CharacterPanel", "Invoke_EnterLanternShop");
        Play.Send(Shop, "Invoke_SpringFestivalGift");
        Assert.Null(GameObject.Find(Shop + "/OptionItem1/GiftGrid/GiftItem4"));
        Assert.NotNull(GameObject.Find(Shop + "/OptionItem1/GiftGrid/GiftItem0"));
        Assert.Null(GameObject.Find(Shop + "/OptionItem0/ClothesGrid/SuitItem2"));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void TooFewLanternsGrantNothingAndOtherGiftsRepeat() => Sandbox.Run(typeof(SuitTests), nameof(TooFewLanterns));

    static void TooFewLanterns()
    {
        Play.StartWithoutTutorial();
        GameRunningData.m_pIns.CollectionManager.GetItem(StudyItemType.LANTERN, 30);
        Play.OpenCharacterPanel();
        Play.Send("/UI Root/CharacterPanel", "Invoke_EnterLanternShop");

        Play.Send(Shop + "/OptionItem0/ClothesGrid/SuitItem0", "Invoke_ClothesExchange");
        Assert.NotNull(GameObject.Find("/UI Root/PopPackage/ExchangeFailTip(Clone)"));
        Assert.False(Suits.RoleThisSuitIsUnlock(HeroType.BHFather, 2));
        Play.Send(Shop, "Invoke_CloseExPanel");

        // The 40-lantern gift is out of reach; the 10-lantern one can be taken again and again.
        Play.Send(Shop, "Invoke_SpringFestivalGift");
        Play.Send(Shop + "/OptionItem1/GiftGrid/GiftItem1", "Invoke_GiftExchange");
        Assert.NotNull(GameObject.Find("/UI Root/PopPackage/ExchangeFailTip(Clone)"));
        Assert.Equal(0, Play.Gems);
        Play.Send(Shop + "/OptionItem1/GiftGrid/GiftItem0", "Invoke_GiftExchange");
        Play.Send(Shop + "/OptionItem1/GiftGrid/GiftItem0", "Invoke_GiftExchange");
        Assert.Equal(12000, Play.Gold);
        Assert.Equal(10, Play.Collected(StudyItemType.LANTERN));
        Assert.NotNull(GameObject.Find(Shop + "/OptionItem1/GiftGrid/GiftItem0"));
        Assert.Empty(Host.Exceptions);
    }
    #endregion

    #region Daily sign-in
    [Fact]
    public void SigningInGivesTheDaysAwardAndTheThirdSignInOpensAChest() => Sandbox.Run(typeof(SuitTests), nameof(ThreeDays));

    static void ThreeDays()
    {
        Play.StartWithoutTutorial();
        Host.Seed(1);
        // Monday, Tuesday, Wednesday of one week: 1000 coins, 10 chips of the father (not owned), 5 gems.
        foreach (string day in new[] { "2100-01-04 10:00:00", "2100-01-05 10:00:00", "2100-01-06 10:00:00" })
        {
            SignIn(day);
            Assert.Equal(PANEL_NAME.DAILYLOG_PANEL, UILogic.m_pIns.CurPanelName);
            Play.Send(Daily, "Invoke_GetTodayAward");
            Play.Send(Daily, "Invoke_LogAwardOK");
        }
        Assert.Equal(3, PlayerPrefs.GetInt("ThisWeekSignNumber"));

        // The third sign-in's chest: 10 gems, 40 father chips and one draw of box D.
        Host.Frames(250);
        string item = Play.Label(Daily + "/text_RandItemName"), count = Play.Label(Daily + "/text_RandtemNumber");
        Play.Send(Daily, "Invoke_CloseOpenBox");
        Play.Send(Daily, "Invoke_AddUpLogAwardOK");
        Assert.Equal(PANEL_NAME.INIT_PANEL, UILogic.m_pIns.CurPanelName);
        Assert.Equal(50, Play.Collected(StudyItemType.FatherChip));
        int boxCoins = item == "金币" ? int.Parse(count) : 0;
        Assert.Equal(15, Play.Gems);
        Assert.Equal(1000 + boxCoins, Play.Gold);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void TheWeekStartsOnMondayAndADayIsSignedOnce() => Sandbox.Run(typeof(SuitTests), nameof(WeekRules));

    static void WeekRules()
    {
        Play.StartWithoutTutorial();
        // A first sign-in on a Sunday ends its week: the Monday after starts a new one.
        SignIn("2100-01-03 10:00:00");
        Play.Send(Daily, "Invoke_GetTodayAward");
        Assert.Equal(3000, Play.Gold);
        Play.Send(Daily, "Invoke_LogAwardOK");
        SignIn("2100-01-04 10:00:00");
        Assert.Equal(PANEL_NAME.DAILYLOG_PANEL, UILogic.m_pIns.CurPanelName);
        Assert.Equal(0, PlayerPrefs.GetInt("LoginDayOfWeek0"));
        Play.Send(Daily, "Invoke_GetTodayAward");
        Play.Send(Daily, "Invoke_LogAwardOK");
        Assert.Equal(1, PlayerPrefs.GetInt("ThisWeekSignNumber"));

        // The same day again: no panel, no award.
        SignIn("2100-01-04 18:00:00");
        Assert.Equal(PANEL_NAME.INIT_PANEL, UILogic.m_pIns.CurPanelName);
        Assert.Equal(4000, Play.Gold);

        // Sunday still counts in this week, the next Monday starts another.
        SignIn("2100-01-10 10:00:00");
        Play.Send(Daily, "Invoke_GetTodayAward");
        Play.Send(Daily, "Invoke_LogAwardOK");
        Assert.Equal(2, PlayerPrefs.GetInt("ThisWeekSignNumber"));
        SignIn("2100-01-11 10:00:00");
        Assert.Equal(0, PlayerPrefs.GetInt("ThisWeekSignNumber"));
        Assert.Equal(0, PlayerPrefs.GetInt("LoginDayOfWeek0"));
        Assert.Equal(PANEL_NAME.DAILYLOG_PANEL, UILogic.m_pIns.CurPanelName);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void OwningTheFatherTurnsHisChipAwardsIntoItems() => Sandbox.Run(typeof(SuitTests), nameof(FatherOwned));

    static void FatherOwned()
    {
        Play.StartWithoutTutorial();
        GameRunningData.m_pIns.UnlockAllHero();
        int planes = ItemClassManager.m_pIns.GetItemSurplusNumber(GameLogicNew.ItemLogic.ItemType.IBPlane);
        foreach (string day in new[] { "2100-01-04 10:00:00", "2100-01-05 10:00:00", "2100-01-06 10:00:00" })
        {
            SignIn(day);
            Play.Send(Daily, "Invoke_GetTodayAward");
            Play.Send(Daily, "Invoke_LogAwardOK");
        }
        // Tuesday's 2 planes, and the chest's 1 in place of 40 chips (its random draw holds no plane in box D).
        Assert.Equal(planes + 3, ItemClassManager.m_pIns.GetItemSurplusNumber(GameLogicNew.ItemLogic.ItemType.IBPlane));
        Assert.Equal(0, Play.Collected(StudyItemType.FatherChip));
        Assert.Empty(Host.Exceptions);
    }
    #endregion

    #region Pop-up packages
    /// <summary>Seeds the random numbers so that the next roll of Random.Range(0f, 1f) falls in [min, max).</summary>
    static void NextRoll(float _min, float _max)
    {
        for (int seed = 0; ; seed++)
        {
            Host.Seed(seed);
            float roll = UnityEngine.Random.Range(0f, 1f);
            if (roll >= _min && roll < _max)
            {
                Host.Seed(seed);
                return;
            }
        }
    }

    static bool Shown(string _tip)
    {
        return GameObject.Find("/UI Root/PopPackage/" + _tip + "(Clone)") != null;
    }

    /// <summary>The character panel's pop-up (the private rule that re-checks itself by name).</summary>
    static void CharacterPanelPop()
    {
        typeof(PopPackageLogic).GetMethod("characterPanelOtherPackage", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
            .Invoke(PopPackageLogic.m_pIns, null);
    }

    /// <summary>The pop-up after a run, with a roll in [min, max); the tips shown before are closed first.</summary>
    static void FinishPop(float _min, float _max)
    {
        Transform tips = UILogic.m_pIns.PopPackageRootTrans;
        for (int i = 0; i < tips.childCount; i++)
            if (tips.GetChild(i).name.EndsWith("(Clone)"))
                tips.GetChild(i).gameObject.SetActive(false);
        NextRoll(_min, _max);
        PopPackageLogic.m_pIns.FinishPanelClickPackage();
        Host.Frame();
    }

    [Fact]
    public void PopUpPackagesFollowThePlayCountAndTheRoll() => Sandbox.Run(typeof(SuitTests), nameof(PopUpRules));

    static void PopUpRules()
    {
        Play.StartWithoutTutorial();
        // On the character panel, only while the server allows purchase tips: the special offer at
        // a roll under 0.3 as long as it was never bought.
        NextRoll(0f, 0.3f);
        CharacterPanelPop();
        Assert.False(Shown("SpecialOffer_Package"));
        GameUIController.m_pIns.enable_IAP_tip = true;
        NextRoll(0.3f, 1f);
        CharacterPanelPop();
        Assert.False(Shown("SpecialOffer_Package"));
        NextRoll(0f, 0.3f);
        CharacterPanelPop();
        Assert.True(Shown("SpecialOffer_Package"));

        Assert.Empty(Host.Exceptions);

        // After a run (the count of runs played as saved): the free package at the first and
        // third, the special offer at the second; from the fourth on the roll picks one.
        foreach (int plays in new[] { 1, 2, 3, 4 })
        {
            PlayerPrefs.SetInt("TimesOfPlayGame", plays);
            Play.Restart(typeof(SuitTests), nameof(PopUpAfterRuns), plays);
        }
    }

    static void PopUpAfterRuns(string prefs, int plays)
    {
        Restart(prefs);
        if (plays < 4)
        {
            FinishPop(0.9f, 1f);
            Assert.Equal(plays != 2, Shown("FreePackageTip"));
            Assert.Equal(plays == 2, Shown("SpecialOffer_Package"));
            Assert.Empty(Host.Exceptions);
            return;
        }
        // The pick (free under 0.1, over-value from 0.7) then comes back after every run whatever
        // the roll, until a restart.
        FinishPop(0.7f, 1f);
        Assert.True(Shown("OverValuePackageTip"));
        FinishPop(0f, 0.1f);
        Assert.True(Shown("OverValuePackageTip"));
        Assert.False(Shown("FreePackageTip"));
        Assert.Empty(Host.Exceptions);
        Play.Restart(typeof(SuitTests), nameof(PopUpPickedAnew));
    }

    static void PopUpPickedAnew(string prefs)
    {
        Restart(prefs);
        FinishPop(0f, 0.1f);
        Assert.True(Shown("FreePackageTip"));
        Assert.Empty(Host.Exceptions);
    }
    #endregion
}
