/*
 * Checks start-up in isolation. Each test starts the game in a fresh data folder and then inspects
 * managers, saved files or PlayerPrefs. Private XmlManager fields are read by reflection to prove
 * that every listed table loaded rows. Table parsing, a missing bundle, the saved start time and
 * task progress filtering are each tested on their own.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using HotFix_Project;
using Xunit;

public class StartTests
{
    [Fact]
    public void J1_StartLoadsTablesOpensLoginAndSavesTheNewAccount()
    {
        string data = Play.NewData();
        // Waits until LocalData.txt holds an account, which happens only once login has saved it.
        Play.Start(data, () => File.Exists(Path.Combine(data, "LocalData.txt")) && File.ReadAllText(Path.Combine(data, "LocalData.txt")).Contains("userName"));

        var xml = ManagerBase<XmlManager>.instance;
        // filesToRead lists the table names. configDic is keyed by each table's Type in
        // HotFix_Project, and each value is that table's rows.
        var files = (string[])typeof(XmlManager).GetField("filesToRead", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(xml);
        var tables = (IDictionary)typeof(XmlManager).GetField("configDic", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(xml);
        foreach (string name in files)
        {
            Type t = typeof(XmlManager).Assembly.GetType("HotFix_Project." + name);
            Assert.True(((IDictionary)tables[t]).Count > 0, name + " has no rows");
        }
        CtrlBase login = ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UILoginPanel);
        Assert.NotNull(login.go);
        LocalData saved = LitJson.JsonMapper.ToObject<LocalData>(File.ReadAllText(Path.Combine(data, "LocalData.txt")));
        Assert.Equal(saved.lastUserName, ManagerBase<RoleManager>.instance.role.userName);
        Assert.Contains(saved.lastUserName, saved.dictRole.Keys);
    }

    [Fact]
    public void J1_ATableRowWithAnExtraTrailingTabStillLoads()
    {
        Play.Start(Play.NewData(), () => Play.Active("UIMainPanel/Bottom/btn_task"), "isExecuteGuide=false");
        string[] lines = File.ReadAllText(Path.Combine(UnityEngine.Application.streamingAssetsPath, "CEHUA/Config/Const_Config.txt")).Split('\n');
        lines[3] += "\t";   // one field more than the header
        TextConverter.GetOneConfig("Const_Config", string.Join("\n", lines), out var rows, out _);
        // The row count must match the loaded table, so the extra trailing field neither drops the
        // row nor splits it.
        Assert.Equal(ManagerBase<XmlManager>.instance.GetConfigList<Const_Config>().Count, rows.Count);
    }

    [Fact]
    public void J1_AMissingBundleStillAnswersItsCallerAndFreesItsSlot()
    {
        Play.Start(Play.NewData(), () => Play.Active("UIMainPanel/Bottom/btn_task"), "isExecuteGuide=false");
        var down = ManagerBase<DownLoadManager>.instance;
        object[] answer = null;
        // For a missing bundle the callback must still fire with null, and the downloader must end
        // idle so its slot is free again.
        down.AddDown("itemMissing", Enum_abType.Item, objs => answer = objs);
        Assert.True(Play.Until(() => answer != null && !down.isDownloading(), 2));
        Assert.Null(answer[0]);
    }

    [Fact]
    public void J1_StartTimeIsSavedAsUnixTimeOutsideUtc()
    {
        // A non-UTC zone is set and the cache cleared so that local time differs from UTC; the old
        // value comes back in finally.
        string zone = Environment.GetEnvironmentVariable("TZ");
        Environment.SetEnvironmentVariable("TZ", "Asia/Shanghai");
        TimeZoneInfo.ClearCachedData();
        try
        {
            Play.Start(Play.NewData(), () => UnityEngine.PlayerPrefs.HasKey("gamestart"));
            long saved = long.Parse(UnityEngine.PlayerPrefs.GetString("gamestart"));
            Assert.InRange(DateTimeOffset.UtcNow.ToUnixTimeSeconds() - saved, -1, 60);   // rounded to the nearest second
        }
        finally
        {
            Environment.SetEnvironmentVariable("TZ", zone);
            TimeZoneInfo.ClearCachedData();
        }
    }

    [Fact]
    public void TaskProgressCountsOnlyForTheCurrentTasksRequireType()
    {
        Play.Start(Play.NewData(), () => Play.Active("UIMainPanel/Bottom/btn_task"), "isExecuteGuide=false");
        TaskDataItem task = ManagerBase<TaskManager>.instance.GetCurrentTask();
        int counted = 0;
        task.OnTaskDataChanged += t => counted++;
        // requireType + 1 is a different type, so it must not fire the change event.
        ManagerBase<TaskManager>.instance.AddCurrentTaskProgress(task.requireType + 1, 1);
        Assert.Equal(0, counted);
        ManagerBase<TaskManager>.instance.AddCurrentTaskProgress(task.requireType, 1);
        Assert.Equal(1, counted);
    }
}
