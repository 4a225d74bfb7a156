using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The run: picking a hero and starting, the runner's commands, what it runs into, the in-run
/// items and their mini shop, pausing, death, reviving, the finish panel and restarting, each
/// from the start screen through the game's own panels and the player's typed commands.
/// </summary>
public class RunTests
{
    const string Main = "\"/UI Root/MainPanel\"";

    static RoleControl Runner { get { return RoleControl.m_pIns; } }
    static CurStatistics Stats { get { return RoleRunLogic.m_pIns.CurStatisticsInfo; } }

    #region Helpers
    /// <summary>
    /// Runs on until the runner dies (at most 5 minutes of play), changing lane toward the next
    /// obstacle ahead; a tip's bubble is tapped away.
    /// </summary>
    static void RunUntilDeath()
    {
        for (int i = 0; i < 15000 && !Runner.m_bDead; i++)
        {
            Host.Frame();
            if (GameUIController.m_pIns.m_PauseGame && Play.Dialog() != null)
                Play.TapDialog();
            if (i % 5 == 0)
                SteerToNextObstacle();
        }
        Assert.True(Runner.m_bDead);
    }

    /// <summary>A lane change toward the next obstacle ahead.</summary>
    static void SteerToNextObstacle()
    {
        SteerTo(NextObstacle());
    }

    /// <summary>A lane change toward a thing ahead, if it is in another lane.</summary>
    static void SteerTo(Transform next)
    {
        if (next != null && next.position.x < Runner.transform.position.x - 1f)
            Play.Cmd("key A");
        else if (next != null && next.position.x > Runner.transform.position.x + 1f)
            Play.Cmd("key D");
    }

    /// <summary>Whether the next obstacle is in the runner's lane, 15 m ahead at most.</summary>
    static bool ObstacleInLane()
    {
        Transform next = NextObstacle();
        return next != null && System.Math.Abs(next.position.x - Runner.transform.position.x) < 1f
            && next.position.z - Runner.transform.position.z < 15f;
    }

    /// <summary>The nearest obstacle (a road block) 5 to 40 m ahead of the runner, or null.</summary>
    static Transform NextObstacle()
    {
        Transform next = null;
        float z = Runner.transform.position.z;
        foreach (RoadHelpCollider block in All<RoadHelpCollider>())
        {
            float ahead = block.transform.position.z - z;
            if (block.m_Type == RoadHelpCollider.ColliderType.TYPE_BLOCK && block.gameObject.activeInHierarchy && ahead > 5f && ahead < 40f
                && (next == null || ahead < next.position.z - z))
                next = block.transform;
        }
        return next;
    }

    /// <summary>The components of a type on the scene's objects.</summary>
    static List<T> All<T>() where T : Component
    {
        List<T> found = new List<T>();
        Stack<Transform> nodes = new Stack<Transform>();
        foreach (GameObject root in Host.SceneRoots())
        {
            if (root != null)
                nodes.Push(root.transform);
        }
        while (nodes.Count > 0)
        {
            Transform node = nodes.Pop();
            T component = node.GetComponent<T>();
            if (component != null)
                found.Add(component);
            for (int i = 0; i < node.childCount; i++)
                nodes.Push(node.GetChild(i));
        }
        return found;
    }

    /// <summary>A run under way: started, the first tap given, 100 frames (2 s) run; the same roads each time.</summary>
    static void Running()
    {
        Play.StartWithoutTutorial();
        Host.Seed(1);
        Play.OpenCharacterPanel();
        Play.StartRun();
        Play.Cmd("key W", "frames 100");
    }
    #endregion

    #region Pick a hero and start a run
    [Fact]
    public void PickAHeroAndStartARun() => Sandbox.Run(typeof(RunTests), nameof(StartARun));

    static void StartARun()
    {
        Play.StartWithoutTutorial();
        Play.OpenCharacterPanel();
        Play.StartRun();

        // The run's panel is up and the game waits, paused, for the first tap.
        Assert.True(GameUIController.m_pIns.m_PauseGame);
        Assert.Equal(1, GameRunningData.m_pIns.CurHeroType);
        Play.Cmd("frames 50");
        Assert.Equal(0f, Stats.Length);

        Play.Cmd("key W", "frames 100");
        Assert.False(GameUIController.m_pIns.m_PauseGame);
        Assert.InRange(Stats.Length, 20f, 40f);
        Assert.Equal(100, Stats.GetHP());
        Assert.Empty(Host.Exceptions);
    }
    #endregion

    #region Move, jump, drop, turn, attack
    [Fact]
    public void TheRunnerChangesLaneJumpsDropsTurnsAndAttacks() => Sandbox.Run(typeof(RunTests), nameof(Commands));

    static void Commands()
    {
        Running();

        // Left and right: a lane over and back.
        Play.Cmd("key A", "frames 15");
        Assert.InRange(Runner.transform.position.x, -2.5f, -1.5f);
        Play.Cmd("key D", "frames 25");
        Assert.InRange(Runner.transform.position.x, -0.5f, 0.5f);

        // Space: the weapon in the hand, thrown at the swing (the attack clip's event), then the run goes on.
        Play.Cmd("key Space", "frames 1");
        Assert.Equal(CharacterState.Attacking, Runner.m_characterState);
        Assert.True(Runner.HaveWeaponInHand);
        Play.Cmd("frames 20");
        Assert.Contains(All<Weapon>(), w => w.gameObject.activeInHierarchy && w.transform.parent == null && w.rigidbody.velocity.z > 20f);
        Play.Cmd("frames 50");
        Assert.Equal(CharacterState.Running, Runner.m_characterState);

        // A jump is still high in the air after 0.6 s (it lasts about 1 s); a drop brings it down in 0.25 s.
        Play.Cmd("key W", "frames 30");
        Assert.Equal(CharacterState.Jumping, Runner.m_characterState);
        Assert.True(Runner.transform.position.y > 1f);
        Play.Cmd("key S", "frames 12");
        Assert.InRange(Runner.transform.position.y, -0.1f, 0.1f);

        // The road turns at the end of its last section: the runner goes on to the next road.
        GameObject road = SceneBuilder.m_pIns.m_CurrentRoad.m_Obj;
        float length = Stats.Length;
        Play.Cmd("frames 500");
        Assert.NotSame(road, SceneBuilder.m_pIns.m_CurrentRoad.m_Obj);
        Assert.True(Stats.Length > length + 100f);

        // Thrown at an obstacle ahead in the lane, the weapon breaks against it.
        for (int i = 0; i < 3000 && !(ObstacleInLane() && Runner.m_characterState == CharacterState.Running); i++)
        {
            Host.Frame();
            SteerToNextObstacle();
        }
        Transform obstacle = NextObstacle();
        Play.Cmd("key Space", "frames 17");
        Weapon weapon = All<Weapon>().Find(w => w.gameObject.activeInHierarchy && w.transform.parent == null && w.rigidbody.velocity.z > 20f);
        Assert.NotNull(weapon);
        Play.Cmd("frames 15");
        Assert.False(weapon.gameObject.activeSelf);
        Assert.InRange(weapon.transform.position.z, obstacle.position.z - 3f, obstacle.position.z + 3f);
        Assert.Empty(Host.Exceptions);
    }
    #endregion

    #region Collisions: coins, obstacles, tricks, numbers, fruit, chips, animals
    [Fact]
    public void CoinsAreCountedObstaclesHurtAndTricksBounceSpeedUpAndSlowDown() => Sandbox.Run(typeof(RunTests), nameof(Collisions));

    static void Collisions()
    {
        Running();

        // Straight ahead through the first roads: what the runner meets shows in its state.
        float baseSpeed = Runner.m_runSpeed;
        bool coin = false, hurt = false, bounce = false, faster = false, slower = false;
        int hp = Stats.GetHP(), gold = Stats.Gold;
        for (int i = 0; i < 3000 && !(coin && hurt && bounce && faster && slower); i++)
        {
            Host.Frame();
            coin |= Stats.Gold == gold + 1 && Play.Label(Main.Trim('"') + "/Coin_Txt") == Stats.Gold.ToString();
            hurt |= Stats.GetHP() == hp - 10;
            bounce |= Runner.BInBounceState && Runner.transform.position.y > 1f;
            faster |= Runner.BInAccelerateState && Runner.m_runSpeed > baseSpeed;
            slower |= Runner.m_runSpeed < baseSpeed && !Runner.BInBounceState;
            hp = Stats.GetHP();
            gold = Stats.Gold;
        }
        Assert.Equal("coin hurt bounce faster slower", string.Join(" ", new[] { coin ? "coin" : "", hurt ? "hurt" : "", bounce ? "bounce" : "", faster ? "faster" : "", slower ? "slower" : "" }));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void NumbersFruitAndAChipArePickedUpAndTheChipSavedAtTheRunsEnd() => Sandbox.Run(typeof(RunTests), nameof(PickUps));

    static void PickUps()
    {
        Running();
        // The runner steers to the next chip or lantern ahead; what it passes in the lanes counts too.
        IDictionary<StudyItemType, Int> picked = GameRunningData.m_pIns.CollectionManager.RunningCollectionMap;
        StudyItemType chip = StudyItemType.Coin;
        for (int i = 0; i < 3000 && !(FinishPanelLogic.m_pIns.totalNumber > 0 && FinishPanelLogic.m_pIns.totalFruit > 0 && chip != StudyItemType.Coin); i++)
        {
            Host.Frame();
            chip = picked.Keys.FirstOrDefault(t => StudyItemTool.IsChip(t) || t == StudyItemType.LANTERN, StudyItemType.Coin);
            StudyItem next = All<StudyItem>().Where(s => s.gameObject.activeInHierarchy && s.SIType >= StudyItemType.MotherChip
                && s.transform.position.z > Runner.transform.position.z + 5f).OrderBy(s => s.transform.position.z).FirstOrDefault();
            if (i % 5 == 0 && next != null)
                SteerTo(next.transform);
        }
        Assert.NotEqual(StudyItemType.Coin, chip);
        Assert.Equal(0, Play.Collected(chip));

        // At the run's end the chip joins the saved collection.
        Play.Die();
        Play.Send(Play.ReviveTip, "Invoke_ResurrectNoReturn");
        Play.Cmd("send \"/UI Root/LotteryPanel\" Invoke_Return", "frames 60");
        Assert.Equal(PANEL_NAME.FINISH_PANEL, UILogic.m_pIns.CurPanelName);
        Assert.Equal((int)picked[chip], Play.Collected(chip));
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void AnAnimalInTheLaneIsKnockedFlyingAndCountedOnce() => Sandbox.Run(typeof(RunTests), nameof(KnockAway));

    static void KnockAway()
    {
        Running();
        RoadMonsterTypeBase animal = All<RoadMonsterTypeBase>().Where(m => System.Math.Abs(m.transform.position.x - Runner.transform.position.x) < 1f
            && m.transform.position.z > Runner.transform.position.z).OrderBy(m => m.transform.position.z).First();
        Assert.True(Play.Until(() => Stats.MonsterKill > 0, 1000));
        Assert.Equal("1", Play.Label(Main.Trim('"') + "/MonsterKill_Txt"));
        Assert.True(animal.transform.position.z - Runner.transform.position.z < 2f);
        // It flies off and is gone, counted once.
        Play.Cmd("frames 60");
        Assert.False(animal.gameObject.activeSelf);
        Assert.Equal(1, Stats.MonsterKill);
        Assert.Empty(Host.Exceptions);
    }
    #endregion

    #region In-run items and their mini shop
    [Fact]
    public void AnItemWithNoneLeftIsBoughtWithGemsInTheMiniShopAndUsed() => Sandbox.Run(typeof(RunTests), nameof(Items));

    static void Items()
    {
        Running();
        Assert.Equal(0, Play.Gems);

        // None left: the mini shop opens, paused; with no gems, buying asks to pay for a gem pack.
        Play.Cmd("send " + Main + " Invoke_UseIPShield", "frames 1");
        Assert.True(GameUIController.m_pIns.m_PauseGame);
        Assert.NotNull(GameObject.Find("/UI Root/MainPanel/IPShieldInShop"));
        Play.Cmd("send " + Main + " Invoke_BuyIPShield", "frames 1");
        Assert.False(RoleRunLogic.m_pIns.BeInShield);
        Assert.Equal("5元", PopPackageLogic.m_pIns.PriceLeb.text);
        AndroidActivity.BillingSucceeds = true;
        Play.Cmd("send /PopPackageLogic Invoke_SecConfirmTip_OK", "frames 2");
        int gems = Play.Gems;
        Assert.True(gems >= 20);
        Play.Cmd("send " + Main + " Invoke_ReturnFromShop", "frames 1");
        Assert.False(GameUIController.m_pIns.m_PauseGame);

        // Bought with 3 gems, it is used at once and the run goes on (here just before an obstacle).
        for (int i = 0; i < 3000 && !ObstacleInLane(); i++)
        {
            Host.Frame();
            SteerToNextObstacle();
        }
        Play.Cmd("send " + Main + " Invoke_UseIPShield", "send " + Main + " Invoke_BuyIPShield", "frames 1");
        Assert.Equal(gems - 3, Play.Gems);
        Assert.True(RoleRunLogic.m_pIns.BeInShield);
        Assert.False(GameUIController.m_pIns.m_PauseGame);

        // The shield takes one hit (before its 5 s are up), and is gone.
        int hp = Stats.GetHP(), frames = 0;
        for (; frames < 3000 && RoleRunLogic.m_pIns.BeInShield; frames++)
        {
            Host.Frame();
            SteerToNextObstacle();
        }
        Assert.InRange(frames, 1, 240);
        Assert.Equal(hp, Stats.GetHP());

        // The dash smashes through what it meets.
        Play.Cmd("send " + Main + " Invoke_UseIPDash", "send " + Main + " Invoke_BuyIPDash", "frames 1");
        Assert.True(Runner.m_bDash);
        for (int i = 0; i < 200 && Runner.m_bDash; i++)
        {
            Host.Frame();
            SteerToNextObstacle();
        }
        Assert.Equal(hp, Stats.GetHP());

        // Heal: at full HP nothing is spent; after a hit it heals.
        Play.Cmd("send " + Main + " Invoke_UseIPHealHP", "frames 1");
        Assert.False(GameUIController.m_pIns.m_PauseGame);
        Assert.Equal(gems - 6, Play.Gems);
        for (int i = 0; i < 3000 && Stats.GetHP() == Stats.MaxHP; i++)
        {
            Host.Frame();
            SteerToNextObstacle();
        }
        hp = Stats.GetHP();
        Play.Cmd("send " + Main + " Invoke_UseIPHealHP", "send " + Main + " Invoke_BuyIPHealHP", "frames 1");
        Assert.True(Stats.GetHP() > hp);
        Assert.Equal(gems - 9, Play.Gems);
        Assert.Equal((gems - 9).ToString(), LocalInfoLogic.m_pIns.GetInt("GEM").ToString());
        Assert.Empty(Host.Exceptions);
    }
    #endregion

    #region Pause, go back to the run or quit it
    [Fact]
    public void TheBackKeyPausesTheRunWhichGoesOnAfterTheCountdownOrIsQuit() => Sandbox.Run(typeof(RunTests), nameof(Pause));

    static void Pause()
    {
        Running();

        Play.Cmd("key Escape", "frames 1");
        Assert.Equal(PANEL_NAME.PAUSE_PANEL, UILogic.m_pIns.CurPanelName);
        Assert.True(GameUIController.m_pIns.m_PauseGame);
        float length = Stats.Length;
        Play.Cmd("frames 50");
        Assert.Equal(length, Stats.Length);

        // Back to the run: it goes on after the 3-2-1 countdown.
        Play.Cmd("send \"/UI Root/PausePanel\" Invoke_BackToGame", "frames 100");
        Assert.Equal(PANEL_NAME.MAIN_PANEL, UILogic.m_pIns.CurPanelName);
        Assert.Equal(length, Stats.Length);
        Play.Cmd("frames 100");
        Assert.True(Stats.Length > length + 10f);

        // Quit: back to the hero choice, the run stopped; starting again starts a new run.
        Play.Cmd("key Escape", "frames 1", "send \"/UI Root/PausePanel\" Invoke_BackToMenu", "frames 50");
        Assert.Equal(PANEL_NAME.CHARACTER_PANEL, UILogic.m_pIns.CurPanelName);
        Assert.True(GameUIController.m_pIns.m_PauseGame);
        Play.StartRun();
        Assert.Equal(0f, Stats.Length);
        Assert.Empty(Host.Exceptions);
    }
    #endregion

    #region Death, the free revive, the finish panel, restart
    [Fact]
    public void TheFirstDeathRevivesFreeTheNextEndsOnTheFinishPanelWithRewardsSavedAndARestart() => Sandbox.Run(typeof(RunTests), nameof(Death));

    static void Death()
    {
        Running();
        int gold = Play.Gold;
        RunUntilDeath();

        // The first death of the install: Mum's bubble offers a revive for free.
        Play.Cmd("frames 60");
        Assert.Equal(0, Stats.GetHP());
        Assert.True(GameUIController.m_pIns.m_PauseGame);
        Play.TapDialog();
        Assert.NotNull(GameObject.Find(Play.ReviveTip));
        Play.Send(Play.ReviveTip, "Invoke_BuyRevive", 200);
        Assert.False(Runner.m_bDead);
        Assert.Equal(Stats.MaxHP, Stats.GetHP());
        float length = Stats.Length;
        Play.Cmd("frames 100");
        Assert.True(Stats.Length > length + 10f);
        Assert.Equal(0, Play.Gems);

        RunUntilDeath();
        // The second: the revive tip; declined, the lottery for the run's coins (left at once),
        // then the finish panel shows the run, and its coins are added to the saved gold.
        Play.Cmd("frames 60");
        Assert.NotNull(GameObject.Find(Play.ReviveTip));
        Play.Send(Play.ReviveTip, "Invoke_ResurrectNoReturn");
        Assert.True(LotteryManager.m_pIns.LRunningData.LotteryCount > 0);
        Play.Cmd("send \"/UI Root/LotteryPanel\" Invoke_Return", "frames 60");
        Assert.Equal(PANEL_NAME.FINISH_PANEL, UILogic.m_pIns.CurPanelName);
        Assert.Equal(Stats.Gold.ToString(), Play.Label("/UI Root/FinishPanel/CoinNumText"));
        Assert.Equal(Stats.Score.ToString(), Play.Label("/UI Root/FinishPanel/TotalScoreText"));
        Assert.Equal(((int)Stats.Length).ToString(), Play.Label("/UI Root/FinishPanel/DistanceText"));
        Assert.Equal("历史最高分" + Stats.Score, Play.Label("/UI Root/FinishPanel/text_highRecord"));
        // The first run of the install is the best so far: its banner shows.
        Assert.Equal("Text_The highest", GameObject.Find("/UI Root/FinishPanel/pic_theResults").GetComponent<UISprite>().spriteName);
        Assert.True(FinishPanelLogic.m_pIns.newHisRecord);
        Assert.Equal(gold + Stats.Gold, LocalInfoLogic.m_pIns.GetInt("GOLD"));

        // Restart: a new run from the finish panel, waiting for the first tap.
        Play.Cmd("frames 100", "send \"/UI Root/FinishPanel\" Invoke_RestartGame", "frames 5");
        Assert.Equal(PANEL_NAME.MAIN_PANEL, UILogic.m_pIns.CurPanelName);
        Assert.Equal(0f, Stats.Length);
        Assert.Equal(100, Stats.GetHP());
        Play.Cmd("key W", "frames 100");
        Assert.True(Stats.Length > 20f);
        Assert.Empty(Host.Exceptions);
    }

    [Fact]
    public void PassingTheSavedBestShowsTheNewRecordBannerOnce() => Sandbox.Run(typeof(RunTests), nameof(NewRecord));

    static void NewRecord()
    {
        Play.StartWithoutTutorial(("SingleScore", 50));
        Host.Seed(1);
        Play.OpenCharacterPanel();
        Play.StartRun();
        GameObject banner = GameObject.Find("/UI Root/MainPanel").transform.Find("GameNewRecord").gameObject;
        Play.Cmd("key W");
        Assert.True(Play.Until(() => banner.activeSelf, 1000));
        Assert.InRange(Stats.Score, 51, 60);
        // The banner goes when its clip ends, and does not come back in the same run.
        Play.Cmd("frames 60");
        Assert.False(banner.activeSelf);
        Play.Cmd("frames 200");
        Assert.False(banner.activeSelf);
        Assert.Empty(Host.Exceptions);
    }
    #endregion

    #region A VIP's free revive
    [Fact]
    public void BecomingAVipAtTheReviveOfferRevivesForFreeOnce() => Sandbox.Run(typeof(RunTests), nameof(VipRevive));

    static void VipRevive()
    {
        Running();
        RunUntilDeath();
        Play.Cmd("frames 60");
        Play.TapDialog();
        Play.Send(Play.ReviveTip, "Invoke_BuyRevive", 200);

        // The next revive offer (today's quiz) has the VIP tip beside it; paying 6 yuan for VIP
        // gold turns the offer into a free revive.
        RunUntilDeath();
        Play.Cmd("frames 60");
        Assert.Equal("答对题目,免费复活！", Play.Label(Play.ReviveTip + "/FreeReadVideo_TitleTxt"));
        Play.Cmd("send /PopPackageLogic Invoke_ButtomVipTipBuy");
        Assert.Equal("6元", PopPackageLogic.m_pIns.PriceLeb.text);
        AndroidActivity.BillingSucceeds = true;
        Play.Cmd("send /PopPackageLogic Invoke_SecConfirmTip_OK", "frames 2");
        AndroidActivity.BillingSucceeds = false;
        Assert.Equal(1, Singleton<VipRunningData>.Instance.CurVipLevel);
        Assert.Equal("贵族免费复活", Play.Label(Play.ReviveTip + "/FreeReadVideo_TitleTxt"));
        int calls = AndroidActivity.Calls.Count;
        Play.Send(Play.ReviveTip, "Invoke_BuyRevive", 200);
        Assert.False(Runner.m_bDead);
        Assert.Equal(calls, AndroidActivity.Calls.Count);
        Assert.Equal(0, Singleton<VipRunningData>.Instance.FreeReviveCount);

        // Used up: the next offer is no longer free.
        RunUntilDeath();
        Play.Cmd("frames 60");
        Assert.NotEqual("贵族免费复活", Play.Label(Play.ReviveTip + "/FreeReadVideo_TitleTxt"));
        Assert.Empty(Host.Exceptions);
    }
    #endregion
}
