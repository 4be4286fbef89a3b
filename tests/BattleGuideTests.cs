using System.IO;
using System.Linq;
using HotFix_Project;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BattleGuideTests
{
    const string Operate = "UIOperatePanel/Bottom/";
    const string Chain = "UIContinuousBattlePanel/group/viewport/content";

    static Role Role => ManagerBase<RoleManager>.instance.role;
    static OperateBuildingItem Building(int id) => Role.roleOperateData.dictBulidingID_Operate[id.ToString()];
    static int Coin => ManagerBase<PropManager>.instance.GetPropCount(Enum_Prop.Coin);
    static string Text(string path) => StandIn.Commands.Find(path)?.GetComponent<Text>().text;
    static TransportAI Home => ManagerBase<GameManager>.instance._transportAis[1000];
    static bool MapReady() => Play.Active("UIMainPanel/Bottom/btn_task") && GameObject.Find("GameRoot/1000") != null;

    /// <summary>A new player on the map with the tutorial off (or the given settings).</summary>
    static string StartOnMap(params string[] settings)
    {
        string data = Play.NewData();
        // With no settings the tutorial is turned off; any settings given replace that default
        // entirely, so a caller that passes its own list must repeat isExecuteGuide=false, as the
        // timeout test does.
        Play.Start(data, MapReady, settings.Length == 0 ? new[] { "isExecuteGuide=false" } : settings);
        Play.Do("wait 3");
        return data;
    }

    /// <summary>Recruits three disciples at home (two plain, one elite) through the operate screen; leaves `coin` over.</summary>
    static void RecruitTeam(int coin)
    {
        // Tops coin up so the player holds 120 + coin before recruiting, and the 120 is spent on
        // the three recruits. For example, with 50 held and coin 300, this adds 370 to reach 420.
        // The amount is negative when the player already holds more.
        ManagerBase<PropManager>.instance.Add(Enum_Prop.Coin, 120 + coin - Coin);
        Play.Do("tap GameRoot/1000", "wait 1");
        for (int i = 0; i < 3; i++) Play.Do("click " + Operate + "btn_zhaoMu", "wait 1");
        Play.Do("click " + Operate + "btn_return", "wait 1");
        // Each recruit click must have added one disciple to the home building.
        Assert.Equal(3, Home.DiscipleControllers.Count);
    }

    /// <summary>Waits for the battle's end; true when the result panel showed victory.</summary>
    static bool FightEnds()
    {
        bool won = false;
        // The victory panel is checked on every frame and OR-ed in, because the loop runs until
        // isFire clears and the panel may already be gone by then. It is hidden again after a win.
        Assert.True(Play.Until(() => { won |= Play.Active("UIBattleEndPanel/trs_rect/trs_0"); return !GameData.isFire; }, 40), "the fight did not end");
        return won;
    }

    /// <summary>
    /// Looks up panel/&lt;name&gt; under each row of the chained-battle list and takes the first
    /// row where it is active, so rows whose button is hidden are skipped. First throws if no row
    /// has an active one.
    /// </summary>
    static GameObject ItemButton(string name) =>
        StandIn.Commands.Find(Chain).transform.Cast<Transform>().Select(t => t.Find("panel/" + name)).First(b => b != null && b.gameObject.activeInHierarchy).gameObject;

    [Fact]
    public void J16_AFightWonUnlocksTheBuilding()
    {
        StartOnMap();
        // The 300 coin left over covers the 200 price shown on the watch panel.
        RecruitTeam(300);
        Play.Do("tap GameRoot/1001", "wait 1");
        Assert.Equal("青龙寨", Text("UIWatchPanel/text_name"));
        Assert.Equal("200", Text("UIWatchPanel/text_needcoin"));

        Play.Do("click UIWatchPanel/btn_attack");
        Assert.True(GameData.isFire);
        Assert.False(Play.Active("UIWatchPanel"));
        Assert.Equal(3, ManagerBase<GameManager>.instance._transportAis[1001].EnemyControllers.Count);
        Assert.All(Home.DiscipleControllers, d => Assert.Equal(Enum_FightOrWork.fight, d.m_FSM.enum_FightOrWork));
        Play.Do("tap GameRoot/1000", "wait 1");   // no panel while fighting
        Assert.False(Play.Active(Operate + "btn_return"));

        // While the building is locked, before is refreshed every frame. After the unlock it holds
        // the last coin seen before it, so before - 200 shows that exactly the 200 price was taken
        // by the time of the unlock, not earlier at the attack click.
        int before = 0;
        bool won = false;
        Assert.True(Play.Until(() =>
        {
            won |= Play.Active("UIBattleEndPanel/trs_rect/trs_0");
            if (!Building(1001).buildingUnlock) before = Coin;
            return Building(1001).buildingUnlock;
        }, 40));
        Assert.True(won);
        Assert.False(GameData.isFire);
        Assert.Equal(before - 200, Coin);
        Assert.Empty(ManagerBase<GameManager>.instance._transportAis[1001].EnemyControllers);
        Assert.All(Home.DiscipleControllers, d => Assert.Equal(Enum_FightOrWork.work, d.m_FSM.enum_FightOrWork));
        Assert.False(Play.Active("UIBattleEndPanel/trs_rect"));
        Play.Do("tap GameRoot/1001", "wait 1");   // now its own operate screen
        Assert.Equal("青龙寨", Text(Operate + "text_buildingName"));
    }

    [Fact]
    public void J16_AFightLastingTheProtectTimeIsLostAndTheTeamRevivesAtHome()
    {
        // The one-second protect time makes the fight run out, so it ends as a loss rather than a
        // win.
        StartOnMap("isExecuteGuide=false", "battleProtectTime=1");
        RecruitTeam(300);
        // Each disciple's birth point is kept before the fight so the revival can be checked
        // against its own spot.
        var birth = Home.DiscipleControllers.ToDictionary(d => d, d => d.birthPoint);
        Play.Do("tap GameRoot/1001", "wait 1", "click UIWatchPanel/btn_attack");

        bool failShown = false;
        Assert.True(Play.Until(() => { failShown |= Play.Active("UIBattleEndPanel/trs_rect/trs_1"); return !GameData.isFire; }, 10));
        Assert.True(failShown);
        Assert.False(Building(1001).buildingUnlock);
        // A lost fight must not take the 200 price, so the 300 left by RecruitTeam stays.
        Assert.True(Coin >= 300);
        Assert.Empty(ManagerBase<GameManager>.instance._transportAis[1001].EnemyControllers);
        Assert.Equal(3, Home.DiscipleControllers.Count);
        foreach (DiscipleController d in Home.DiscipleControllers)
        {
            // Revived disciples are back at the full HP that CalculateHP gives, and at work again.
            Assert.Equal(d.m_FSM.CalculateHP(), d.m_FSM.hp);
            Assert.Equal(Enum_FightOrWork.work, d.m_FSM.enum_FightOrWork);
            Assert.Equal(birth[d], d.birthPoint);
        }
        Assert.Empty(ManagerBase<GameManager>.instance._deathDiscipleControllers);
    }

    [Fact]
    public void J16_AttackNeedsEnoughBuildingsAndCoin()
    {
        StartOnMap();
        RecruitTeam(150);
        // Opens building 1003's panel directly, although only the home is held.
        GameCommon.CheckAndOpenUIOperatePanel("1003");   // needs 2 buildings held
        Play.Do("wait 1", "click UIWatchPanel/btn_attack", "wait 0.5");
        Assert.Equal("据点数不够！", Text("UITipPanel/0/text_tip"));
        Assert.True(Play.Active("UIWatchPanel/btn_attack"));
        Assert.False(GameData.isFire);
        // A refused attack starts no fight, so no transport AI exists for either target.
        Assert.False(ManagerBase<GameManager>.instance._transportAis.ContainsKey(1003));
        Assert.False(ManagerBase<GameManager>.instance._transportAis.ContainsKey(1001));

        Play.Do("click UIWatchPanel/btn_close", "wait 1", "tap GameRoot/1001", "wait 1");
        Play.Do("click UIWatchPanel/btn_attack", "wait 0.5");   // 150 of 200 coin
        Assert.Equal("铜币不足！", Text("UITipPanel/0/text_tip"));
        Assert.False(GameData.isFire);
        Assert.False(ManagerBase<GameManager>.instance._transportAis.ContainsKey(1001));
    }

    [Fact]
    public void J16_ChainedBattleClaimPaysShowsTheNextFightAndTheLastUnlocks()
    {
        StartOnMap();
        // No coin is left over, as the chained fights cost none.
        RecruitTeam(0);
        int gold = ManagerBase<PropManager>.instance.GetPropCount(Enum_Prop.Gold);
        // The three fight ids are played in order. Each one is claimed at the start of the next
        // round, and the last one after the loop.
        string[] fights = { "100201", "100202", "100203" };
        for (int i = 0; i < fights.Length; i++)
        {
            GameCommon.CheckAndOpenUIOperatePanel("1002");
            Play.Do("wait 1");
            Assert.Equal("白虎堂", Text("UIContinuousBattlePanel/title/Text"));
            // From the second round on, the previous fight's reward is claimed first: its entry
            // goes from 1 (won) to 2 (claimed). Only the first claim's payout of 100 coin is
            // checked.
            if (i > 0)
            {
                int coin = Coin;
                UiInputClick(ItemButton("getBtn"));
                Assert.Equal(2, Building(1002).buildingActDic[fights[i - 1]]);
                if (i == 1) Assert.Equal(coin + 100, Coin);
                Play.Do("wait 1");
            }
            // One entry per fight started so far; the dictionary may be null before the first
            // fight, which counts as 0.
            Assert.Equal(i, Building(1002).buildingActDic?.Count ?? 0);
            UiInputClick(ItemButton("actBtn"));
            Assert.True(GameData.isFire);
            Assert.True(FightEnds(), "fight " + fights[i] + " lost");
            // A won fight is recorded as 1, and the building stays locked until the final claim.
            Assert.Equal(1, Building(1002).buildingActDic[fights[i]]);
            Assert.False(Building(1002).buildingUnlock);
        }
        // Gold is untouched through all three rounds; only the last claim pays 10 gold and unlocks
        // the building.
        Assert.Equal(gold, ManagerBase<PropManager>.instance.GetPropCount(Enum_Prop.Gold));

        GameCommon.CheckAndOpenUIOperatePanel("1002");
        Play.Do("wait 1");
        UiInputClick(ItemButton("getBtn"));   // the last claim
        Assert.Equal(gold + 10, ManagerBase<PropManager>.instance.GetPropCount(Enum_Prop.Gold));
        Assert.True(Building(1002).buildingUnlock);
        Play.Do("wait 1");
        Assert.False(Play.Active("UIContinuousBattlePanel/title"));
        Play.Do("tap GameRoot/1002", "wait 1", "click " + Operate + "trs_items/ItemOperateUI(Clone)#5/btn_diZi", "wait 1");   // its fifth post
        Assert.Equal("白虎堂", Text(Operate + "text_buildingName"));
        Assert.Equal("侠客入驻", Text(Operate + "text_describeType"));
    }

    [Fact]
    public void J16_AChainedBattlePanelOpenedWithoutAStrongholdClosesAgain()
    {
        StartOnMap();
        CtrlBase chain = ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIContinuousBattlePanel);
        // Opens the panel with 0 as its argument. It must still show and then hide on CloseUI,
        // each within the limit.
        ManagerBase<UIManager>.instance.OpenUI(chain, new object[] { 0 });
        Assert.True(Play.Until(() => chain.isShow(), 3));
        ManagerBase<UIManager>.instance.CloseUI(chain);
        Assert.True(Play.Until(() => !chain.isShow(), 3));
    }

    /// <summary>
    /// Runs one frame after the click so its handlers have acted before the next assert.
    /// </summary>
    static void UiInputClick(GameObject go) { StandIn.UiInput.Click(go); StandIn.Player.Frame(); }

    /// <summary>A new player entering Flow_main with the tutorial on; plays its first chain as the player:
    /// each dialog's text shown in full and advanced by its button, each arrow tapped.</summary>
    static string PlayFirstGuide()
    {
        string data = Play.NewData();
        // Waits for the dialog's button as well as the map, since the guide opens its first dialog
        // on start.
        Play.Start(data, () => MapReady() && Play.Active("UIDialogPanel/spikBtn"), "isExecuteGuide=true");
        Play.Do("frame 3");
        Assert.False(Play.Active("UIMainPanel/Bottom/btn_shashou"));   // hidden until its step
        Play.Do("click UIDialogPanel/spikBtn");   // the typing ends at once
        Assert.Equal("欢迎来到斧头帮，帮主！", Text("UIDialogPanel/dialogBg/Text"));
        // As with the first click, a click while a line is typing completes it and a click on a
        // full line moves on, so two clicks bring the next line in full.
        Play.Do("click UIDialogPanel/spikBtn", "click UIDialogPanel/spikBtn");
        Assert.Equal("先看看我们的地盘吧。", Text("UIDialogPanel/dialogBg/Text"));
        Play.Do("click UIDialogPanel/spikBtn");   // closes: the camera moves, then the arrow on the home building
        Assert.False(Play.Active("UIDialogPanel/spikBtn"));
        Assert.True(Play.Until(() => Play.Active("UIGuideStrongholdPanel/btn"), 5));
        // The camera has zoomed to 8 by the time the arrow on the home building appears.
        Assert.Equal(8f, GameCamera._camera.orthographicSize);
        Play.Do("click UIGuideStrongholdPanel/btn", "frame 5", "click UIDialogPanel/spikBtn");   // all closed, the second dialog
        // Guides 1 to 3 are done once the arrow is tapped and its dialog has opened.
        Assert.Equal(new[] { 1, 2, 3 }, Role.guideData.DoneGuideID);
        Assert.Equal("这是总舵，升级岗位能赚更多铜币。", Text("UIDialogPanel/dialogBg/Text"));
        Assert.True(Play.Active(Operate + "btn_return"));   // the tapped building's screen
        Play.Do("click UIDialogPanel/spikBtn");
        Assert.True(Play.Until(() => Play.Active("UIClickUIPanel/btn"), 5));
        // Read through Transform.Find so the object is reached whatever its state; its activeSelf
        // must now be true.
        Assert.True(GameObject.Find("UIRoot").transform.Find("UIMainPanel/Bottom/btn_shashou").gameObject.activeSelf);
        Play.Do("click UIClickUIPanel/btn", "wait 1");   // clicks the task button for the player
        Assert.True(Play.Active("UITaskPanel"));
        return data;
    }

    [Fact]
    public void J17_TheFirstGuideChainRunsToDoneAndIsSaved()
    {
        string data = PlayFirstGuide();
        // The whole first chain, guides 1 to 6, is recorded as done.
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, Role.guideData.DoneGuideID);
        Assert.True(Role.guideData.IsDoneInitGuide());

        // Adds coin so the three recruits below can be paid for.
        ManagerBase<PropManager>.instance.Add(Enum_Prop.Coin, 200);
        Play.Do("click UITaskPanel/Top/btn_close", "wait 1");
        for (int i = 0; i < 3; i++) Play.Do("click " + Operate + "btn_zhaoMu", "wait 1");   // a recruit saves the role
        Play.Do("click " + Operate + "btn_return", "wait 1", "click UIMainPanel/Bottom/btn_task", "wait 1");   // the main screen stayed up
        Play.Do("click UITaskPanel/Top/scrollView_task/Viewport/Content/task0/Panel/btn_goto", "wait 1");   // task 1 claimed
        Assert.True(Play.Until(() => Play.Active("UIDialogPanel/spikBtn"), 5));   // the second chain starts in the same session

        // Restarting from the same data must keep the three disciples and the done guides, and
        // must not start a dialog again.
        Play.Start(data, MapReady, "isExecuteGuide=true");   // the next start keeps the role
        Play.Do("wait 2");
        Assert.Equal(3, Building(1000).buildingDiZi);
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, Role.guideData.DoneGuideID);
        Assert.False(Play.Active("UIDialogPanel/spikBtn"));
    }

    [Fact]
    public void J17_AVictoryRunsTheFirstStepWhoseConditionHoldsAndSkipsTheOthers()
    {
        PlayFirstGuide();
        Play.Do("click UITaskPanel/Top/btn_close", "wait 1");
        // Leaves 200 coin, the price of attacking 1001.
        RecruitTeam(200);   // task 1 reached but not claimed: guide 7 cannot start
        Play.Do("tap GameRoot/1001", "wait 1", "click UIWatchPanel/btn_attack");
        Assert.True(FightEnds());
        Assert.True(Play.Until(() => Play.Active("UIDialogPanel/spikBtn"), 5));
        Play.Do("click UIDialogPanel/spikBtn");
        Assert.Equal("大获全胜！地盘又扩大了。", Text("UIDialogPanel/dialogBg/Text"));
        Play.Do("click UIDialogPanel/spikBtn", "wait 3");   // closed: the mask step follows
        // Guide 12 ran while guide 7 was skipped, and building 1002's expansion mask is 3,
        // compared to three decimal places.
        Assert.Contains(12, Role.guideData.DoneGuideID);
        Assert.DoesNotContain(7, Role.guideData.DoneGuideID);
        Assert.Equal(3.0, Role.roleOperateData.GetExpansionEnemyMask(1002), 3);
    }
}
