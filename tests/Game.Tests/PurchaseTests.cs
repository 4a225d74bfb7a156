/*
 * Drives the game's purchase paths inside a sandbox, one Fact per case, each handing a static body
 * to Sandbox.Run so it starts with fresh statics and a new prefs file. A body starts the game
 * through Play, clears Host.Exceptions, and presses the UI buttons by typed sends. It then reads
 * the last entry of AndroidActivity.Calls to learn which billing code was asked for, and checks
 * currencies, items or the runner's state. Most bodies try a purchase unpaid first, then set
 * BillingSucceeds and repeat it, so the same button shows both outcomes.
 */
using System;
using System.Linq;
using GameLogicNew.ItemLogic;
using GameLogicNew.RoleLogicNew;
using UnityEngine;
using Xunit;

/// <summary>
/// The purchases: packages, paid currency, revive, one-click max level, VIP, share reward, the
/// channel's Java calls. Billing answers unpaid unless the test's own line sets BillingSucceeds.
/// </summary>
public class PurchaseTests
{
    #region Helpers
    /// <summary>
    /// The number of an item type the player holds, as ItemClassManager counts it; it checks what a
    /// package or award handed out.
    /// </summary>
    static int Count(int _itemType)
    {
        return ItemClassManager.m_pIns.GetItemSurplusNumber(_itemType);
    }

    /// <summary>
    /// Presses OK on the confirmation tip that several purchases open before billing is called.
    /// Play.Send asserts the send printed nothing, so this fails if no tip is active.
    /// </summary>
    static void Confirm()
    {
        Play.Send("/PopPackageLogic", "Invoke_SecConfirmTip_OK");
    }

    /// <summary>
    /// The special-offer package popup, which PaidRevive reaches from the revive offer.
    /// </summary>
    const string SpecialOffer = "/UI Root/PopPackage/SpecialOffer_Package(Clone)";
    #endregion

    [Fact]
    public void APackageIsGrantedOnlyWhenBillingPays() => Sandbox.Run(typeof(PurchaseTests), nameof(BuyPackage));

    static void BuyPackage()
    {
        // Exceptions raised while starting are cleared, so the final Assert.Empty counts only
        // those from the purchases.
        Play.StartGame();
        Host.Exceptions.Clear();

        // Unpaid (a carrier failure): the super package's contents are not given.
        Play.Send("/PopPackageLogic", "Invoke_BuySuperPackageBtn");
        // The unpaid attempt still calls billing, with the code 4.
        Assert.Equal("Billing(4)", AndroidActivity.Calls.Last());
        Assert.Equal(0, Play.Gold);
        Assert.Equal(0, Play.Gems);
        Assert.Equal(0, Count(ItemType.IPDash));

        // Billing stays paid for the rest of this body.
        AndroidActivity.BillingSucceeds = true;
        Play.Send("/PopPackageLogic", "Invoke_BuySuperPackageBtn");
        // From a zero start, one paid super package gives 45000 gold, 80 gems and 3 of each of the
        // three items.
        Assert.Equal(45000, Play.Gold);
        Assert.Equal(80, Play.Gems);
        Assert.Equal(3, Count(ItemType.IPDash));
        Assert.Equal(3, Count(ItemType.IPHealHP));
        Assert.Equal(3, Count(ItemType.IPShield));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void MoreGamesShowsOnlyOnTheEgameChannel() => Sandbox.Run(typeof(PurchaseTests), nameof(MoreGames));

    static void MoreGames()
    {
        Play.StartGame();
        // On the default channel the Egame button is hidden.
        Assert.False(PopPackageLogic.m_pIns.MoreGameBtnForEgame.activeSelf);

        // EgameBuild runs in a fresh context, with this test's prefs path as its first argument,
        // so the channel setting applies from its start.
        Play.Restart(typeof(PurchaseTests), nameof(EgameBuild));
    }

    /// <summary>The Egame build (setting GAME_CHANNEL) shows the button.</summary>
    static void EgameBuild(string prefsPath)
    {
        // WithSetting restores GAME_CHANNEL once StartGame returns, so the channel only has to be
        // set while the game starts.
        Play.WithSetting("GAME_CHANNEL", "AloneEgame", () => Play.StartGame(prefsPath));
        Assert.True(PopPackageLogic.m_pIns.MoreGameBtnForEgame.activeSelf);
        Play.Send("/PopPackageLogic", "Invoke_MoreGame");
        Assert.Equal("More()", AndroidActivity.Calls.Last());
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void TheKugouChannelChecksPlayTimeOnStart() => Sandbox.Run(typeof(PurchaseTests), nameof(KugouPlayTime));

    static void KugouPlayTime()
    {
        // The Kugou call is found with Contains, because other Java calls may come after it.
        Play.WithSetting("GAME_CHANNEL", "Kugou", () => Play.StartGame());
        Play.Send("/UI Root/InitPanel", "Invoke_CharacterPanel");
        Assert.Contains("YKLoading()", AndroidActivity.Calls);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void TheBaiduChannelShowsItsPauseScreenOnBackInARun() => Sandbox.Run(typeof(PurchaseTests), nameof(BaiduPause));

    static void BaiduPause()
    {
        Play.WithSetting("GAME_CHANNEL", "Baidu", () => Play.StartWithoutTutorial());
        Play.OpenCharacterPanel();
        Play.StartRun();
        // UpArrow with 100 frames gets the run going, then Escape, acting as the back key, opens
        // the pause panel.
        Play.Cmd("key UpArrow", "frames 100", "key Escape", "frames 2");
        Assert.Equal(PANEL_NAME.PAUSE_PANEL, UILogic.m_pIns.CurPanelName);
        Assert.Contains("ShowBaiduPause()", AndroidActivity.Calls);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void VipIsBoughtOnlyWhenPaidAndAwardsOnANewDay() => Sandbox.Run(typeof(PurchaseTests), nameof(Vip));

    static void Vip()
    {
        // Server time a second before midnight: the clock ticks into the next day during the test.
        Play.StartServer(DateTime.Today.AddDays(1).AddSeconds(-1).ToString("yyyy-MM-dd HH:mm:ss"));
        // The server is started before the game, so http_proxy already points at it when
        // ServerTime makes its requests.
        Play.StartGame();
        Host.Exceptions.Clear();
        Play.Send("/PopPackageLogic", "Invoke_ButtomVipTipBuy");
        Confirm();
        // The unpaid VIP purchase asks for billing code 231, and the VIP level stays 0.
        Assert.Equal("Billing(231)", AndroidActivity.Calls.Last());
        Assert.Equal(0, Singleton<VipRunningData>.Instance.CurVipLevel);

        AndroidActivity.BillingSucceeds = true;
        Play.Send("/PopPackageLogic", "Invoke_ButtomVipTipBuy");
        Confirm();
        Assert.Equal(1, Singleton<VipRunningData>.Instance.CurVipLevel);
        // The level is also saved under "CurVipLevel", and level 1 carries one free revive.
        Assert.Equal(1, LocalInfoLogic.m_pIns.GetInt("CurVipLevel", 0));
        Assert.Equal(1, Singleton<VipRunningData>.Instance.FreeReviveCount);

        // The new day's award of the gold level: 50 gems and a pre-run item of each kind, once the
        // server's time has ticked past midnight.
        int gem = Play.Gems;
        // Until runs up to 500 frames waiting for the daily award. The next line checks that the
        // award was exactly 50 gems.
        Assert.True(Play.Until(() => Play.Gems > gem));
        Assert.Equal(gem + 50, Play.Gems);
        Assert.Equal(1, Count(ItemType.IBDash));
        Assert.Equal(1, Count(ItemType.IBPlane));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void ACandyShortfallOffersTheBiggestPackAndTheFirstPackCountsTwice() => Sandbox.Run(typeof(PurchaseTests), nameof(CandyShortfall));

    static void CandyShortfall()
    {
        Play.StartWithoutTutorial();
        Play.OpenCharacterPanel();
        Play.Send("/UI Root/CharacterPanel", "Invoke_Powerups");
        Host.Exceptions.Clear();

        // 200 gems for 98000 coins, with no gems: more than the 150-candy pack covers.
        Play.Send("/UI Root/PowerupsPanel", "Invoke_CoinsExchange", 0, "/UI Root/PowerupsPanel/ExchangeBtn3");
        Play.Send("/UI Root/PopPackage/NeedMoreCoinCandyTip(Clone)", "Invoke_GetMoreCoinCandyYES");
        // The price and item labels are read before confirming, to show that the biggest pack is
        // the one offered.
        Assert.Equal("30元", Play.Label("/PopPackageLogic/PriceLeb"));
        Assert.Equal("250棒棒糖", Play.Label("/PopPackageLogic/ItemLeb"));
        AndroidActivity.BillingSucceeds = true;
        Confirm();
        Assert.Equal("Billing(17)", AndroidActivity.Calls.Last());
        // From zero gems, the first pack's 250 counts twice: 500.
        Assert.Equal(500, Play.Gems);

        Play.Send("/UI Root/PowerupsPanel", "BuyCandy1");
        // A later pack counts once: BuyCandy1 adds 20, giving 520.
        Assert.Equal(520, Play.Gems);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void AReviveIsPaidOnlyAfterTheFreeOffersAreUsed() => Sandbox.Run(typeof(PurchaseTests), nameof(PaidRevive));

    static void PaidRevive()
    {
        Play.StartWithoutTutorial();
        Play.OpenCharacterPanel();
        Play.StartRun();
        Host.Exceptions.Clear();

        // The first death's free revive, then today's quiz (given up here), then the 0.1 yuan
        // package, which revives when paid.
        Play.Die();
        // Die has already used the tutorial's free revive, so this press offers today's quiz.
        Play.Send(Play.ReviveTip, "Invoke_BuyRevive");
        Play.Send("/UI Root/PreAnswerPanel", "AnswerQuit");
        // With the quiz given up, the revive offer leads to the special-offer package.
        Play.Send(Play.ReviveTip, "Invoke_BuyRevive");
        Play.Send(SpecialOffer, "Invoke_BuySpecialOfferPackage");
        Confirm();
        // Billing code 2 is unpaid, so the runner stays dead.
        Assert.Equal("Billing(2)", AndroidActivity.Calls.Last());
        Assert.True(RoleControl.m_pIns.m_bDead);
        AndroidActivity.BillingSucceeds = true;
        Play.Send(Play.ReviveTip, "Invoke_BuyRevive");
        Play.Send(SpecialOffer, "Invoke_BuySpecialOfferPackage");
        Confirm();
        Assert.False(RoleControl.m_pIns.m_bDead);

        // Then the 2 yuan revive (20 gems with the first) and the 4 yuan super revive.
        AndroidActivity.BillingSucceeds = false;
        // Billing is unpaid again for this death, so the 2 yuan revive first fails, then succeeds.
        Play.Die();
        // Gems are recorded before the revive, to check the 20 given with the first paid one.
        int gem = Play.Gems;
        Play.Send(Play.ReviveTip, "Invoke_BuyRevive");
        Confirm();
        Assert.Equal("Billing(13)", AndroidActivity.Calls.Last());
        Assert.True(RoleControl.m_pIns.m_bDead);
        AndroidActivity.BillingSucceeds = true;
        Play.Send(Play.ReviveTip, "Invoke_BuyRevive");
        Confirm();
        Assert.False(RoleControl.m_pIns.m_bDead);
        Assert.Equal(gem + 20, Play.Gems);

        Play.Die();
        // Billing is still paid here, so the super revive succeeds on its first try.
        Play.Send(Play.ReviveTip, "Invoke_BuySuperRevive");
        Confirm();
        Assert.Equal("Billing(14)", AndroidActivity.Calls.Last());
        Assert.False(RoleControl.m_pIns.m_bDead);
        Assert.True(MainPanelLogic.m_pIns.SuperReviveFlag);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void OneClickMaxLevelIsGivenOnlyWhenPaid() => Sandbox.Run(typeof(PurchaseTests), nameof(OneClickMaxLevel));

    static void OneClickMaxLevel()
    {
        Play.StartWithoutTutorial();
        Play.OpenCharacterPanel();
        Play.Send("/UI Root/CharacterPanel", "Invoke_Upgrade");
        Host.Exceptions.Clear();
        // The hero's info is taken once, and the same object is read after each purchase.
        RoleRunningInfoBase hero = GameRunningData.m_pIns.CurHeroInfo.RoleRunningInfoObj;
        Play.Send("/UI Root/UpgradePanel", "Invoke_UpgradeAllByOneClick");
        Assert.Equal("12元", Play.Label("/PopPackageLogic/PriceLeb"));
        Confirm();
        Assert.Equal("Billing(15)", AndroidActivity.Calls.Last());
        // After the unpaid attempt, HP is still below MAX_LEVEL.
        Assert.True(hero.GetPropertyCurLevel(RolePropertyType.HP) < RolePropertyManager.MAX_LEVEL);

        AndroidActivity.BillingSucceeds = true;
        Play.Send("/UI Root/UpgradePanel", "Invoke_UpgradeAllByOneClick");
        Confirm();
        Assert.Equal(RolePropertyManager.MAX_LEVEL, hero.GetPropertyCurLevel(RolePropertyType.HP));
        Assert.Equal(RolePropertyManager.MAX_LEVEL, hero.GetPropertyCurLevel(RolePropertyType.Attack));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void ShareGivesTwoGemsOnceADay() => Sandbox.Run(typeof(PurchaseTests), nameof(Share));

    static void Share()
    {
        Play.StartServer();
        Play.StartWithoutTutorial();
        Play.OpenCharacterPanel();
        Play.StartRun();
        Play.Die();
        // Declining the revive ends the run, and 150 frames bring up the finish panel.
        Play.Send(Play.ReviveTip, "Invoke_ResurrectNoReturn");
        Host.Frames(150);
        Host.Exceptions.Clear();
        int gem = Play.Gems;
        Play.Send("/UI Root/FinishPanel", "Invoke_Share");
        Play.Send("/UI Root/PopPackage/HighScoreShareTip(Clone)", "Invoke_ShareWEIXIN");
        Assert.Equal("ShareWeixin()", AndroidActivity.Calls.Last());
        Assert.Equal(gem + 2, Play.Gems);
        // The day's share award is saved as taken.
        Assert.Equal(1, LocalInfoLogic.m_pIns.GetInt("TodayShareAwardGet", 0));

        // A second share the same day, this time to QZONE, gives no more gems.
        Play.Send("/UI Root/FinishPanel", "Invoke_Share");
        Play.Send("/UI Root/PopPackage/HighScoreShareTip(Clone)", "Invoke_ShareQZONE");
        Assert.Equal(gem + 2, Play.Gems);
        Assert.Empty(Host.Exceptions);
    }
}
