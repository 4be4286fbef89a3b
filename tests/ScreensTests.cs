/*
 * Drives the game's screens end to end. Each test starts a new account through StartMain, clicks
 * UI paths with Play.Do, and then checks two things: the Text components on screen and the state
 * held by the managers. Many tests also read LocalData.txt back to confirm what was written to
 * disk. Helpers turn a UI path into its text, read the whole screen dump, read prop counts, and
 * click shop box buttons through the shop controller. Ad outcomes are chosen with the "ad watch",
 * "ad skip" and "ad fail" commands, and the GM test runs StandIn.GmTool while the game connects to
 * it.
 */
using System;
using System.IO;
using System.Linq;
using HotFix_Project;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreensTests
{
    /// <summary>
    /// Roster and Grid are hierarchy prefixes: tests append a row index or clone name and a leaf.
    /// For example, Roster + "0/text_name" is the first roster row's name.
    /// </summary>
    const string Roster = "UIKillerListPanel/trs_main/ScrollView_killer/Viewport/trs_killer/";
    const string Grid = "UIShopBoxPanel/trs_full/Center/Scroll_box/Viewport/trs_grid/";

    /// <summary>
    /// Null when the object is missing or has no Text component, so an assert compares against null
    /// instead of throwing.
    /// </summary>
    static string Text(string path) => StandIn.Commands.Find(path)?.GetComponent<Text>()?.text;

    /// <summary>
    /// A text dump of what the UI shows. Tests search it for tips and for sprite entries written as
    /// "path sprite:Name".
    /// </summary>
    static string Screen() => StandIn.UiInput.Screen();

    static int Count(Enum_Prop prop) => ManagerBase<PropManager>.instance.GetPropCount(prop);

    /// <summary>Starts a new account without the tutorial and waits for the main screen.</summary>
    static string StartMain()
    {
        // Every call gets its own data folder, so no saved account carries over between tests.
        string data = Play.NewData();
        Play.Start(data, () => Play.Active("UIMainPanel/Bottom/btn_task"), "isExecuteGuide=false");
        // The extra second after the main screen appears lets its panels finish opening before the
        // test clicks.
        Play.Do("wait 1");
        return data;
    }

    /// <summary>The role as saved in LocalData.txt.</summary>
    static Role Saved(string data)
    {
        // Reads the file on disk rather than RoleManager, so an assert proves the change was saved
        // and not only held in memory. lastUserName picks the current account out of dictRole.
        LocalData local = LitJson.JsonMapper.ToObject<LocalData>(File.ReadAllText(Path.Combine(data, "LocalData.txt")));
        return local.dictRole[local.lastUserName];
    }

    static void ClickShopBox(int id, Func<UIShopBoxPanelCtrl.ShopBox, Button> button)
    {
        // The controller keeps one ShopBox per box id, and the selector chooses which of its
        // buttons is pressed. Click returns false when nothing could be clicked, which fails the
        // assert.
        var shop = (UIShopBoxPanelCtrl)ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIShopBoxPanel);
        Assert.True(StandIn.UiInput.Click(button(shop.dict_ShopBox[id]).gameObject));
        Play.Do("wait 0.5");
    }

    [Fact]
    public void J10_RosterRecruitWithTokensSpawnsAPatrollingHeroAndShowsItsInfo()
    {
        StartMain();
        Play.Do("click UIMainPanel/Bottom/btn_shashou", "wait 1");
        // A new account sees only the first roster row named; the locked rows show the
        // placeholder.
        Assert.Equal("燕十三", Text(Roster + "0/text_name"));
        Assert.Equal("????", Text(Roster + "1/text_name"));
        Assert.Equal("????", Text(Roster + "3/text_name"));

        // With no tokens, the recruit button only raises the tip and the recruit panel stays
        // closed.
        Play.Do("click UIKillerListPanel/trs_main/btn_mainzhaomu", "wait 0.5");
        Assert.Contains("令牌不足", Screen());
        Assert.False(Play.Active("UIKillerListPanel/trs_zhaomu"));

        // Two tokens are added straight into PropManager; after the click the button label and the
        // single listed candidate are as asserted.
        ManagerBase<PropManager>.instance.Add(Enum_Prop.Linpai, 2);
        Play.Do("click UIKillerListPanel/trs_main/btn_mainzhaomu", "wait 0.5");
        Assert.Equal("1/1", Text("UIKillerListPanel/trs_main/btn_mainzhaomu/text_btnzmGold"));
        Assert.Equal("燕十三", Text("UIKillerListPanel/trs_zhaomu/trs_content/0/text_name"));
        Assert.False(Play.Active("UIKillerListPanel/trs_zhaomu/trs_content/1"));

        // Confirming closes the roster and records hero 1001 as owned, and that hero's controller
        // in GameManager is then in the Patrol state.
        Play.Do("click UIKillerListPanel/trs_zhaomu/btn_zhaomu", "wait 0.5");
        Assert.False(Play.Active("UIKillerListPanel"));
        Assert.True(KillerListController.instance.IsHaveKiller(1001));
        Assert.Equal(Enum_StateID.Patrol, ManagerBase<GameManager>.instance._rankHeroControllers[1001].m_FSM.CurrentStateID);

        // Row 1 is still locked, so its icon opens no info panel; row 0, the owned hero, does.
        Play.Do("click UIMainPanel/Bottom/btn_shashou", "wait 1", "click " + Roster + "1/img_icon", "wait 0.5");
        Assert.False(Play.Active("UIKillerInfoPanel"));
        Play.Do("click " + Roster + "0/img_icon", "wait 0.5");
        Assert.Equal("天榜第一", Text("UIKillerInfoPanel/bg2/Text"));
        Assert.Equal("燕十三", Text("UIKillerInfoPanel/bg3/Text"));
        Assert.Equal("武力30", Text("UIKillerInfoPanel/infoImg1/Text"));
    }

    [Fact]
    public void J10_StationingAHeroFromTheOperateScreenRaisesCapacityByAFifthAndIsSaved()
    {
        string data = StartMain();
        // The stronghold and hero are unlocked directly through the managers, giving a building
        // with a hero to station.
        ManagerBase<StrongholdManager>.instance.UnlockStronghold(1001);
        KillerListController.instance.UnlockKiller(1001);
        OperateBuildingItem bld = ManagerBase<StrongholdManager>.instance.GetBuildingDataByID(1001);
        // The capacity read here is the baseline; after stationing the test expects (int)(before *
        // 1.2), so 50 would become 60.
        bld.ComputeBuildingCapacityAndZhanLi(out int before, out _);

        // Opens the operate screen for building "1001" in hero mode. The object array is the data
        // the panel opens with.
        ManagerBase<UIManager>.instance.OpenUI(ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIOperatePanel), new object[] { "1001", Enum_OperateType.XiaKe });
        Play.Do("wait 1", "click UIOperatePanel/Bottom/btn_zhaoMu", "wait 1");
        Assert.Equal("燕十三", Text("UIXiaKeEnterPanel/scrollView_xiake/Viewport/trs_grid/0/text_name"));
        Assert.Equal("未入驻", Text("UIXiaKeEnterPanel/scrollView_xiake/Viewport/trs_grid/0/text_ruzhu"));
        Play.Do("click UIXiaKeEnterPanel/scrollView_xiake/Viewport/trs_grid/0/btn_select", "wait 1");

        Assert.False(Play.Active("UIXiaKeEnterPanel"));
        Assert.True(Play.Active("UIOperatePanel"));
        bld.ComputeBuildingCapacityAndZhanLi(out int after, out _);
        Assert.Equal((int)(before * 1.2), after);
        // Both ends of the link are saved: the building records the hero id, and the hero records
        // the building id.
        Role saved = Saved(data);
        Assert.Equal(1001, saved.roleOperateData.dictBulidingID_Operate["1001"].XiaKeID);
        Assert.Equal(1001, saved.killerListData.dictID_KillerData["1001"].buildingID);
    }

    [Fact]
    public void J11_RankingSortsFactionsByPowerAndHighlightsOnlyThePlayer()
    {
        StartMain();
        // rows is filled in only after the rank panel opens. Names and Highlighted read it when
        // called, so the same helpers serve both openings of the panel.
        Transform rows = null;
        string[] Names() => Enumerable.Range(0, rows.childCount).Select(i => rows.GetChild(i).Find("text_rankName").GetComponent<Text>().text).ToArray();
        void Highlighted()
        {
            // A row's frame must be shown exactly when that row is the player's faction, and
            // hidden on every other row.
            for (int i = 0; i < rows.childCount; i++)
                Assert.Equal(Names()[i] == "斧头帮", rows.GetChild(i).Find("img_frame_name_topzhezao").gameObject.activeSelf);
        }
        Play.Do("click UIMainPanel/Bottom/btn_taskIcon", "wait 1");
        rows = StandIn.Commands.Find("UIRankPanel/trs_main/ScrollView_rank/Viewport/trs_rank").transform;
        // One stronghold (the home) is held: each faction has its first PowerList row; the new player has none.
        Assert.Equal(new[] { "猛虎帮", "无极门", "天鹰教", "练武场", "斧头帮" }, Names());
        // Power values are parsed from each row's number text, in the same order as the names
        // above.
        Assert.Equal(new[] { 600, 500, 400, 300, 0 }, Enumerable.Range(0, rows.childCount).Select(i => int.Parse(rows.GetChild(i).Find("text_rankNum").GetComponent<Text>().text)));
        Highlighted();

        // The panel is closed, the power is changed, and the panel is reopened; the asserts then
        // expect the player's row first.
        Play.Do("click UIRankPanel/trs_main/img_bg/btn_close", "wait 0.5");
        KillerListController.instance.UnlockKiller(1001);   // an owned hero lifts the player's power
        Play.Do("click UIMainPanel/Bottom/btn_taskIcon", "wait 1");
        Assert.Equal("斧头帮", Names()[0]);
        Highlighted();
    }

    [Fact]
    public void J12_TaskRowGoesToItsPostThenClaimsItsCoinRewardShowsTheNextTaskAndSaves()
    {
        string data = StartMain();
        // task0 is the first row. Its btn_goto acts as go, claim and completed mark, and the
        // screen dump tells these apart by the sprite name.
        const string row = "UITaskPanel/Top/scrollView_task/Viewport/Content/task0/Panel/";
        Play.Do("click UIMainPanel/Bottom/btn_task", "wait 1");
        Assert.Equal("招募3名弟子", Text(row + "text_describe"));
        Assert.Equal("0/3", Text(row + "slider_progress/text_progress"));
        Assert.Contains("task0/Panel/btn_goto sprite:Task_btn_goto", Screen());
        // While the task is unfinished, the button leaves the task list and opens the operate
        // screen for the task's kind.
        Play.Do("click " + row + "btn_goto", "wait 1");
        Assert.False(Play.Active("UITaskPanel"));
        Assert.Equal("弟子", Text("UIOperatePanel/Bottom/text_describeType"));

        // Coins are added first so that each of the three recruit clicks can be paid for. The list
        // is then reopened so it shows the new progress.
        ManagerBase<PropManager>.instance.Add(Enum_Prop.Coin, 1000);
        Play.Do("click UIOperatePanel/Bottom/btn_zhaoMu", "click UIOperatePanel/Bottom/btn_zhaoMu", "click UIOperatePanel/Bottom/btn_zhaoMu", "wait 1",
            "click UIOperatePanel/Bottom/btn_return", "wait 1", "click UIMainPanel/Bottom/btn_task", "wait 1");
        Assert.Equal("3/3", Text(row + "slider_progress/text_progress"));
        Assert.Contains("task0/Panel/btn_goto sprite:Task_btn_receive", Screen());
        int coin = Count(Enum_Prop.Coin);
        Play.Do("click " + row + "btn_goto", "wait 1");

        // Claiming pays 200 coins at once and marks the row complete. The next row shows task 2,
        // and task "1" is saved as received.
        Assert.Equal(coin + 200, Count(Enum_Prop.Coin));
        Assert.Contains("task0/Panel/btn_goto sprite:Task_img_complete", Screen());
        Assert.Equal("累计获得500铜币", Text("UITaskPanel/Top/scrollView_task/Viewport/Content/task1/Panel/text_describe"));
        Assert.Equal(2, ManagerBase<TaskManager>.instance.GetCurrentTask().ID);
        Assert.True(Saved(data).taskData.dictTaskID_Task["1"].isReceivedNormal);
    }

    [Fact]
    public void J12_AGmTaskJumpWhileTheListIsShownListsEachTaskOnce()
    {
        // Received is shared with the tool's receiving side, so it is cleared and read only under
        // its lock.
        lock (StandIn.GmTool.Received) StandIn.GmTool.Received.Clear();
        // The tool listens on port 6060 before the game starts, so the game can connect to it.
        StandIn.GmTool.Start(6060);
        try
        {
            StartMain();
            Play.Do("click UIMainPanel/Bottom/btn_task", "wait 1");
            bool Connected() { lock (StandIn.GmTool.Received) return StandIn.GmTool.Received.Any(m => m.StartsWith("DeviceInfo:")); }
            var clock = System.Diagnostics.Stopwatch.StartNew();
            // Frames are run by hand until the game's DeviceInfo message arrives, for at most five
            // seconds. The short sleep gives the tool's side time to receive.
            while (!Connected() && clock.Elapsed.TotalSeconds < 5) { StandIn.Player.Frame(); System.Threading.Thread.Sleep(5); }
            Play.Do("gm GotoTask:3", "wait 1");
            Transform content = StandIn.Commands.Find("UITaskPanel/Top/scrollView_task/Viewport/Content").transform;
            // The jump to task 3 while the list is open must leave exactly three rows, with no row
            // repeated.
            Assert.Equal(new[] { "task0", "task1", "task2" }, content.Cast<Transform>().Select(t => t.name));
        }
        finally { StandIn.GmTool.Stop(); }
    }

    [Fact]
    public void J12_HeroRewardTaskUnlocksAndSpawnsTheHero()
    {
        StartMain();
        // Jumps straight to task 10, which the list shows as row task9.
        ManagerBase<TaskManager>.instance.GotoTask(10);
        // The first two buildings that GetBuildingData yields are set to level 2. With that, one
        // progress step of type 6 brings the row to the asserted 2/2.
        foreach (OperateBuildingItem b in ManagerBase<StrongholdManager>.instance.GetBuildingData().Values.Take(2))
            b.buildingLv = 2;   // as two house upgrades on the operate screen leave them
        ManagerBase<TaskManager>.instance.AddCurrentTaskProgress(6, 1);
        Play.Do("click UIMainPanel/Bottom/btn_task", "wait 1");
        const string row = "UITaskPanel/Top/scrollView_task/Viewport/Content/task9/Panel/";
        Assert.Equal("2/2", Text(row + "slider_progress/text_progress"));
        // Claiming this task unlocks hero 1006 and starts it patrolling.
        Play.Do("click " + row + "btn_goto", "wait 1");

        Assert.True(KillerListController.instance.IsHaveKiller(1006));
        Assert.Equal(Enum_StateID.Patrol, ManagerBase<GameManager>.instance._rankHeroControllers[1006].m_FSM.CurrentStateID);
    }

    [Fact]
    public void J13_FreeBoxRevealsItsDropsAddsThemOnConfirmAndOnlyOnceADay()
    {
        string data = StartMain();
        Play.Do("click UIMainPanel/Bottom/btn_shopbox", "wait 1");
        Assert.Equal("每日免费", Text(Grid + "trs_demo1(Clone)/textName"));
        Assert.Equal("领   取", Text(Grid + "trs_demo1(Clone)/btnLingqu/textLingqu"));
        int coin = Count(Enum_Prop.Coin);
        // The reveal panel shows the drop before it is granted, so the coin count stays unchanged
        // until confirm.
        Play.Do("click " + Grid + "trs_demo1(Clone)/btnLingqu", "wait 1");

        const string reward = "UIRewardGetPanel/trs_full/Center/ScrollView_reward/Viewport/trs_grid/itemReward(Clone)/";
        Assert.Equal("铜币", Text(reward + "text_name"));
        int count = int.Parse(Text(reward + "text_count"));
        // The free box's coin drop must fall between 200 and 500.
        Assert.InRange(count, 200, 500);
        Assert.Equal(coin, Count(Enum_Prop.Coin));
        Play.Do("click UIRewardGetPanel/trs_full/Center/btn_confirm", "wait 0.5");

        Assert.Equal(coin + count, Count(Enum_Prop.Coin));
        Assert.Equal("已领取", Text(Grid + "trs_demo1(Clone)/btnLingqu/textLingqu"));
        DateTime now = DateTime.Now;
        // The claim date is saved as year-month-day without zero padding, so month 3, day 2 ends
        // in "-3-2".
        Assert.Equal(now.Year + "-" + now.Month + "-" + now.Day, Saved(data).shopBoxData.dict_shopBox["1"].date);
        // A second click on the same day opens no reward panel and adds nothing.
        Play.Do("click " + Grid + "trs_demo1(Clone)/btnLingqu", "wait 1");
        Assert.False(Play.Active("UIRewardGetPanel"));
        Assert.Equal(coin + count, Count(Enum_Prop.Coin));
    }

    [Fact]
    public void J13_BoxesCostTheirCoinOrGoldAndTooLittleGivesTheTip()
    {
        StartMain();
        Play.Do("click UIMainPanel/Bottom/btn_shopbox", "wait 1");
        // A new account cannot afford box 3, so its paid button only shows the tip.
        ClickShopBox(3, b => b.btnRes);
        Assert.Contains("铜币不足！", Screen());
        Assert.False(Play.Active("UIRewardGetPanel"));

        // Gold after confirm must equal only what the box dropped, so buying box 4 uses up all 50
        // gold added here. The wait lets the UI update before counts are read.
        ManagerBase<PropManager>.instance.Add(Enum_Prop.Gold, 50);
        Play.Do("wait 0.5");
        int coin = Count(Enum_Prop.Coin), linpai = Count(Enum_Prop.Linpai);
        ClickShopBox(4, b => b.btnRes);
        var rewards = ((UIRewardGetPanelCtrl)ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIRewardGetPanel)).listReward;
        Assert.Equal(2, rewards.Count);   // drops 3 (tokens) and 4 (one of coin, gold, tokens)
        Play.Do("click UIRewardGetPanel/trs_full/Center/btn_confirm", "wait 0.5");

        // Sums the drop counts for one prop id. The asserts pair 1000 with tokens, 1001 with coin
        // and 1002 with gold.
        int Got(int id) => rewards.Where(r => r.id == id).Sum(r => r.count);
        Assert.Equal(Got(1002), Count(Enum_Prop.Gold));
        Assert.Equal(coin + Got(1001), Count(Enum_Prop.Coin));
        Assert.Equal(linpai + Got(1000), Count(Enum_Prop.Linpai));
        Assert.InRange(Got(1000), 1, 3);
    }

    [Fact]
    public void J14_AdPanelRewardComesWhenTheAdClosesWatchedAndTheButtonReturnsAfterItsInterval()
    {
        StartMain();
        // The ad button appears only after a timer, so frames run until it shows.
        Assert.True(Play.Until(() => Play.Active("UIMainPanel/RightTop/trs_adParent/btn_ad_1")));
        int coin = Count(Enum_Prop.Coin);
        Play.Do("click UIMainPanel/RightTop/trs_adParent/btn_ad_1", "wait 1");
        Assert.Equal("铜币大礼", Text("UIADPanel/Center/text_title"));
        Assert.Equal("500", Text("UIADPanel/Center/text_res"));
        // Accept starts the ad but pays nothing; the reward arrives only when "ad watch" closes
        // the ad as watched.
        Play.Do("click UIADPanel/Center/btn_accept");
        Assert.True(StandIn.Ads.Showing);
        Assert.Equal(coin, Count(Enum_Prop.Coin));
        Play.Do("ad watch", "wait 0.5");

        Assert.Equal(coin + 500, Count(Enum_Prop.Coin));
        Assert.False(Play.Active("UIADPanel"));
        Assert.False(Play.Active("UIMainPanel/RightTop/trs_adParent/btn_ad_1"));
        // The button is still hidden about 9.5 s after the ad and back by 11 s, which brackets its
        // interval.
        Play.Do("wait 9");
        Assert.False(Play.Active("UIMainPanel/RightTop/trs_adParent/btn_ad_1"));
        Play.Do("wait 1.5");
        Assert.True(Play.Active("UIMainPanel/RightTop/trs_adParent/btn_ad_1"));
    }

    [Fact]
    public void J14_SkippedOrFailedAdGivesNothingAndNoNetworkGivesTheTip()
    {
        StartMain();
        Assert.True(Play.Until(() => Play.Active("UIMainPanel/RightTop/trs_adParent/btn_ad_2")));
        int coin = Count(Enum_Prop.Coin), gold = Count(Enum_Prop.Gold);
        // A skipped ad gives no gold and leaves the ad panel open.
        Play.Do("click UIMainPanel/RightTop/trs_adParent/btn_ad_2", "wait 1", "click UIADPanel/Center/btn_accept", "ad skip", "wait 0.5");
        Assert.Equal(gold, Count(Enum_Prop.Gold));
        Assert.True(Play.Active("UIADPanel"));
        Play.Do("click UIADPanel/Center/btn_close", "wait 0.5", "click UIMainPanel/Bottom/btn_shopbox", "wait 1");
        ClickShopBox(2, b => b.btnMianfei);
        Assert.True(StandIn.Ads.Showing);
        // A failed ad opens no reveal and uses none of the day's count, so the tip still shows 3
        // left.
        Play.Do("ad fail", "wait 0.5");
        Assert.False(Play.Active("UIRewardGetPanel"));
        Assert.Equal("今日剩余次数:3", ((UIShopBoxPanelCtrl)ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIShopBoxPanel)).dict_ShopBox[2].textTip.text);

        // Without a network the shop shows the tip and starts no ad. Reachability is restored in
        // finally so later tests have a network again.
        Application.internetReachability = NetworkReachability.NotReachable;
        try
        {
            ClickShopBox(2, b => b.btnMianfei);
            Assert.False(StandIn.Ads.Showing);
            Assert.Contains("广告加载中，请检查网络情况", Screen());
        }
        finally { Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; }
        Assert.Equal(coin, Count(Enum_Prop.Coin));
        Assert.Equal(gold, Count(Enum_Prop.Gold));
    }

    [Fact]
    public void J14_ShopAdItemWatchedOpensTheRewardRevealAndCountsTheDailyAd()
    {
        string data = StartMain();
        Play.Do("click UIMainPanel/Bottom/btn_shopbox", "wait 1");
        int gold = Count(Enum_Prop.Gold);
        ClickShopBox(2, b => b.btnMianfei);
        Play.Do("ad watch", "wait 1");
        var rewards = ((UIRewardGetPanelCtrl)ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIRewardGetPanel)).listReward;
        // The ad box drops exactly one reward, and that reward is gold (1002).
        Assert.Equal(1002, Assert.Single(rewards).id);
        Play.Do("click UIRewardGetPanel/trs_full/Center/btn_confirm", "wait 0.5");

        Assert.Equal(gold + rewards[0].count, Count(Enum_Prop.Gold));
        Assert.Equal("今日剩余次数:2", ((UIShopBoxPanelCtrl)ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIShopBoxPanel)).dict_ShopBox[2].textTip.text);
        // Each watched ad is saved as adNum on box "2", and the tip shows 3 minus adNum: 1 watched
        // leaves 2.
        Assert.Equal(1, Saved(data).shopBoxData.dict_shopBox["2"].adNum);

        // With adNum at 3, reopening the shop shows 0 left, and the button no longer starts an ad.
        ManagerBase<RoleManager>.instance.role.shopBoxData.dict_shopBox["2"].adNum = 3;   // as two more watched ads leave it
        Play.Do("wait 3", "click UIShopBoxPanel/trs_full/Center/btn_close", "wait 0.5", "click UIMainPanel/Bottom/btn_shopbox", "wait 1");
        Assert.Equal("今日剩余次数0", ((UIShopBoxPanelCtrl)ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIShopBoxPanel)).dict_ShopBox[2].textTip.text);
        ClickShopBox(2, b => b.btnMianfei);
        Assert.False(StandIn.Ads.Showing);
    }

    [Fact]
    public void J14_FullScreenAdShowsOnlyAfterALoadAndCanLoadAgainOnceClosed()
    {
        StartMain();
        var ad = ByteDance.Union.Demo_FullScreenVideoAd.Instance;
        // Show does nothing before any load. A load needs frames to finish, so showing right after
        // it still shows nothing.
        ad.FunctionDispatch("show_full_screen_ad");
        Assert.False(StandIn.Ads.Showing);
        ad.FunctionDispatch("load_full_screen_ad_v");
        ad.FunctionDispatch("show_full_screen_ad");
        Assert.False(StandIn.Ads.Showing);   // still loading
        Play.Do("wait 0.5");
        ad.FunctionDispatch("show_full_screen_ad");
        Assert.True(StandIn.Ads.Showing);
        // Once the ad is closed, a new load can be shown again, and watching it closes it.
        Play.Do("ad skip");
        ad.FunctionDispatch("load_full_screen_ad_h");
        Play.Do("wait 0.5");
        ad.FunctionDispatch("show_full_screen_ad");
        Assert.True(StandIn.Ads.Showing);
        Play.Do("ad watch");
        Assert.False(StandIn.Ads.Showing);
    }
}
