/*
 * Tests the version and update flow that runs before the game proper. With isLocal=false, the game
 * copies the shipped bundles into the data folder and compares versions with a server folder
 * inside that data folder. Depending on the result, it starts, asks to download an update, or
 * stops for a full reinstall. Started links a UIRoot to the running game and to a saved account.
 * The hot-fix test checks which assembly and bindings the app domain holds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using HotFix_Project;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UpdateTests
{
    /// <summary>
    /// Where copied and downloaded bundles end up, relative to the data folder.
    /// </summary>
    const string Bundles = "StreamingAssets/AB/Android/";
    const string Login = "assets/hotupdateresources/prefab/uipanel/uiloginpanel";

    static string Text(string path) => StandIn.Commands.Find(path)?.GetComponent<Text>()?.text;

    /// <summary>The game has started from this UIRoot and logged in (the account saved).</summary>
    static bool Started(UIRoot root, string data)
    {
        string local = Path.Combine(data, "LocalData.txt");
        // Comparing against GameRoot.uiroot tells this start apart from an earlier one in the same
        // process.
        return GameRoot.uiroot == root && File.Exists(local) && File.ReadAllText(local).Contains("userName");
    }

    [Fact]
    public void J2_FirstRunCopiesTheBundlesWithProgressThenStartsTheGame()
    {
        string data = Play.NewData();
        var tips = new HashSet<string>();
        Play.Start(data, () =>
        {
            // The tip text is collected on every frame so that progress messages which show only
            // briefly can still be asserted.
            tips.Add(Text("UIVersionPanel/image_tip/text_tip"));
            return Started(UIRoot.uiRootInstance, data);
        }, "isLocal=false");

        string[] files = File.ReadAllLines(Path.Combine(Application.streamingAssetsPath, "AB/Android/files.txt"));
        Assert.Contains("1/4", tips);
        Assert.Contains("4/4", tips);
        Assert.Contains("加载本地资源:1/" + files.Length, tips);
        // Each bundle file name is the first comma field of its files.txt line plus ".ab". These
        // files and the four index files must match the shipped copies byte for byte.
        foreach (string name in new[] { "files.txt", "version.txt", "Android", "Android.manifest" }.Concat(files.Select(l => l.Split(',')[0] + ".ab")))
            Assert.Equal(File.ReadAllBytes(Path.Combine(Application.streamingAssetsPath, "AB/Android", name)), File.ReadAllBytes(Path.Combine(data, Bundles, name)));
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerPrefs_firstLogin"));
    }

    [Fact]
    public void J2_LowerInstallNumberConfirmDownloadsOnlyNewAndChangedBundlesThenStartsTheGame()
    {
        string data = Play.NewData();
        string server = Path.Combine(data, "Server/10001/" + Bundles);
        Directory.CreateDirectory(Path.Combine(server, "assets/hotupdateresources/texture"));
        Directory.CreateDirectory(Path.Combine(server, "assets/hotupdateresources/prefab/uipanel"));
        // The server holds only what differs: a changed login panel, a new bundle and the manifest.
        string shipped = Path.Combine(Application.streamingAssetsPath, "AB/Android/");
        // The server list changes the login panel's second field and adds one new entry, so only
        // those two bundles differ from the shipped list.
        File.WriteAllLines(Path.Combine(server, "files.txt"), File.ReadAllLines(shipped + "files.txt")
            .Select(l => l.StartsWith(Login + ",") ? Login + ",1," + l.Split(',')[2] : l)
            .Append("assets/hotupdateresources/texture/update_new,7,16"));
        File.WriteAllText(Path.Combine(server, Login + ".ab"), File.ReadAllText(shipped + Login + ".ab") + "# 10001\n");
        File.WriteAllText(Path.Combine(server, "assets/hotupdateresources/texture/update_new.ab"), "texture update_new\n");
        File.WriteAllText(Path.Combine(server, "Android"), "manifest\n# 10001\n");

        // serVersion=10001 against the installed 10000 brings up the update prompt.
        UIRoot root = Play.Start(data, () => Play.Active("UIVersionPanel/image_update/btn_confirm"), "isLocal=false", "serVersion=10001");
        Assert.Equal("版本需要更新\n10000->10001", Text("UIVersionPanel/image_update/text_update"));
        Play.Do("click UIVersionPanel/image_update/btn_confirm");

        Assert.True(Play.Until(() => Started(root, data)));
        foreach (string name in new[] { Login + ".ab", "assets/hotupdateresources/texture/update_new.ab", "Android" })
            Assert.Equal(File.ReadAllText(Path.Combine(server, name)), File.ReadAllText(Path.Combine(data, Bundles, name)));

        // The next launch finds the update recorded and starts without asking again.
        root = Play.Start(data, () => true, "isLocal=false", "serVersion=10001");
        Assert.True(Play.Until(() => Play.Active("UIVersionPanel/image_update/btn_confirm") || Started(root, data)));
        Assert.True(Started(root, data));
    }

    [Fact]
    public void J2_LowerMajorVersionStopsWithTheDownloadAgainMessage()
    {
        string data = Play.NewData();
        // The game stops at the reinstall tip. Two more seconds later GameRoot.uiroot is still not
        // this root, so the game never started.
        UIRoot root = Play.Start(data, () => Text("UIVersionPanel/image_tip/text_tip") == "大版本更新 重新下载游戏", "isLocal=false", "serVersion=20000");
        StandIn.Player.Run(2);

        Assert.NotSame(root, GameRoot.uiroot);
        Assert.Equal("大版本更新 重新下载游戏", Text("UIVersionPanel/image_tip/text_tip"));
        Assert.False(Play.Active("UIVersionPanel/image_update"));
    }

    [Fact]
    public void J3_HotFixModeLoadsTheAssemblyFromStreamingAssetsOrItsBundleAndInvokesGameStart()
    {
        string data = Play.NewData();
        UIRoot root = Play.Start(data, () => Started(UIRoot.uiRootInstance, data), "enum_scripts=hotfix");

        // Only the game assembly is in the app domain, and exactly three bindings are recorded, in
        // this order.
        Assert.Equal(typeof(GameRoot).Assembly, Assert.Single(root.appdomain.LoadedAssemblies));
        Assert.Equal(new[] { "LitJson.JsonMapper", "ManualBinding_UnityEngine_GameObject", "CLRBindings" }, root.appdomain.Bindings);

        data = Play.NewData();   // isLocal off: the dll comes from the hot-fix bundle that the first run copied
        root = Play.Start(data, () => Play.Active("UIMainPanel"), "enum_scripts=hotfix", "isLocal=false");
        Assert.Equal(typeof(GameRoot).Assembly, Assert.Single(root.appdomain.LoadedAssemblies));
        Assert.True(File.Exists(Path.Combine(data, Bundles, "assets/hotupdateresources/dll/hotfix_project.ab")));
    }
}
