// The Unity player's part, and nothing of the game's logic: the scene objects that the game finds by
// name, the UIRoot component with its inspector settings, then the frame loop driven by typed lines.
//   dotnet run --project host [--data <persistent folder>] [--scene <start scene>] [field=value ...]   (e.g. isLocal=false)
using System;
using System.IO;
using System.Reflection;
using UnityEngine;

public static class Host
{
    /// <summary>Builds the start scene with UIRoot's inspector settings (overridable as "field=value").</summary>
    public static UIRoot Start(string persistentDataPath, params string[] settings)
    {
        StandIn.Player.Reset();
        Application.persistentDataPath = persistentDataPath;
        Directory.CreateDirectory(persistentDataPath);
        PlayerPrefs.SetString("IP", "127.0.0.1");   // the GM tool and the game server run on this machine
        PlayerPrefs.SetString("ServerIP", "127.0.0.1");
        PlayerPrefs.SetInt("ServerPort", 7777);

        var gameRoot = new GameObject("GameRoot");
        var mainCamera = new GameObject("MainCamera", typeof(Camera), typeof(AudioListener)) { tag = "MainCamera" };
        mainCamera.transform.position = new Vector3(0, 0, -10);
        var uiRoot = new GameObject("UIRoot", typeof(RectTransform), typeof(Canvas));
        var uiCamera = new GameObject("UICamera", typeof(Camera));
        uiCamera.transform.SetParent(uiRoot.transform, false);
        uiRoot.SetActive(false);   // settings are made before Awake, as the inspector's are
        UIRoot root = uiRoot.AddComponent<UIRoot>();
        root.enum_scripts = UIRoot.Enum_scripts.unity;
        root.useAssetBundle = true;
        root.isLocal = true;
        root.cehuaXML = true;
        root.isDebug = true;
        root.serVersion = "10000";
        foreach (string s in settings)
        {
            string[] kv = s.Split('=', 2);
            FieldInfo f = typeof(UIRoot).GetField(kv[0]) ?? throw new ArgumentException("UIRoot has no setting " + kv[0]);
            f.SetValue(root, f.FieldType.IsEnum ? Enum.Parse(f.FieldType, kv[1]) : Convert.ChangeType(kv[1], f.FieldType));
        }
        uiRoot.SetActive(true);
        return root;
    }

    public static void Main(string[] args)
    {
        string data = Path.Combine(Directory.GetCurrentDirectory(), "run", "persistent");
        var settings = new System.Collections.Generic.List<string>();
        string scene = null;   // the scene the player starts in (default "Main")
        for (int i = 0; i < args.Length; i++)
            if (args[i] == "--data") data = Path.GetFullPath(args[++i]);
            else if (args[i] == "--scene") scene = args[++i];
            else settings.Add(args[i]);
        StandIn.GmTool.Start(6060);
        StandIn.GameServer.Start(7777);
        Start(data, settings.ToArray());
        if (scene != null) UnityEngine.SceneManagement.SceneManager.SetStartScene(scene);
        StandIn.Player.Run(1);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            StandIn.Commands.Run(line);
        }
        StandIn.Player.Quit();   // the player leaves the game: the game saves as it does when sent to the background
        StandIn.Commands.Stop();
    }
}
