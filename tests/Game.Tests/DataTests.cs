/*
 * Tests the player's saved data by driving the game's UI panels the way a player would. Each
 * [Fact] hands Sandbox.Run this class and the name of a static body; most bodies start the game,
 * change gold, candy (the gem count) or items, press buttons with Play.Send, and check the values
 * and the labels shown. Most of them end with Play.Restart, which names a second method that takes
 * a prefs path, starts the game again from it and checks that the same values were saved. The Hero
 * helper reads a hero's running info so tests can check or set its levels and lock state.
 */
using GameLogicNew.ItemLogic;
using GameLogicNew.RoleLogicNew;
using UnityEngine;
using Xunit;

/// <summary>
/// The player's data: currency, heroes and their levels, power-ups, pre-run boosts, hero unlocks
/// (currency, chips), the new-player package and the record totals, each through the game's own
/// panels from the start screen, and kept over a restart.
/// </summary>
public class DataTests
{
    /// <summary>
    /// Scene paths of the panels under UI Root that Play.Send and Play.Label address; the package
    /// pop-up is an instantiated prefab, so its name carries the "(Clone)" suffix.
    /// </summary>
    const string Init = "/UI Root/InitPanel";
    const string Character = "/UI Root/CharacterPanel";
    const string Upgrade = "/UI Root/UpgradePanel";
    const string Powerups = "/UI Root/PowerupsPanel";
    const string Package = "/UI Root/PopPackage/NewPlayer_Package(Clone)";

    /// <summary>
    /// Looks the hero up in the loaded hero map by its HeroType value and returns its running info;
    /// levels and the unlock state are read and set through it.
    /// </summary>
    static RoleRunningInfoBase Hero(int heroType)
    {
        return GameRunningData.m_pIns.LoadedHeroInfoMap[heroType].RoleRunningInfoObj;
    }

    #region New-player package
    [Fact]
    public void NewPlayerPackageGivesFiveThousandGoldKeptOverARestart() => Sandbox.Run(typeof(DataTests), nameof(NewPlayerPackage));

    static void NewPlayerPackage()
    {
        // Starts with the tutorial in place, unlike the other tests, because the new-player
        // package pop-up is reached through the tutorial's step.
        Play.StartGame();
        Play.Send(Init, "Invoke_StepTutor");
        Assert.Equal(PANEL_NAME.UPGRADE_PANEL, UILogic.m_pIns.CurPanelName);

        // Taking the package gives 5000 gold, shown both in the gold value and in the upgrade
        // panel's coin label.
        Play.Send(Package, "Invoke_GetNewPlayerPackage");
        Assert.Equal(5000, Play.Gold);
        Assert.Equal("5000", Play.Label("/UI Root/UpgradePanel/TotalCoinsTxt"));
        Assert.Empty(Host.Exceptions);
        Play.Restart(typeof(DataTests), nameof(NewPlayerPackageRestarted));
    }

    static void NewPlayerPackageRestarted(string prefsPath)
    {
        // Starts from the prefs saved by the first run, so the 5000 gold must have been written
        // there to be read back.
        Play.StartGame(prefsPath);
        Assert.Equal(5000, Play.Gold);
        Assert.Empty(Host.Exceptions);
    }
    #endregion

    #region Upgrade a hero
    [Fact]
    public void UpgradingAHeroSpendsGoldAndRaisesItsLevelKeptOverARestart() => Sandbox.Run(typeof(DataTests), nameof(UpgradeHero));

    static void UpgradeHero()
    {
        Play.StartWithoutTutorial();
        // 1200 gold: enough for the 500 of level 1 to 2 (1200 - 500 = 700) but not for the 1000 of
        // level 2 to 3.
        GameRunningData.m_pIns.UpdateGold(1200);
        Play.OpenCharacterPanel();
        // The current hero's model and its scale are kept before the upgrade panel opens, so the
        // check after going back can show that the model's size was restored.
        Transform model = CharacterManager.m_pIns.GetCurRole();
        Vector3 scale = model.localScale;
        Play.Send(Character, "Invoke_Upgrade", 0);
        Play.Send(Upgrade, "Invoke_UpgradeNormal", 60);

        // The upgrade raises the hero's HP property level, which stands for the hero's level here;
        // the labels then show level 2 and a 2% score bonus at the end of a run.
        Assert.Equal(2, Hero(HeroType.BHSon).GetPropertyCurLevel(RolePropertyType.HP));
        Assert.Equal(700, Play.Gold);
        Assert.Equal("等级:2", Play.Label("/UI Root/UpgradePanel/heroLevelTxt"));
        Assert.Equal("结算时分数加成2%", Play.Label("/UI Root/UpgradePanel/skillDescTxt"));

        // The next level costs 1000: not enough gold, nothing changes.
        Play.Send(Upgrade, "Invoke_UpgradeNormal");
        Assert.Equal(2, Hero(HeroType.BHSon).GetPropertyCurLevel(RolePropertyType.HP));
        Assert.Equal(700, Play.Gold);

        // Back (the first closes the want-more-gold tip): the hero's model has its size again.
        Play.Cmd("key Escape", "frames 5", "key Escape", "frames 5");
        Assert.Equal(PANEL_NAME.CHARACTER_PANEL, UILogic.m_pIns.CurPanelName);
        Assert.Equal(scale, model.localScale);
        Assert.Empty(Host.Exceptions);
        Play.Restart(typeof(DataTests), nameof(UpgradeHeroRestarted));
    }

    static void UpgradeHeroRestarted(string prefsPath)
    {
        Play.StartGame(prefsPath);
        Assert.Equal(2, Hero(HeroType.BHSon).GetPropertyCurLevel(RolePropertyType.HP));
        Assert.Equal(700, Play.Gold);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void AHeroAtTheTopLevelIsUpgradedNoFurther() => Sandbox.Run(typeof(DataTests), nameof(HeroTopLevel));

    static void HeroTopLevel()
    {
        Play.StartWithoutTutorial();
        // Set straight to one below the top, so a single paid press reaches MAX_LEVEL and the
        // second press meets the top.
        Hero(HeroType.BHSon).SetPropertyCurLevel(RolePropertyType.HP, RolePropertyManager.MAX_LEVEL - 1);
        GameRunningData.m_pIns.UpdateGold(20000);
        Play.OpenCharacterPanel();
        Play.Send(Character, "Invoke_Upgrade", 0);
        Play.Send(Upgrade, "Invoke_UpgradeNormal", 0);
        Play.Send(Upgrade, "Invoke_UpgradeNormal");

        // Level 29 to 30 costs 29 × 500; the top level refuses the second press and shows the max-level pop-up.
        Assert.Equal(RolePropertyManager.MAX_LEVEL, Hero(HeroType.BHSon).GetPropertyCurLevel(RolePropertyType.HP));
        // The costs follow level × 500: 1 to 2 costs 500, 2 to 3 costs 1000, so 29 to 30 costs
        // 14500 and 5500 of the 20000 is left.
        Assert.Equal(20000 - 14500, Play.Gold);
        Assert.Equal("大头儿子", Play.Label("/UI Root/PopPackage/MaxLevelTip(Clone)/roleNameTxt"));
        Play.Send(Upgrade, "Invoke_Return");
        // Back on the character panel, a hero at the top level no longer has an upgrade button.
        Assert.Null(GameObject.Find("/UI Root/CharacterPanel/button_Upgrade"));
        Assert.Empty(Host.Exceptions);
    }
    #endregion

    #region Browse heroes, full-level preview
    [Fact]
    public void BrowsingShowsEachHeroAndOnlyOwnedOnesArePlayed() => Sandbox.Run(typeof(DataTests), nameof(BrowseHeroes));

    static void BrowseHeroes()
    {
        Play.StartWithoutTutorial();
        Play.OpenCharacterPanel();
        // The panel opens on the hero in play, BHSon, so the first Next press shows BHFather.
        Assert.Equal("大头儿子", Play.Label("/UI Root/CharacterPanel/HeroNameTxt"));

        // BHFather is not owned: previewed with his price, while BHSon stays the hero played.
        Play.Send(Character, "Invoke_NextPresentShowRole");
        Assert.Equal(HeroType.BHFather, CharacterPanelLogic.m_pIns.PreSeeRoleType);
        Assert.Equal("小头爸爸", Play.Label("/UI Root/CharacterPanel/HeroNameTxt"));
        Assert.Equal("50", Play.Label("/UI Root/CharacterPanel/HeroUnlockGemText"));
        Assert.Equal("50", Play.Label("/UI Root/CharacterPanel/text_PanelUnlockCost"));
        Assert.Equal(HeroType.BHSon, GameRunningData.m_pIns.CurHeroType);

        // The full-level preview shows level 30, saved per hero; pressed again it is put back.
        Play.Send(Character, "Invoke_FullLevelBtn", 0);
        Assert.Equal("等级:30", Play.Label("/UI Root/CharacterPanel/HeroCurLevel"));
        Assert.Equal("满级预览", Play.Label("/UI Root/CharacterPanel/HeroSkillDes"));
        // The full-level preview state is saved in PlayerPrefs under a key ending in the hero
        // type, 1 while shown and 0 once put back.
        Assert.Equal(1, PlayerPrefs.GetInt("ThisRoleClickFullLevel" + HeroType.BHFather));
        Play.Send(Character, "Invoke_FullLevelBtn", 0);
        Assert.Equal("等级:1", Play.Label("/UI Root/CharacterPanel/HeroCurLevel"));
        Assert.Equal(0, PlayerPrefs.GetInt("ThisRoleClickFullLevel" + HeroType.BHFather));

        // To the last hero of the chain and back to the first.
        for (int i = 0; i < 6; i++)
            Play.Send(Character, "Invoke_NextPresentShowRole", 0);
        // Six presses are enough to reach the end of the chain; at the last hero the Next button
        // is hidden, and at the first the Last button is.
        Assert.Equal(HeroType.IronFaceMan, CharacterPanelLogic.m_pIns.PreSeeRoleType);
        Assert.Null(GameObject.Find("/UI Root/CharacterPanel/NextRoleBtn"));
        for (int i = 0; i < 6; i++)
            Play.Send(Character, "Invoke_LastPresentShowRole", 0);
        Assert.Equal(HeroType.BHSon, CharacterPanelLogic.m_pIns.PreSeeRoleType);
        Assert.Null(GameObject.Find("/UI Root/CharacterPanel/LastRoleBtn"));
        Assert.Empty(Host.Exceptions);
    }
    #endregion

    #region Upgrade a power-up
    [Fact]
    public void UpgradingAPowerUpSpendsGoldAndRaisesItsLevelKeptOverARestart() => Sandbox.Run(typeof(DataTests), nameof(UpgradePowerUp));

    static void UpgradePowerUp()
    {
        Play.StartWithoutTutorial();
        // 1500 gold pays the 1000 of the magnet's first upgrade and leaves 500, below the 2000 the
        // panel then shows for the next level.
        GameRunningData.m_pIns.UpdateGold(1500);
        Play.OpenCharacterPanel();
        Play.Send(Character, "Invoke_Powerups");
        Play.Send(Powerups, "Invoke_UpgradICPMagnet");

        Assert.Equal(2, ItemClassManager.m_pIns.GetCurLevel(ItemType.ICPMagnet));
        Assert.Equal(500, Play.Gold);
        Assert.Equal("2", Play.Label("/UI Root/PowerupsPanel/ICPMagnetInShop/CurLevel"));
        Assert.Equal("2000", Play.Label("/UI Root/PowerupsPanel/ICPMagnetInShop/GOLDValue"));
        // The full-level mark stays hidden while the power-up can still be upgraded.
        Assert.Null(GameObject.Find("/UI Root/PowerupsPanel/ICPMagnetInShop/FullLevelObj"));

        // Level 2 costs 2000: refused, nothing spent.
        Play.Send(Powerups, "Invoke_UpgradICPMagnet");
        Assert.Equal(2, ItemClassManager.m_pIns.GetCurLevel(ItemType.ICPMagnet));
        Assert.Equal(500, Play.Gold);
        Assert.Empty(Host.Exceptions);
        Play.Restart(typeof(DataTests), nameof(UpgradePowerUpRestarted));
    }

    static void UpgradePowerUpRestarted(string prefsPath)
    {
        Play.StartGame(prefsPath);
        Assert.Equal(2, ItemClassManager.m_pIns.GetCurLevel(ItemType.ICPMagnet));
        Assert.Equal(500, Play.Gold);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void APowerUpStopsAtItsTopLevelAndBoxFeverAndLotteryRaiseTheirOwnLevels() => Sandbox.Run(typeof(DataTests), nameof(PowerUpTopLevel));

    static void PowerUpTopLevel()
    {
        Play.StartWithoutTutorial();
        GameRunningData.m_pIns.UpdateGold(20000);
        Play.OpenCharacterPanel();
        Play.Send(Character, "Invoke_Powerups");
        // Five presses from level 1: the costs double each level, and the top level refuses the
        // fifth.
        for (int i = 0; i < 5; i++)
            Play.Send(Powerups, "Invoke_UpgradICPBoxFever", 0);
        Play.Send(Powerups, "Invoke_UpgradICPLottery");

        // Four levels paid (1000 + 2000 + 4000 + 8000), the fifth press refused at the top; one lottery level.
        Assert.Equal(5, ItemClassManager.m_pIns.GetCurLevel(ItemType.ICPBoxFever));
        // 20000 - 15000 for box fever leaves 5000; the single lottery level takes 1000 more,
        // leaving 4000.
        Assert.Equal(4000, Play.Gold);
        // At the top level the panel swaps the buy button for the full-level mark.
        Assert.NotNull(GameObject.Find("/UI Root/PowerupsPanel/ICPBoxFeverInShop/FullLevelObj"));
        Assert.Null(GameObject.Find("/UI Root/PowerupsPanel/ICPBoxFeverInShop/ButtonObj"));
        // Box fever's top level also sets the magic box's common level to its last index, and the
        // lottery level raises the most lotteries allowed to 3; the restart checks both were
        // saved.
        Assert.Equal(MagicBoxConfig.LEVEL_COUNT - 1, MagicBoxManager.m_pIns.MBRunningData.CommonCurLevel);
        Assert.Equal(3, LotteryManager.m_pIns.LRunningData.MaxLotteryCount);
        Assert.Empty(Host.Exceptions);
        Play.Restart(typeof(DataTests), nameof(PowerUpTopLevelRestarted));
    }

    static void PowerUpTopLevelRestarted(string prefsPath)
    {
        Play.StartGame(prefsPath);
        Assert.Equal(MagicBoxConfig.LEVEL_COUNT - 1, MagicBoxManager.m_pIns.MBRunningData.CommonCurLevel);
        Assert.Equal(3, LotteryManager.m_pIns.LRunningData.MaxLotteryCount);
        Assert.Empty(Host.Exceptions);
    }
    #endregion

    #region Exchange gems for coins
    [Fact]
    public void ExchangingGemsGivesTheTiersCoins() => Sandbox.Run(typeof(DataTests), nameof(ExchangeGems));

    static void ExchangeGems()
    {
        Play.StartWithoutTutorial();
        // 100 candy: the first tier takes 60 and leaves 40, and gives 25000 gold, also shown in
        // the success pop-up.
        GameRunningData.m_pIns.UpdateGem(100);
        Play.OpenCharacterPanel();
        Play.Send(Character, "Invoke_AddCoin");
        // The pressed button is passed as the argument, and its name picks the tier.
        Play.Send(Powerups, "Invoke_CoinsExchange", arg: Powerups + "/ExchangeBtn1");
        Assert.Equal(40, Play.Gems);
        Assert.Equal(25000, Play.Gold);
        Assert.Equal("金币25000", Play.Label("/UI Root/PopPackage/ExchangeCoinSuccessTip(Clone)/coinNumTxt"));

        // The 120-gem tier is more than is left: nothing changes.
        Play.Send(Powerups, "Invoke_CoinsExchange", arg: Powerups + "/ExchangeBtn2");
        Assert.Equal(40, Play.Gems);
        Assert.Equal(25000, Play.Gold);
        Assert.Empty(Host.Exceptions);
        Play.Restart(typeof(DataTests), nameof(ExchangeGemsRestarted));
    }

    static void ExchangeGemsRestarted(string prefsPath)
    {
        Play.StartGame(prefsPath);
        Assert.Equal(40, Play.Gems);
        Assert.Equal(25000, Play.Gold);
        Assert.Empty(Host.Exceptions);
    }
    #endregion

    #region Unlock a hero with candy or coins
    /// <summary>From the character panel to a hero, then START: a hero not owned opens its unlock window.</summary>
    static void StartWith(int heroType)
    {
        Play.OpenCharacterPanel();
        while (CharacterPanelLogic.m_pIns.PreSeeRoleType != heroType)
            Play.Send(Character, "Invoke_NextPresentShowRole", 0);
        Play.Send(Character, "Invoke_StartGame");
    }

    [Fact]
    public void UnlockingAHeroWithCandySpendsItAndOwnsTheHeroOverARestart() => Sandbox.Run(typeof(DataTests), nameof(UnlockWithCandy));

    static void UnlockWithCandy()
    {
        Play.StartWithoutTutorial();
        // 250 candy covers MeiXian's 200 and leaves 50; unlocking also makes MeiXian the hero in
        // play.
        GameRunningData.m_pIns.UpdateGem(250);
        StartWith(HeroType.MeiXian);
        Assert.Equal("200", Play.Label("/UI Root/Pop_Handnew/UnlockCostLabel"));
        Assert.NotNull(GameObject.Find("/UI Root/Pop_Handnew/ComfirmBtn"));

        Play.Send("/UI Root/Pop_Handnew", "Invoke_LockRoleByCurrency");
        Assert.Equal(HERO_STATE.ACTIVE, Hero(HeroType.MeiXian).HeroState);
        Assert.Equal(HeroType.MeiXian, GameRunningData.m_pIns.CurHeroType);
        Assert.Equal(50, Play.Gems);
        Assert.Empty(Host.Exceptions);
        Play.Restart(typeof(DataTests), nameof(UnlockWithCandyRestarted));
    }

    static void UnlockWithCandyRestarted(string prefsPath)
    {
        Play.StartGame(prefsPath);
        Assert.Equal(HERO_STATE.ACTIVE, Hero(HeroType.MeiXian).HeroState);
        Assert.Equal(HeroType.MeiXian, GameRunningData.m_pIns.CurHeroType);
        Assert.Equal(50, Play.Gems);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void AHeroWithASuitToBuyIsOfferedAloneOrWithItForCandy() => Sandbox.Run(typeof(DataTests), nameof(UnlockAloneOrWithSuit));

    static void UnlockAloneOrWithSuit()
    {
        Play.StartWithoutTutorial();
        // 60 candy covers the 50 for the hero alone but not the 100 with the suit, so both marks
        // show: enough for the hero, not enough for both.
        GameRunningData.m_pIns.UpdateGem(60);
        StartWith(HeroType.BHFather);

        // Only XiaoMing is priced in gold: BHFather costs 50 candy, or 100 with half his 100-candy suit.
        const string Tip = "/UI Root/PopPackage/UnlockNewRoleTip(Clone)";
        Assert.Equal("50", Play.Label(Tip + "/RoleNeedBuyCandyTxt"));
        Assert.Equal("100", Play.Label(Tip + "/NeedAllCandy1"));
        Assert.NotNull(GameObject.Find(Tip + "/RoleCandyEnoughObj"));
        Assert.NotNull(GameObject.Find(Tip + "/TwoCandyNotEnoughObj"));

        Play.Send(Tip, "Invoke_BuyNewRoleEnough");
        Assert.Equal(HERO_STATE.ACTIVE, Hero(HeroType.BHFather).HeroState);
        Assert.Equal(HeroType.BHFather, GameRunningData.m_pIns.CurHeroType);
        // The hero alone was bought: 60 - 50 leaves 10.
        Assert.Equal(10, Play.Gems);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void WithoutEnoughCandyTheUnpaidPurchaseNeitherGrantsNorUnlocks() => Sandbox.Run(typeof(DataTests), nameof(UnlockShortOfCandy));

    static void UnlockShortOfCandy()
    {
        Play.StartWithoutTutorial();
        // 120 candy is short of MeiXian's 200, so the window shows the buy offer in place of the
        // confirm button.
        GameRunningData.m_pIns.UpdateGem(120);
        StartWith(HeroType.MeiXian);
        Assert.NotNull(GameObject.Find("/UI Root/Pop_Handnew/IAPDecaPar"));
        Assert.Equal("棒棒糖不足,是否购买100棒棒糖?", Play.Label("/UI Root/Pop_Handnew/TipInfoLabel"));

        // The window's buy button, then the confirmation: billing answers unpaid.
        Play.Send("/UI Root/Pop_Handnew", "Invoke_IAPBuy", 0);
        Play.Send("/PopPackageLogic", "Invoke_SecConfirmTip_OK", 10);
        // The confirmation does call billing; the hero stays locked, the candy unchanged and BHSon
        // stays the hero in play.
        Assert.Contains(AndroidActivity.Calls, call => call.StartsWith("Billing("));
        Assert.Equal(HERO_STATE.LOCK, Hero(HeroType.MeiXian).HeroState);
        Assert.Equal(120, Play.Gems);
        Assert.Equal(HeroType.BHSon, GameRunningData.m_pIns.CurHeroType);

        // Unlocking straight from the panel is refused too.
        Play.Send(Character, "Invoke_UnlockCharacter", 0);
        Assert.Equal(HERO_STATE.LOCK, Hero(HeroType.MeiXian).HeroState);
        Assert.Equal(120, Play.Gems);
        Assert.Empty(Host.Exceptions);
    }
    #endregion

    #region runs
    /// <summary>The run ends as when the player declines to revive: the finish panel settles it.</summary>
    static void EndRun()
    {
        // Return on the main panel ends the run; 150 frames give the game time to reach the finish
        // panel.
        MainPanelLogic.m_pIns.Return();
        Host.Frames(150);
        Assert.Equal(PANEL_NAME.FINISH_PANEL, UILogic.m_pIns.CurPanelName);
    }
    #endregion

    #region Pre-run boosts
    [Fact]
    public void PreRunBoostsAreBoughtWithGoldWhileItLasts() => Sandbox.Run(typeof(DataTests), nameof(BuyBoosts));

    static void BuyBoosts()
    {
        Play.StartWithoutTutorial();
        // 3600 gold: plane 2000 leaves 1600, dash 1500 leaves 100.
        GameRunningData.m_pIns.UpdateGold(3600);
        Play.OpenCharacterPanel();
        Play.Send(Character, "Invoke_StartGame");
        Assert.Equal(PANEL_NAME.ITEMBEGIN_PANEL, UILogic.m_pIns.CurPanelName);

        Play.Send("/UI Root/ItemBeginPanel", "Invoke_BuyIBPlane", 0);
        Play.Send("/UI Root/ItemBeginPanel", "Invoke_BuyIBDash", 0);
        Play.Send("/UI Root/ItemBeginPanel", "Invoke_BuyIBMoreHP", 0);
        Assert.Equal(1, ItemClassManager.m_pIns.GetItemSurplusNumber(ItemType.IBPlane));
        Assert.Equal(1, ItemClassManager.m_pIns.GetItemSurplusNumber(ItemType.IBDash));
        // The first slot's count label shows the one plane bought.
        Assert.Equal("1", Play.Label("/UI Root/ItemBeginPanel/SurplusNumber0"));
        // 2000 + 1500 spent; 100 left does not pay the 1000 of more HP.
        Assert.Equal(0, ItemClassManager.m_pIns.GetItemSurplusNumber(ItemType.IBMoreHP));
        Assert.Equal(100, Play.Gold);
        // At the most a player may hold, more HP is refused before its gold is spent, by the
        // panel's button and by the item's own.
        ItemClassManager.m_pIns.GetItem(ItemType.IBMoreHP, ItemClassManager.ItemConfig.MAX_COUNT, false);
        GameRunningData.m_pIns.UpdateGold(1000);
        Play.Send("/UI Root/ItemBeginPanel", "Invoke_BuyIBMoreHP", 0);
        Play.Send("/UI Root/ItemBeginPanel/IBMoreHPInShop", "Invoke_BuyBeginItem", 0);
        Assert.Equal(ItemClassManager.ItemConfig.MAX_COUNT, ItemClassManager.m_pIns.GetItemSurplusNumber(ItemType.IBMoreHP));
        Assert.Equal(1100, Play.Gold);
        Assert.Empty(Host.Exceptions);
        Play.Restart(typeof(DataTests), nameof(BuyBoostsRestarted));
    }

    static void BuyBoostsRestarted(string prefsPath)
    {
        Play.StartGame(prefsPath);
        // The two boosts bought and the 1100 gold must be read back from the saved prefs.
        Assert.Equal(1, ItemClassManager.m_pIns.GetItemSurplusNumber(ItemType.IBPlane));
        Assert.Equal(1, ItemClassManager.m_pIns.GetItemSurplusNumber(ItemType.IBDash));
        Assert.Equal(1100, Play.Gold);
        Assert.Empty(Host.Exceptions);
    }
    #endregion

    #region Unlock a hero with chips
    [Fact]
    public void ARunEndUnlocksEachHeroWhoseChipsAreAllCollected() => Sandbox.Run(typeof(DataTests), nameof(UnlockWithChips));

    static void UnlockWithChips()
    {
        Play.StartWithoutTutorial();
        Play.OpenCharacterPanel();
        Play.StartRun();
        // Picked up in the run: all of BHMother's chips, one short of BHFather's.
        GameRunningData.m_pIns.CollectionManager.RunningCollectionMap[StudyItemType.MotherChip] = 100;
        GameRunningData.m_pIns.CollectionManager.RunningCollectionMap[StudyItemType.FatherChip] = 99;
        EndRun();

        // The unlock happens when the run is settled at its end: BHMother is active and the
        // success pop-up names her, BHFather stays locked.
        Assert.Equal(HERO_STATE.ACTIVE, Hero(HeroType.BHMother).HeroState);
        Assert.Equal(HERO_STATE.LOCK, Hero(HeroType.BHFather).HeroState);
        Assert.Equal("围裙妈妈", Play.Label("/UI Root/PopPackage/UnlockSuccessTip(Clone)/unlockRoleNameTxt"));
        Assert.Empty(Host.Exceptions);
        Play.Restart(typeof(DataTests), nameof(UnlockWithChipsRestarted));
    }

    /// <summary>The chips spent on the unlock are gone; those short of an unlock are kept.</summary>
    static void UnlockWithChipsRestarted(string prefsPath)
    {
        Play.StartGame(prefsPath);
        Assert.Equal(HERO_STATE.ACTIVE, Hero(HeroType.BHMother).HeroState);
        // The 100 chips spent on BHMother are taken away, while BHFather's 99 are kept toward a
        // later unlock.
        Assert.Equal(0, Play.Collected(StudyItemType.MotherChip));
        Assert.Equal(99, Play.Collected(StudyItemType.FatherChip));
        Assert.Empty(Host.Exceptions);
    }
    #endregion

    #region Record totals
    [Fact]
    public void TheRecordsShowTheTotalsAndBestOfTheRunsOverARestart() => Sandbox.Run(typeof(DataTests), nameof(RecordTotals));

    static void RecordTotals()
    {
        Play.StartWithoutTutorial();
        Play.OpenCharacterPanel();
        Play.StartRun();
        // Sets the run's gold directly before ending the run, so the settled amount is known: 300
        // in the first run, 100 in the second.
        RoleRunLogic.m_pIns.CurStatisticsInfo.Gold = 300;
        EndRun();
        // Restarts from the finish panel, so the second run's results add to the same totals.
        Play.Send("/UI Root/FinishPanel", "Invoke_RestartGame", 20);
        RoleRunLogic.m_pIns.CurStatisticsInfo.Gold = 100;
        EndRun();

        // Two runs played; coin total 300 + 100 = 400; best single run 300. The player's gold ends
        // at the same 400.
        Assert.Equal("2", Play.Label("/UI Root/RecordPanelLogic/GamePlayCount_TotalTxt"));
        Assert.Equal("400", Play.Label("/UI Root/RecordPanelLogic/Coin_TotalTxt"));
        Assert.Equal("300", Play.Label("/UI Root/RecordPanelLogic/Coin_SingleTxt"));
        Assert.Equal(400, Play.Gold);
        Assert.Empty(Host.Exceptions);
        Play.Restart(typeof(DataTests), nameof(RecordTotalsRestarted));
    }

    static void RecordTotalsRestarted(string prefsPath)
    {
        Play.StartGame(prefsPath);
        Assert.Equal("2", Play.Label("/UI Root/RecordPanelLogic/GamePlayCount_TotalTxt"));
        Assert.Equal("400", Play.Label("/UI Root/RecordPanelLogic/Coin_TotalTxt"));
        Assert.Equal("300", Play.Label("/UI Root/RecordPanelLogic/Coin_SingleTxt"));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void ARunWithDoubledRewardsCountsOnceInTheTotals() => Sandbox.Run(typeof(DataTests), nameof(DoubledRunCountsOnce));

    static void DoubledRunCountsOnce()
    {
        Play.StartWithoutTutorial();
        // A hero at the top level doubles a run's gold and gems.
        Hero(HeroType.BHSon).SetPropertyCurLevel(RolePropertyType.HP, RolePropertyManager.MAX_LEVEL);
        Play.OpenCharacterPanel();
        Play.StartRun();
        RoleRunLogic.m_pIns.CurStatisticsInfo.Gold = 100;
        EndRun();

        // The doubled 200 is counted once: the gold, the coin total and the record label all read
        // 200 (not 300 or 400), with one game played.
        Assert.Equal(200, Play.Gold);
        Assert.Equal(1, GameRunningData.m_pIns.TotalStatisticsInfo.GamePlayCount);
        Assert.Equal(200, GameRunningData.m_pIns.TotalStatisticsInfo.Gold);
        Assert.Equal("200", Play.Label("/UI Root/RecordPanelLogic/Coin_TotalTxt"));
    }
    #endregion
}
