/*
 * Map tests for the main scene: StartOnMap gives each test a new data folder, waits until the main
 * task button and the home building object GameRoot/1000 exist, and then waits three seconds more.
 * Tests then tap buildings, click operate screen buttons, pinch and drag through Play.Do command
 * strings. They read results from Text components, manager singletons, the camera and the saved
 * LocalData.txt. Coin and items are granted through PropManager before any action that costs them,
 * and the prices and remainders in the asserts follow from those grants. ClickPost picks among the
 * operate screen's post buttons by index, because they share one name.
 */
using System.IO;
using System.Linq;
using HotFix_Project;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MapTests
{
    /// <summary>
    /// Path prefix of the operate screen's bottom area, joined to child names in most assertions.
    /// </summary>
    const string Operate = "UIOperatePanel/Bottom/";

    /// <summary>Starts a new player into Flow_main with the tutorial off and the map built.</summary>
    static string StartOnMap()
    {
        string data = Play.NewData();
        // Both the task button and GameRoot/1000 must exist, so the map is built before any tap.
        Play.Start(data, () => Play.Active("UIMainPanel/Bottom/btn_task") && GameObject.Find("GameRoot/1000") != null, "isExecuteGuide=false");
        Play.Do("wait 3");   // the fog has grown to its size
        return data;
    }

    /// <summary>
    /// Has no null checks, unlike the helper in MainFlowTests; callers use it only for texts they
    /// expect to be on screen.
    /// </summary>
    static string Text(string path) => StandIn.Commands.Find(path).GetComponent<Text>().text;
    /// <summary>
    /// Reads coin from the PropManager singleton, not from the top bar text, so it changes as soon
    /// as an Add or a purchase runs.
    /// </summary>
    static int Coin => ManagerBase<PropManager>.instance.GetPropCount(Enum_Prop.Coin);
    /// <summary>
    /// Current role's operate data, read again on each use so that it follows any role change.
    /// </summary>
    static RoleOperateData Operated => ManagerBase<RoleManager>.instance.role.roleOperateData;

    /// <summary>
    /// Checks that four building objects and the main mask clone exist, taps the home building, and
    /// reads its name, describe type and recruit price. Return must then hide the screen.
    /// </summary>
    [Fact]
    public void J7_MapIsBuiltAndATapOnTheHomeBuildingOpensItsOperateScreen()
    {
        StartOnMap();
        foreach (string id in new[] { "1000", "1001", "1002", "1003" })
            Assert.NotNull(GameObject.Find("GameRoot/" + id));
        Assert.NotNull(GameObject.Find("GameRoot/MainMask(Clone)"));

        Play.Do("tap GameRoot/1000", "wait 1");
        Assert.Equal("斧头帮总舵", Text(Operate + "text_buildingName"));
        Assert.Equal("弟子", Text(Operate + "text_describeType"));
        Assert.Equal("20", Text(Operate + "btn_zhaoMu/text_zhaomuCoin"));

        Play.Do("click " + Operate + "btn_return", "wait 1");
        Assert.False(Play.Active(Operate + "btn_return"));
    }

    /// <summary>
    /// Records the chest's z, switches to post 2 and back to post 1, and requires the same z, so
    /// the preview shown again keeps its depth.
    /// </summary>
    [Fact]
    public void J7_APostPreviewShownAgainKeepsItsDecorationsDepth()
    {
        StartOnMap();
        Play.Do("tap GameRoot/1000", "wait 1");   // 弟子: the first disciple and his chest show as a preview
        float z = GameObject.Find("GameRoot/spine_baoxiang").transform.position.z;
        ClickPost(2);
        ClickPost(1);   // the preview goes and comes back on the same objects
        Assert.Equal(z, GameObject.Find("GameRoot/spine_baoxiang").transform.position.z);
    }

    /// <summary>
    /// Twelve pinches each way are taken as enough to reach the bounds. The size must then equal
    /// GameCamera.maxSize and GameCamera.minSize exactly, so zoom clamps at both ends.
    /// </summary>
    [Fact]
    public void J7_CameraZoomsByPinchWithinItsBoundsAndPansByDrag()
    {
        StartOnMap();
        Camera cam = GameCamera._camera;
        for (int i = 0; i < 12; i++) Play.Do("pinch -50");   // fingers together: out, up to the table's widest
        Assert.Equal(GameCamera.maxSize, cam.orthographicSize);
        for (int i = 0; i < 12; i++) Play.Do("pinch 50");    // apart: in, down to the closest
        Assert.Equal(GameCamera.minSize, cam.orthographicSize);

        Vector3 before = cam.transform.position;
        Play.Do("mouse 360 900 down", "mouse 260 800", "mouse 260 800 up", "wait 1");   // the ground follows the finger
        // Moving the pointer left and down, from (360,900) to (260,800), moves the camera right
        // and up.
        Assert.True(cam.transform.position.x > before.x && cam.transform.position.y > before.y);
    }

    /// <summary>
    /// The first drag is on the map. The second starts at (20,20) over the bottom buttons and moves
    /// up-right, so the camera must move left and down, which shows that a press starting on UI
    /// still pans.
    /// </summary>
    [Fact]
    public void J7_DragFromTheBottomButtonsOntoTheMapPansFromThePress()
    {
        StartOnMap();
        Camera cam = GameCamera._camera;
        Play.Do("mouse 360 900 down", "mouse 260 800", "mouse 260 800 up", "wait 1");
        Vector3 before = cam.transform.position;
        Play.Do("mouse 20 20 down", "mouse 120 120", "mouse 120 120 up", "wait 1");   // pressed on UI, dragged up-right
        Assert.True(cam.transform.position.x < before.x && cam.transform.position.y < before.y);
    }

    /// <summary>
    /// Four drags from x 700 to x 100 push the camera right, and it must pass x 13. The last loop
    /// drags back by the same amount.
    /// </summary>
    [Fact]
    public void J7_CameraPansToTheMapsSideEdge()
    {
        StartOnMap();
        Camera cam = GameCamera._camera;
        for (int i = 0; i < 4; i++) Play.Do("mouse 700 640 down", "mouse 100 640", "mouse 100 640 up", "wait 1");
        Assert.True(cam.transform.position.x > 13, "x " + cam.transform.position.x);   // its view reaches 2.8 further; the 40-wide map ends at x 20
        for (int i = 0; i < 4; i++) Play.Do("mouse 100 640 down", "mouse 700 640", "mouse 700 640 up", "wait 1");   // back, for the next start
    }

    /// <summary>
    /// Makes the camera follow a new object, destroys that object, waits a second, and then
    /// requires that a drag still pans.
    /// </summary>
    [Fact]
    public void J7_CameraFollowingADestroyedObjectPansAgain()
    {
        StartOnMap();
        Camera cam = GameCamera._camera;
        var followed = new GameObject("followed");
        GameCamera.LookAt(followed.transform);
        Object.Destroy(followed);
        Play.Do("wait 1");
        Vector3 before = cam.transform.position;
        Play.Do("mouse 360 900 down", "mouse 260 800", "mouse 260 800 up", "wait 1");
        Assert.True(cam.transform.position.x > before.x && cam.transform.position.y > before.y);
    }

    /// <summary>
    /// Listens on GameInput.OnKeyboardEvent for W only. One keydown and one keyup must give exactly
    /// Down then Up, so a duplicate event would show up as an extra entry.
    /// </summary>
    [Fact]
    public void J7_KeyWReachesKeyboardListenersOncePerFrame()
    {
        StartOnMap();
        var heard = new System.Collections.Generic.List<Enum_KeyboardStatus>();
        GameInput.OnKeyboardEvent += (key, status) => { if (key == KeyCode.W) heard.Add(status); };
        Play.Do("keydown W", "keyup W");
        Assert.Equal(new[] { Enum_KeyboardStatus.Down, Enum_KeyboardStatus.Up }, heard);
    }

    [Fact]
    public void J7_ABuildingOutsideTheFogCannotBeTapped()
    {
        StartOnMap();
        // power 0: the fog's radius is 18 units x 1.0 / 2 = 9; 白虎堂 (-8,5) lies 9.4 from the centre
        Play.Do("tap GameRoot/1002", "wait 1");
        // None of the three screens that a building tap can open may be showing.
        Assert.False(Play.Active("UIWatchPanel") || Play.Active("UIContinuousBattlePanel") || Play.Active(Operate + "btn_return"));
    }

    /// <summary>
    /// A first recruit with no coin shows the shortfall tip and leaves the count at 0. After 500 is
    /// granted, one recruit costs 20, raises power, sets the count to 1 and the next price to 40,
    /// adds one disciple controller, and is saved.
    /// </summary>
    [Fact]
    public void J7_RecruitTakesTheCoinRaisesPowerAndTaskAndIsSaved()
    {
        string data = StartOnMap();
        Play.Do("tap GameRoot/1000", "wait 1");

        Play.Do("click " + Operate + "btn_zhaoMu", "wait 1");   // no coin yet
        Assert.Equal("铜币不足!", Text("UITipPanel/0/text_tip"));
        Assert.Equal("0", Text(Operate + "text_buildingDiZi"));

        ManagerBase<PropManager>.instance.Add(Enum_Prop.Coin, 500);
        // Power is measured after the grant and before the recruit, so the later rise comes only
        // from the recruit.
        long power = Operated.ComputeRoleZhanLi();
        Play.Do("wait 1", "click " + Operate + "btn_zhaoMu");
        // 480 is the 500 granted minus the 20 price read before the recruit.
        Assert.Equal(480, Coin);
        Play.Do("wait 1");
        Assert.True(Operated.ComputeRoleZhanLi() > power);
        Assert.Equal("1", Text(Operate + "text_buildingDiZi"));
        Assert.Equal("40", Text(Operate + "btn_zhaoMu/text_zhaomuCoin"));
        Assert.Single(ManagerBase<GameManager>.instance._transportAis[1000].DiscipleControllers);
        Assert.Equal(1, Operated.dictBulidingID_Operate["1000"].buildingDiZi);
        // The saved JSON must already hold the new count, without any quit.
        Assert.Contains("\"buildingDiZi\":1", File.ReadAllText(Path.Combine(data, "LocalData.txt")));

        Play.Do("click " + Operate + "btn_return", "wait 1");
        // Back on the main screen, the task progress reads 1/3 after this one recruit.
        Assert.Equal("1/3", Text("UIMainPanel/Bottom/btn_task/text_taskpro"));
    }

    /// <summary>
    /// Grants 100 coin, recruits once, leaves the operate screen, waits 30 and expects the coin
    /// total to have grown.
    /// </summary>
    [Fact]
    public void J8_IncomeIsPaidOverTimeOnTheMap()
    {
        StartOnMap();
        ManagerBase<PropManager>.instance.Add(Enum_Prop.Coin, 100);
        Play.Do("tap GameRoot/1000", "wait 1", "click " + Operate + "btn_zhaoMu", "wait 1", "click " + Operate + "btn_return");
        int before = Coin;
        Play.Do("wait 30");
        Assert.True(Coin > before, "no income in 30 s: " + before + " -> " + Coin);
    }

    [Fact]
    public void J8_ADisciplesTalkBubbleShownAgainAndAgainRunsOncePerFrame()
    {
        StartOnMap();
        typeof(TalkBubble).GetField("bubbleCount", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, 0);   // as in a new process: earlier starts' bubbles not counted
        ManagerBase<PropManager>.instance.Add(Enum_Prop.Coin, 20);
        Play.Do("tap GameRoot/1000", "wait 1", "click " + Operate + "btn_zhaoMu", "wait 1", "click " + Operate + "btn_return", "wait 300");   // about 30 checks for a bubble
        // Groups the subscribers of GameCtrl.OnUpdate by their TalkBubble target. Each group must
        // hold one delegate, so no bubble shown again is subscribed twice.
        var bubbles = GameCtrl.OnUpdate.GetInvocationList().Where(d => d.Target is TalkBubble).GroupBy(d => d.Target);
        Assert.NotEmpty(bubbles);
        Assert.All(bubbles, b => Assert.Single(b));
    }

    /// <summary>
    /// F1 opens the home building's blueprint list. Choosing 1301 with an empty bag shows the
    /// shortfall tip. With 1 of item 1004, 6 of item 1003 and 600 coin, the purchase takes 1, 5 and
    /// 500, leaving 0, 1 and 100.
    /// </summary>
    [Fact]
    public void J9_BlueprintPurchasePlacesTheLegendBuildingAndTakesItsPrice()
    {
        string data = StartOnMap();
        Play.Do("key F1", "wait 1");   // HomeManager: the blueprint list of the home building
        string item = "UIDrawingPanel/trs_full/Center/Scroll_drawing/Viewport/trs_grid/1301/";
        Assert.Equal("黄鹤楼", Text(item + "textName"));

        Play.Do("click " + item + "btnChoose", "wait 1");   // nothing in the bag
        Assert.Equal("道具不足！", Text("UITipPanel/0/text_tip"));

        var props = ManagerBase<PropManager>.instance;
        props.Add(1004, 1); props.Add(1003, 6); props.Add(Enum_Prop.Coin, 600);
        Play.Do("click " + item + "btnChoose", "wait 1");
        Assert.Equal(0, props.GetPropCount(1004));
        Assert.Equal(1, props.GetPropCount(1003));
        Assert.Equal(100, Coin);
        Role role = ManagerBase<RoleManager>.instance.role;
        Assert.Equal(1301, role.strongLegendData.dict_strongLegend["1000"].legendBuildID);
        // The test takes a GameDynamicDepth component on the building object as the sign that the
        // legend building was placed.
        Assert.NotNull(GameObject.Find("GameRoot/1000").GetComponent<GameDynamicDepth>());
        Assert.Contains("\"legendBuildID\":1301", File.ReadAllText(Path.Combine(data, "LocalData.txt")));
    }

    // ---- hB2: rule branches of the operate screen, clickable decorations, the legend panels ----

    /// <summary>The player taps the n-th post button of the operate screen (the buttons all bear one name).</summary>
    static void ClickPost(int n) => Play.Do("click " + Operate + "trs_items/ItemOperateUI(Clone)#" + n + "/btn_diZi", "wait 1");

    /// <summary>
    /// Post 5 is locked while only one building is held. After 1001 is unlocked, next and previous
    /// move between the two buildings, and post 5 then opens with a price of 60.
    /// </summary>
    [Fact]
    public void J7_ALockedPostTellsHowManyBuildingsOpenItAndNextAndPreviousSwitchBuildings()
    {
        StartOnMap();
        Play.Do("tap GameRoot/1000", "wait 1");
        ClickPost(5);   // 炉火 needs 2 buildings (Post_Config 10006100 unLock)
        Assert.Equal("占领2个据点后解锁!", Text("UITipPanel/0/text_tip"));
        Assert.Equal("弟子", Text(Operate + "text_describeType"));

        ManagerBase<StrongholdManager>.instance.UnlockStronghold(1001);
        Play.Do("wait 2", "click " + Operate + "btn_nextBld", "wait 1");
        Assert.Equal("青龙寨", Text(Operate + "text_buildingName"));
        Play.Do("click " + Operate + "btn_prevBld", "wait 1");
        Assert.Equal("斧头帮总舵", Text(Operate + "text_buildingName"));
        ClickPost(5);
        Assert.Equal("炉火", Text(Operate + "text_describeType"));
        Assert.Equal("60", Text(Operate + "btn_zhaoMu/text_zhaomuCoin"));
    }

    /// <summary>
    /// The 1450 granted, 150 + 400 + 900, pays for three upgrades of post 2. After the third, the
    /// grade reads 3/3, the upgrade button hides and both max markers show.
    /// </summary>
    [Fact]
    public void J7_APostAtItsMaxLevelHidesTheUpgradeButtonAndShowsMax()
    {
        StartOnMap();
        ManagerBase<PropManager>.instance.Add(Enum_Prop.Coin, 150 + 400 + 900);
        Play.Do("tap GameRoot/1000", "wait 1");
        ClickPost(2);   // 镖车, max level 3
        for (int i = 0; i < 3; i++) Play.Do("click " + Operate + "btn_zhaoMu", "wait 1");
        Assert.Equal(3, Operated.dictBulidingID_Operate["1000"].buildingTruck);
        Assert.Equal("3/3", Text(Operate + "text_describeGrade"));
        Assert.False(Play.Active(Operate + "btn_zhaoMu"));
        Assert.True(Play.Active(Operate + "img_zhaoMuMaxLv"));
        Assert.True(Play.Active(Operate + "trs_items/ItemOperateUI(Clone)#2/img_lvmax"));
    }

    [Fact]
    public void J8_AClickableDecorationPaysOnEachTapUntilItsClickCountThenRests()
    {
        StartOnMap();
        ManagerBase<PropManager>.instance.Add(Enum_Prop.Coin, 20);
        // the first disciple brings the treasure chest (Decorate 10004 -> MapClick 1: +20, 3 taps, shows after 3 s)
        Play.Do("tap GameRoot/1000", "wait 1", "click " + Operate + "btn_zhaoMu", "wait 1", "click " + Operate + "btn_return", "wait 4");
        // The chest is found by its name with the decorate id appended, and its world position is
        // turned into a screen point for direct taps.
        GameObject chest = GameObject.Find("spine_baoxiang10004");
        Vector2 at = Camera.main.WorldToScreenPoint(chest.transform.position);
        for (int i = 0; i < 4; i++)
        {
            int before = Coin;
            StandIn.Touches.Tap(at);   // what `tap spine_baoxiang10004` does, read before the next frame's income
            // Taps 1 to 3 each add 20 and the fourth adds nothing: for i 0, 1 and 2 the expected
            // total is before + 20, and for i 3 it is before.
            Assert.Equal(i < 3 ? before + 20 : before, Coin);
            Play.Do("wait 0.5");
            // After the first tap, a TextMeshPro reading "+20" must exist.
            if (i == 0) Assert.Contains(UnityEngine.Object.FindObjectsOfType<TMPro.TextMeshPro>(), t => t.text == "+20");
        }
    }

    /// <summary>
    /// Unlocks 1001 and raises its post 4 with four clicks so the blueprint button appears. It
    /// views and then buys blueprint 1301, and upgrades legend post 1000 twice to its max of 2/2,
    /// the first upgrade costing 200. The save must then hold the new listConfig.
    /// </summary>
    [Fact]
    public void J9_LegendPostsOfABlueprintBuildingUpgradeForCoinToTheirMaxAndAreSaved()
    {
        string data = StartOnMap();
        ManagerBase<StrongholdManager>.instance.UnlockStronghold(1001);
        var props = ManagerBase<PropManager>.instance;
        props.Add(1004, 1); props.Add(1003, 5); props.Add(Enum_Prop.Coin, 3400 + 500 + 200 + 500);
        Play.Do("wait 1", "tap GameRoot/1001", "wait 1");
        ClickPost(4);   // 据点 to level 5: the blueprint button shows
        for (int i = 0; i < 4; i++) Play.Do("click " + Operate + "btn_zhaoMu", "wait 1");
        Play.Do("click " + Operate + "btn_Legend", "wait 1");
        const string item = "UIDrawingPanel/trs_full/Center/Scroll_drawing/Viewport/trs_grid/1301/";
        Play.Do("click " + item + "imgIcon", "wait 1");
        Assert.Equal("黄鹤楼", Text("UIDrawingDetailPanel/trs_full/Center/text_name"));
        Play.Do("click UIDrawingDetailPanel/trs_full/Center/btn_close", "click " + item + "btnChoose", "wait 2");

        Play.Do("click " + Operate + "trs_legends/1000/btn_diZi", "wait 1");
        Assert.Equal("账房", Text(Operate + "text_describeType"));
        Assert.Equal("200", Text(Operate + "btn_zhaoMu/text_zhaomuCoin"));
        int coin = Coin;
        Play.Do("click " + Operate + "btn_zhaoMu", "wait 2");
        Assert.Equal(coin - 200, Coin);
        Assert.Equal("1/2", Text(Operate + "text_describeGrade"));
        Play.Do("click " + Operate + "btn_zhaoMu", "wait 2");
        Assert.Equal("2/2", Text(Operate + "text_describeGrade"));
        Assert.False(Play.Active(Operate + "btn_zhaoMu"));
        Assert.True(Play.Active(Operate + "img_zhaoMuMaxLv"));
        Role role = ManagerBase<RoleManager>.instance.role;
        // listConfig holds one id per legend post. After the two upgrades its first slot reads
        // 1002, whereas the panel test below, which buys without upgrading, reads 1000.
        Assert.Equal(new[] { 1002, 1500, 1600 }, role.strongLegendData.dict_strongLegend["1001"].listConfig);
        Assert.Contains("\"listConfig\":[1002,1500,1600]", File.ReadAllText(Path.Combine(data, "LocalData.txt")));
    }

    /// <summary>
    /// Upgrades post 2 once, leaving too little coin for its next level, then picks legend post
    /// 1000 and expects its 200 price to be charged.
    /// </summary>
    [Fact]
    public void J9_ALegendPostPickedAfterAnUnaffordablePostUpgradesWhenItsPriceIsAtHand()
    {
        StartOnMap();
        ManagerBase<StrongholdManager>.instance.UnlockStronghold(1001);
        var props = ManagerBase<PropManager>.instance;
        props.Add(1004, 1); props.Add(1003, 5); props.Add(Enum_Prop.Coin, 3400 + 500 + 150 + 200);
        Play.Do("wait 1", "tap GameRoot/1001", "wait 1");
        ClickPost(4);
        for (int i = 0; i < 4; i++) Play.Do("click " + Operate + "btn_zhaoMu", "wait 1");
        Play.Do("click " + Operate + "btn_Legend", "wait 1", "click UIDrawingPanel/trs_full/Center/Scroll_drawing/Viewport/trs_grid/1301/btnChoose", "wait 2");
        ClickPost(2);   // 镖车 to level 1; level 2 costs 400, more than is left
        Play.Do("click " + Operate + "btn_zhaoMu", "wait 1");
        int coin = Coin;
        // Both clicks go in one Play.Do with no wait, so the upgrade must act on the newly picked
        // legend post and not on post 2.
        Play.Do("click " + Operate + "trs_legends/1000/btn_diZi", "click " + Operate + "btn_zhaoMu");   // 账房 costs 200
        Assert.Equal(coin - 200, Coin);
        Assert.Equal("1/2", Text(Operate + "text_describeGrade"));
    }

    /// <summary>
    /// Opens the strong legend panel from btn_select, shows the detail of its second entry, and
    /// fails to buy with no coin. It then buys for 500 and checks power, the building's depth
    /// component, listConfig and the save. Finally it checks that a restart puts the building back.
    /// </summary>
    [Fact]
    public void J9_TheStrongLegendPanelOfTheOperateScreenShowsALegendsDetailAndBuysItWithCoin()
    {
        string data = StartOnMap();
        ManagerBase<RoleManager>.instance.role.guideData.DoneGuideID.Add(ManagerBase<XmlManager>.instance.GetConfigData<Guide_Config>(1).endId);   // kept at login
        ManagerBase<StrongholdManager>.instance.UnlockStronghold(1001);
        // The 3400 granted goes to the four upgrades of post 4; the later shortfall tip shows
        // nothing is left for the 500 purchase.
        ManagerBase<PropManager>.instance.Add(Enum_Prop.Coin, 3400);
        Play.Do("wait 1", "tap GameRoot/1001", "wait 1");
        ClickPost(4);
        for (int i = 0; i < 4; i++) Play.Do("click " + Operate + "btn_zhaoMu", "wait 1");
        Play.Do("click " + Operate + "btn_select", "wait 1");
        const string list = "UIStrongLegendPanel/ScrollView_legend/Viewport/trs_legend/";
        // Two children: the list holds two legend entries, and the second is the one named in the
        // asserts below.
        Assert.Equal(2, StandIn.Commands.Find(list).transform.childCount);
        const string huanghelou = list + "ItemLegend(Clone)#2/";
        Assert.Equal("黄鹤楼", Text(huanghelou + "text_name"));

        Play.Do("click " + huanghelou + "img_icon", "wait 1");
        Assert.Equal("天下江山第一楼", Text("UITuzhiPanel/trs_main/img_bg/text_bottominfo"));
        Play.Do("click UITuzhiPanel/trs_main/img_bg/btn_close", "wait 2");

        Play.Do("click " + huanghelou + "btn_select", "wait 1");   // 500 coin, none yet
        Assert.Equal("铜币不足!", Text("UITipPanel/0/text_tip"));
        ManagerBase<PropManager>.instance.Add(Enum_Prop.Coin, 500);
        int coin = Coin, power = ManagerBase<RoleManager>.instance.role.roleOperateData.buildingsZhanLiSum;
        Play.Do("click " + huanghelou + "btn_select", "wait 1");
        Assert.Equal(coin - 500, Coin);
        Assert.Equal(power + 15, ManagerBase<RoleManager>.instance.role.roleOperateData.buildingsZhanLiSum);   // three legend posts at level 0
        Assert.NotNull(GameObject.Find("GameRoot/1001").GetComponent<GameDynamicDepth>());
        // After a purchase, the panel's trs_main is no longer shown.
        Assert.False(Play.Active("UIStrongLegendPanel/trs_main"));
        Assert.Equal(new[] { 1000, 1500, 1600 }, ManagerBase<RoleManager>.instance.role.strongLegendData.dict_strongLegend["1001"].listConfig);
        Assert.Contains("\"legendBuildID\":1301", File.ReadAllText(Path.Combine(data, "LocalData.txt")));
        Play.Do("tap GameRoot/1000", "wait 1", "click " + Operate + "btn_nextBld", "wait 1");   // the legend stands past the fog's edge
        Assert.True(Play.Active(Operate + "trs_legends/1000/btn_diZi"));

        // Restarts on the same folder and waits until GameRoot/1001 has GameDynamicDepth again,
        // with legendBuildID 1301 read back from the save.
        Play.Start(data, () => GameObject.Find("GameRoot/1001")?.GetComponent<GameDynamicDepth>() != null, "isExecuteGuide=false");   // kept: the map puts it up again
        Assert.Equal(1301, ManagerBase<RoleManager>.instance.role.strongLegendData.dict_strongLegend["1001"].legendBuildID);
    }

    /// <summary>
    /// F2 opens one blueprint's detail, which its close button hides. F3 gives the home building
    /// its legend posts, which the operate screen shows under trs_legends and the save records as
    /// 1301.
    /// </summary>
    [Fact]
    public void J9_KeyF2ShowsOneBlueprintDetailAndF3GivesTheHomeBuildingItsLegendPosts()
    {
        string data = StartOnMap();
        Play.Do("key F2", "wait 1");
        Assert.Equal("大雁塔", Text("UIDrawingDetailPanel/trs_full/Center/text_name"));
        Play.Do("click UIDrawingDetailPanel/trs_full/Center/btn_close", "wait 1");
        Assert.False(Play.Active("UIDrawingDetailPanel/trs_full"));

        Play.Do("key F3", "wait 1", "tap GameRoot/1000", "wait 1");
        Assert.True(Play.Active(Operate + "trs_legends/1500/btn_diZi"));
        Assert.Contains("\"legendBuildID\":1301", File.ReadAllText(Path.Combine(data, "LocalData.txt")));
    }
}
