using System.IO;
using HotFix_Project;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MapTests
{
    const string Operate = "UIOperatePanel/Bottom/";

    /// <summary>Starts a new player into Flow_main with the tutorial off and the map built.</summary>
    static string StartOnMap()
    {
        string data = Play.NewData();
        Play.Start(data, () => Play.Active("UIMainPanel/Bottom/btn_task") && GameObject.Find("GameRoot/1000") != null, "isExecuteGuide=false");
        Play.Do("wait 3");   // the fog has grown to its size
        return data;
    }

    static string Text(string path) => StandIn.Commands.Find(path).GetComponent<Text>().text;
    static int Coin => ManagerBase<PropManager>.instance.GetPropCount(Enum_Prop.Coin);
    static RoleOperateData Operated => ManagerBase<RoleManager>.instance.role.roleOperateData;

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

    [Fact]
    public void J7_ABuildingOutsideTheFogCannotBeTapped()
    {
        StartOnMap();
        // power 0: the fog's radius is 18 units x 1.0 / 2 = 9; 白虎堂 (-8,5) lies 9.4 from the centre
        Play.Do("tap GameRoot/1002", "wait 1");
        Assert.False(Play.Active("UIWatchPanel") || Play.Active("UIContinuousBattlePanel") || Play.Active(Operate + "btn_return"));
    }

    [Fact]
    public void J7_RecruitTakesTheCoinRaisesPowerAndTaskAndIsSaved()
    {
        string data = StartOnMap();
        Play.Do("tap GameRoot/1000", "wait 1");

        Play.Do("click " + Operate + "btn_zhaoMu", "wait 1");   // no coin yet
        Assert.Equal("铜币不足!", Text("UITipPanel/0/text_tip"));
        Assert.Equal("0", Text(Operate + "text_buildingDiZi"));

        ManagerBase<PropManager>.instance.Add(Enum_Prop.Coin, 500);
        long power = Operated.ComputeRoleZhanLi();
        Play.Do("wait 1", "click " + Operate + "btn_zhaoMu");
        Assert.Equal(480, Coin);
        Play.Do("wait 1");
        Assert.True(Operated.ComputeRoleZhanLi() > power);
        Assert.Equal("1", Text(Operate + "text_buildingDiZi"));
        Assert.Equal("40", Text(Operate + "btn_zhaoMu/text_zhaomuCoin"));
        Assert.Single(ManagerBase<GameManager>.instance._transportAis[1000].DiscipleControllers);
        Assert.Equal(1, Operated.dictBulidingID_Operate["1000"].buildingDiZi);
        Assert.Contains("\"buildingDiZi\":1", File.ReadAllText(Path.Combine(data, "LocalData.txt")));

        Play.Do("click " + Operate + "btn_return", "wait 1");
        Assert.Equal("1/3", Text("UIMainPanel/Bottom/btn_task/text_taskpro"));
    }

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
        Assert.NotNull(GameObject.Find("GameRoot/1000").GetComponent<GameDynamicDepth>());
        Assert.Contains("\"legendBuildID\":1301", File.ReadAllText(Path.Combine(data, "LocalData.txt")));
    }
}
