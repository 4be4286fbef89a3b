/*
 * Starts the game. Awake sets the frame rate, logging and a 640×1136 reference scale. The Start
 * coroutine then either loads game logic right away or, when asset bundles are enabled, shows a
 * version panel from a bundle, copies packaged files into persistentDataPath on first launch,
 * compares version numbers and CRC lists with a server copy, and downloads changed bundles one at
 * a time. Each successful path ends in LoadHotFixAssembly, which either loads the hotfix DLL into
 * an ILRuntime AppDomain, registers bindings, adaptors and delegate converters, and calls
 * GameStart through the interpreter, or calls the compiled GameStart directly. The steps share the
 * CRC dictionaries, the tip widgets and the manifest bundle, so they run in a fixed chain: Start,
 * CheckUpdate, CheckVersion, GetServerCrc, CheckCrc, DownLoadAB, LoadHotFixAssembly,
 * DelayGameStart. Static helpers for reading text, checking reachability and copying folders
 * follow, then a small class with two fields and three logging methods.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.Networking;
using UnityEngine.UI;
using ILRuntime.Runtime.Enviorment;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using ILRuntimeDemo;
using ILRuntime.Mono.Cecil.Cil;
using ILRuntime.Runtime.Intepreter;
using JetBrains.Annotations;
/// <summary>
/// Lives on the root UI object and is kept alive across scene loads; Start publishes it through
/// uiRootInstance so other code can reach the appdomain and the scale fields.
/// </summary>
public class UIRoot : MonoBehaviour
{
    public int battleProtectTime = 60;  //对战保护的时间
    /// <summary>
    /// Read nowhere in this class.
    /// </summary>
    public bool isTestScene;    //开启测试场景
    /// <summary>
    /// Awake copies this into Debug.unityLogger.logEnabled, so false silences every Debug.Log and
    /// LogError call below, including the copy and download error messages.
    /// </summary>
    public bool isDebug = false;        //开启debug
    public bool isExecuteGuide = true;  //是否执行新手引导流程
    /// <summary>
    /// Applied once in Awake as Application.targetFrameRate; changing it after Awake has no effect
    /// here.
    /// </summary>
    public int FPS = 30;
    /// <summary>
    /// Must be a plain integer string, because CheckVersion runs int.Parse on it; it also names the
    /// folder that GetServerCrc and DownLoadAB fetch from, and becomes the new contents of
    /// version.txt after a successful update.
    /// </summary>
    public string serVersion;
    /// <summary>
    /// Together with useAssetBundle, it decides whether Start skips the whole update flow, and
    /// whether LoadHotFixAssembly reads the raw DLL from streamingAssets or the bundled copy from
    /// persistentDataPath.
    /// </summary>
    public bool isLocal; //是否为本地模式

    /// <summary>
    /// Chooses between running the game through the ILRuntime interpreter (hotfix) and calling the
    /// compiled HotFix_Project.GameRoot directly (unity).
    /// </summary>
    public Enum_scripts enum_scripts;
    public bool useAssetBundle = false;  //是否使用assetbundle
    public bool cehuaXML;   //配置表策划，生成XML格式
    public enum Enum_scripts
    {
        unity,  //都是unity内部的脚本
        hotfix  //使用热更dll中的脚本
    }

    /// <summary>
    /// PlayerPrefs key set to 1 only after the first-launch copy loop finishes; if that copy is
    /// interrupted, the flag stays unset and the next launch copies everything again.
    /// </summary>
    private const string PlayerPrefs_firstLogin = "PlayerPrefs_firstLogin";//首次登录

    private Text text_tip;
    private Image img_tip;
    private Image img_update;
    #region 热更ab更新
    public string platForm;
    /// <summary>
    /// The manifest bundle, loaded in Start and kept open so DownAB can query dependencies;
    /// DelayGameStart unloads it before the game begins.
    /// </summary>
    private AssetBundle manAB;       //在此脚本中反复被使用
    private AssetBundleManifest manifest;
    /// <summary>
    /// Loads every dependency of abName from abPath, depth first, before the bundle itself, so that
    /// assets referencing other bundles resolve when loaded; the returned AssetBundle objects are
    /// not kept.
    /// </summary>
    private void DownAB(string abPath, string abName)
    {
        // Needs manifest to be loaded first, which Start does right before the first call.
        string[] dependencies = manifest.GetAllDependencies(abName);
        for (int i = 0; i < dependencies.Length; i++)
        {
            DownAB(abPath, dependencies[i]);
        }

        // The version panel bundle is not loaded here because Start loads it itself on the next
        // line to get the prefab, and Unity does not load the same bundle twice at once.
        if (!abName.Contains("uiversionpanel"))
            AssetBundle.LoadFromFile(abPath + abName);
    }
    #endregion


    #region 适配
    /// <summary>
    /// Hidden in the Inspector because Awake overwrites these values from the real screen size at
    /// every launch.
    /// </summary>
    [HideInInspector]
    public float showWidth;     //屏幕等比例后相当于640时的宽度
    [HideInInspector]
    public float showHeight;    //屏幕等比例后相当于1136时的高度
    [HideInInspector]
    public float showWidthScale;//为使应用框架达到相同效果的长宽缩放比例
    [HideInInspector]
    public float showHeightScale;

    /// <summary>
    /// Works out how large the real screen is when scaled to fit the 640×1136 reference. The side
    /// that matches the reference aspect stays at its reference value with scale 1, and the other
    /// side stretches.
    /// </summary>
    void Awake()
    {
        Application.targetFrameRate = FPS;       //限制帧率
        Debug.unityLogger.logEnabled = isDebug;

        float width = Screen.width, height = Screen.height;
        float screenScale = width / height;             //实际屏幕的比例
        float standardWidth = 640, standardHeight = 1136;
        float targetScale = standardWidth / standardHeight;  //目标640*1136等比例
        // Example: 1080×1800 has ratio 0.6, at least 640/1136 ≈ 0.563, so width stays 640 and
        // height becomes 640/1080×1800 ≈ 1066.7 with showHeightScale ≈ 0.939. For 1080×1920, the
        // ratio 0.5625 is lower, so height stays 1136 and width becomes 1136/1920×1080 = 639 with
        // showWidthScale ≈ 0.998.
        if (screenScale >= targetScale)      //代表是等比例长
        {
            showWidth = standardWidth;
            showHeight = (standardWidth / width) * height;
            showWidthScale = 1;
            showHeightScale = showHeight / standardHeight;
        }
        else
        {
            showWidth = (standardHeight / height) * width;
            showHeight = standardHeight;
            showWidthScale = showWidth / standardWidth;
            showHeightScale = 1;
        }
        //在进入游戏时，激活GM模式
        PlayerPrefs.SetInt("GM", 1);
    }
    #endregion

    #region ILRuntime
    /// <summary>
    /// Created in LoadHotFixAssembly only when enum_scripts is hotfix; InitializeILRuntime,
    /// OnHotFixLoaded and DelayGameStart all dereference it, so they must not run before it is
    /// assigned.
    /// </summary>
    public ILRuntime.Runtime.Enviorment.AppDomain appdomain;
    /// <summary>
    /// Keeps the stream that the DLL bytes were handed to AppDomain.LoadAssembly in, so it lives as
    /// long as this component rather than only inside LoadHotFixAssembly.
    /// </summary>
    System.IO.MemoryStream fs;
    System.IO.MemoryStream p;
    #endregion

    /// <summary>
    /// Assigned at the top of Start, not in Awake, so other objects' Awake calls still see null.
    /// </summary>
    public static UIRoot uiRootInstance { get; set; }

    /// <summary>
    /// Runs as a coroutine so the first-launch copy can wait on each UnityWebRequest without
    /// blocking the frame.
    /// </summary>
    IEnumerator Start()
    {
        uiRootInstance = this;
        // This object, GameRoot and MainCamera survive scene changes; GameObject.Find returns null
        // if either of the last two is missing or inactive, and DontDestroyOnLoad then receives
        // null.
        DontDestroyOnLoad(gameObject);
        GameObject go_gameRoot = GameObject.Find("GameRoot");
        GameObject go_camera = GameObject.Find("MainCamera");
        DontDestroyOnLoad(go_gameRoot);
        DontDestroyOnLoad(go_camera);

        // Fixed platform name; it is both the folder under AB/ and the file name of the manifest
        // bundle, as in ".../AB/Android/Android".
        platForm = "Android";

        // With bundles off or local mode on, the whole version and CRC flow is skipped. Past this
        // return, useAssetBundle is true and isLocal is false.
        if (!useAssetBundle  || isLocal)
        {
            StartCoroutine(LoadHotFixAssembly());
            yield break;
        }

        //目前还是需要通过资源包来做
        //Start接着执行检测，以及更新
        GameObject go_versionPanel = null;
        bool isReload = false;
        if (useAssetBundle)
        {
            //1 本地数据面板
            //persistentDataPath 用户数据路径地址
            //streamingAssetsPath 程序数据路径
            string oldVersionPanelPath = "";
            string oldPath = "";
            string pathWithoutPersistent = "assets/hotupdateresources/prefab/uipanel/uiversionpanel.ab";//面板的真是路径
            if (isLocal)
            {
                oldPath = Application.streamingAssetsPath + "/AB/" + platForm + "/";
                oldVersionPanelPath = oldPath + pathWithoutPersistent;
            }
            else
            {
                // A first launch reads bundles from streamingAssets, because the persistent copy
                // does not exist yet, and sets isReload so the copy step below runs.
                if (PlayerPrefs.HasKey(PlayerPrefs_firstLogin) && PlayerPrefs.GetInt(PlayerPrefs_firstLogin) == 1)
                {
                    Debug.Log("不是第一次登陆");
                    oldPath = Application.persistentDataPath + "/StreamingAssets/AB/" + platForm + "/";
                    oldVersionPanelPath = oldPath + pathWithoutPersistent;
                }
                else
                {
                    Debug.Log("是第一次登陆");
                    isReload = true;
                    oldPath = Application.streamingAssetsPath + "/AB/" + platForm + "/";
                    oldVersionPanelPath = oldPath + pathWithoutPersistent;
                }
            }
            // oldPath ends with a slash, so this opens the platform-named manifest bundle in that
            // folder, for example ".../AB/Android/Android".
            manAB = AssetBundle.LoadFromFile(oldPath + platForm);
            manifest = manAB.LoadAsset<AssetBundleManifest>("AssetBundleManifest");
            DownAB(oldPath, pathWithoutPersistent);
            // The panel's dependencies were loaded by DownAB just above, so the prefab's
            // references can resolve when it is instantiated.
            GameObject versionPanel = AssetBundle.LoadFromFile(oldVersionPanelPath).LoadAsset<GameObject>("UIVersionPanel");
            go_versionPanel = GameObject.Instantiate<GameObject>(versionPanel);
            // localPosition and localScale are reset after reparenting so the panel sits at the UI
            // root's origin at unit size, whatever the prefab's own transform held.
            go_versionPanel.transform.parent = GameObject.Find("UIRoot").transform;
            go_versionPanel.transform.localPosition = Vector3.zero;
            go_versionPanel.transform.localScale = Vector3.one;
            go_versionPanel.name = "UIVersionPanel";
            text_tip = go_versionPanel.transform.Find("image_tip/text_tip").GetComponent<Text>();
            img_tip = go_versionPanel.transform.Find("image_tip").GetComponent<Image>();

        }
        go_versionPanel.transform.Find("rImg_1").GetComponent<RawImage>().gameObject.SetActive(false);
        go_versionPanel.transform.Find("rImg_3").GetComponent<RawImage>().gameObject.SetActive(true);
        //2 第一次运行，持久化存储数据

        if (isReload)
        {
            // Copies go through UnityWebRequest rather than File because on Android
            // streamingAssets is inside the APK and cannot be read with File APIs.
            img_tip.gameObject.SetActive(true);
            List<string> listFiles = new List<string>();
            listFiles.Add("files.txt");
            listFiles.Add("version.txt");
            listFiles.Add(platForm);
            listFiles.Add(platForm + ".manifest");

            // Creating the platform folder first lets File.WriteAllBytes below succeed for the
            // four top-level files.
            string filePath = Application.persistentDataPath + "/StreamingAssets/AB/" + platForm;
            if (!Directory.Exists(filePath))
            {
                Directory.CreateDirectory(filePath);
            }
            for (int i = 0; i < listFiles.Count; i++)
            {
                string listFile = listFiles[i];
                UnityWebRequest www = new UnityWebRequest(Application.streamingAssetsPath + "/AB/" + platForm + "/" + listFile);
                DownloadHandlerBuffer dH = new DownloadHandlerBuffer();
                www.downloadHandler = dH;
                // Files are copied one at a time; a failed request is only logged and the loop
                // moves on to the next file.
                yield return www.SendWebRequest();
                if (www.isNetworkError || www.isHttpError)
                {
                    Debug.LogError("复制到本地文件出错" + listFile);
                }
                else
                {
                    // Progress reads "2/4" after the second of the four files.
                    text_tip.text = (i + 1) + "/" + listFiles.Count;

                    File.WriteAllBytes(filePath + "/" + listFile, www.downloadHandler.data);
                }
            }

            //从ab里去读物体
            //先读取files表格
            string filesPath =
            Application.persistentDataPath + "/StreamingAssets/AB/" + platForm + "/" + "files.txt";

            // Reads the files.txt that the loop above has just copied; each line has the form
            // name,crc,size, and only the name is used here to fetch "<name>.ab".
            List<string> listAbFiles = new List<string>(File.ReadAllLines(filesPath));
            for (int i = 0; i < listAbFiles.Count; i++)
            {
                string[] strArr = listAbFiles[i].Split(',');
                string abNeedPath = strArr[0];
                UnityWebRequest www = new UnityWebRequest(Application.streamingAssetsPath + "/AB/" + platForm + "/" + abNeedPath + ".ab");
                DownloadHandlerBuffer dH = new DownloadHandlerBuffer();
                www.downloadHandler = dH;
                yield return www.SendWebRequest();
                if (www.isNetworkError || www.isHttpError)
                {
                    Debug.LogError("复制到本地文件出错" + abNeedPath);
                }
                else
                {
                    text_tip.text = "加载本地资源:" + (i + 1) + "/" + listAbFiles.Count;
                    // For "assets/files/background_main", subPath is "assets/files", and the
                    // bundle is written to ".../AB/Android/assets/files/background_main.ab". A
                    // name without any '/' makes LastIndexOf return -1, and Substring then throws.
                    string subPath = abNeedPath.Substring(0, abNeedPath.LastIndexOf('/'));

                    string path = Application.persistentDataPath + "/StreamingAssets/AB/" + platForm + "/" + subPath;
                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }
                    File.WriteAllBytes(Application.persistentDataPath + "/StreamingAssets/AB/" + platForm + "/" + abNeedPath + ".ab",
                        www.downloadHandler.data);
                }
            }
            isReload = false;//复制完成

            PlayerPrefs.SetInt(PlayerPrefs_firstLogin, 1);
        }

        // Looks up the panel widgets again and, for the first time, img_update, which CheckVersion
        // needs for the update dialog.
        text_tip = go_versionPanel.transform.Find("image_tip/text_tip").GetComponent<Text>();
        img_tip = go_versionPanel.transform.Find("image_tip").GetComponent<Image>();
        img_update = go_versionPanel.transform.Find("image_update").GetComponent<Image>();

        //提示游戏正常中
        text_tip.text = "网络连接正常";
        //3 本地版本文件
        if (isLocal)
        {
            text_tip.text = "id:单机游戏无需更新";
            StartCoroutine(LoadHotFixAssembly());
        }
        else
        {
            CheckUpdate();
        }

        yield return null;
    }


    #region 检查更新
    /// <summary>
    /// Reads version.txt from persistentDataPath, which exists by now because of the first-launch
    /// copy or an earlier update, and passes it with serVersion to CheckVersion. File.ReadAllText
    /// throws if the file is missing.
    /// </summary>
    void CheckUpdate()
    {

        if (useAssetBundle)
        {
            //4 存在本地下载文件需要获取versionpath
            string versionPath = Application.persistentDataPath +
                                 "/StreamingAssets/AB/" + platForm + "/version.txt";


            #region 获取本地版本对比服务器版本

            Debug.Log("versionPath:" + versionPath);

            string localtxtVersion = File.ReadAllText(versionPath);

            text_tip.text = "版本号比对ing";
            Debug.Log("本地版本号:" + localtxtVersion);
            Debug.Log("服务器版本号:" + serVersion);
            CheckVersion(localtxtVersion, serVersion);

            #endregion
        }
        else
        {
            text_tip.text = "不检测AB版本,直接进入游戏";
            Debug.Log("不检测AB版本,直接进入游戏");
            StartCoroutine(LoadHotFixAssembly());
        }
    }

    /// <summary>
    /// Splits each version number into major = n / 10000 and minor = n % 10000. For local "10002"
    /// and server "10005", both majors are 1 and 2 &lt; 5, so the update dialog opens. Equal
    /// numbers fall through to loading the game, and a non-numeric string makes int.Parse throw.
    /// </summary>
    void CheckVersion(string localVersion, string serVersion)
    {
        int localMajor = int.Parse(localVersion) / 10000;
        int localMinor = int.Parse(localVersion) % 10000;

        int serMajor = int.Parse(serVersion) / 10000;
        int serMinor = int.Parse(serVersion) % 10000;

        if (localMajor < serMajor)
        {
            // A major mismatch only changes the tip text; nothing else is started from this
            // branch.
            text_tip.text = "大版本更新 重新下载游戏";
        }
        else if (localMinor < serMinor)
        {
            img_tip.gameObject.SetActive(false);
            img_update.gameObject.SetActive(true);
            //弹出小版本更新框
            img_update.transform.localScale = Vector3.zero;
            // The dialog starts at scale zero and DOTween grows it to full size over 0.2 seconds.
            img_update.transform.DOScale(Vector3.one, 0.2f);
            img_update.transform.Find("text_update").GetComponent<Text>().text = "版本需要更新\n" + localVersion + "->" + serVersion;
            Button btn_confirm = img_update.transform.Find("btn_confirm").GetComponent<Button>();
            Button btn_cancel = img_update.transform.Find("btn_cancel").GetComponent<Button>();

            btn_confirm.onClick.AddListener(() =>
            {
                //从服务器下载对应版本的更新文件
                Debug.Log("yes");
                img_update.gameObject.SetActive(false);
                img_tip.gameObject.SetActive(true);
                //下载服务器的files表
                text_tip.text = "比对CRC,功能暂时注销,后续待优化";
                string localCrcPath = Application.persistentDataPath +
                                         "/StreamingAssets/AB/" + platForm + "/files.txt";
                string serCrcPath = "file:///" + Application.persistentDataPath +
                                         "/Server/" + serVersion + "/StreamingAssets/AB/" + platForm + "/files.txt";
                StartCoroutine(GetServerCrc(localCrcPath, serCrcPath));
            });
            btn_cancel.onClick.AddListener(() =>
            {
                //退出游戏
                Debug.Log("no");
                // Cancel only logs; nothing continues from this branch.
                Debug.Log("此处退出游戏");
            });
        }
        else
        {
            img_tip.gameObject.SetActive(true);
            text_tip.text = "Loading...";
            StartCoroutine(LoadHotFixAssembly());
        }
    }

    /// <summary>
    /// Fetches the server CRC list and hands both lists to CheckCrc. On a request error or an
    /// unfinished download, the flow stops after a log line or tip text, and the game is not
    /// started.
    /// </summary>
    IEnumerator GetServerCrc(string localCrcPath, string serCrcPath)
    {
        Debug.Log(serCrcPath);

        //无论是拉服务器还是本地,都加载streamAsset版本
        UnityWebRequest req = UnityWebRequest.Get(serCrcPath);
        // UnityWebRequest timeout is in seconds, so the request aborts after 10 seconds.
        req.timeout = 10;            //超时处理
        yield return req.SendWebRequest();
        if (req.isHttpError || req.isNetworkError)
        {
            Debug.Log(req.error);
        }
        else
        {
            DownloadHandler dH = req.downloadHandler;
            if (dH.isDone)
            {
                text_tip.text = "crc比对ing";
                string[] arrLocalCrc = File.ReadAllLines(localCrcPath);
                // Split on '\n' keeps any '\r' from CRLF files; it ends up only in the last field
                // (size), so the crc comparison is not affected.
                string[] arrSerCrc = dH.text.Split('\n');//网络返回的文本文件 非ab

                CheckCrc(arrLocalCrc, arrSerCrc);
            }
            else
            {
                text_tip.text = "获取最新crc文件失败";
            }
        }
    }

    /// <summary>
    /// One parsed line of files.txt: the bundle path without ".ab", its CRC and its size, all kept
    /// as strings.
    /// </summary>
    public class CrcInfo
    {
        public string abName;
        public string crc;
        public string size;

        public CrcInfo(string _abName, string _crc, string _size)
        {
            this.abName = _abName;
            this.crc = _crc;
            this.size = _size;
        }
    }
    /// <summary>
    /// Both maps are keyed by bundle path. DownLoadAB updates dict_localCrc as downloads succeed
    /// and writes it back as the new files.txt, so these must persist between CheckCrc and the end
    /// of the download chain.
    /// </summary>
    Dictionary<string, CrcInfo> dict_localCrc = new Dictionary<string, CrcInfo>();
    Dictionary<string, CrcInfo> dict_serCrc = new Dictionary<string, CrcInfo>();
    /// <summary>
    /// Builds both maps and collects every server bundle that is absent locally or has a different
    /// CRC string, then starts the download chain. Local-only bundles are kept and never deleted.
    /// </summary>
    void CheckCrc(string[] arrLocalCrc, string[] arrSerCrc)
    {
        // Clearing first prevents Dictionary.Add from throwing on keys left over from an earlier
        // call.
        dict_localCrc.Clear();
        dict_serCrc.Clear();

        string crcStr = string.Empty;//每行字符串的缓存
                                     //格式处理 assets/files/background_main,0011,2233
        string[] arrCacheLocalCrc = null;
        CrcInfo crcInfo = null;//记录对应ab文件的具体数据


        //将本地文件内容加入到本地键值对中
        for (int i = 0; i < arrLocalCrc.Length; i++)
        {
            crcStr = arrLocalCrc[i];
            // Skips blank lines, such as the empty element that Split produces when the server
            // text ends with '\n'.
            if (string.IsNullOrEmpty(crcStr) || crcStr == "")
            {
                continue;
            }
            arrCacheLocalCrc = crcStr.Split(',');
            // A non-empty line with fewer than two commas makes indexing [2] throw
            // IndexOutOfRangeException and aborts the whole check.
            crcInfo = new CrcInfo(arrCacheLocalCrc[0], arrCacheLocalCrc[1], arrCacheLocalCrc[2]);
            // Add throws ArgumentException if the same bundle path appears twice in one list.
            dict_localCrc.Add(arrCacheLocalCrc[0], crcInfo);//文件路径地址 保证唯一性
        }
        string[] arrCacheSerCrc = null;
        //将服务器crc文件中ab文件中加入到服务器键值对中
        for (int i = 0; i < arrSerCrc.Length; i++)
        {
            crcStr = arrSerCrc[i];
            if (string.IsNullOrEmpty(crcStr) || crcStr == "")
            {
                continue;
            }
            //assets/files/background_main,0011,2233
            arrCacheSerCrc = crcStr.Split(',');
            crcInfo = new CrcInfo(arrCacheSerCrc[0], arrCacheSerCrc[1], arrCacheSerCrc[2]);
            dict_serCrc.Add(arrCacheSerCrc[0], crcInfo);
        }

        //遍历服务器键值对,key是否存在于本地键值对
        // 1. 存在  2.不存在

        //needUpdate列表
        List<string> list_needUpdate = new List<string>();
        string abName = null;
        CrcInfo serInfo = null;
        foreach (KeyValuePair<string, CrcInfo> kv in dict_serCrc)
        {
            abName = kv.Key;
            serInfo = kv.Value;
            // Example: server "a,0012,10" against local "a,0011,10" is queued because the CRCs
            // differ; a server entry "b,..." with no local "b" is queued as well.
            if (!dict_localCrc.ContainsKey(abName) || serInfo.crc != dict_localCrc[abName].crc)//本地文件没有或者crc不同的情况 下载本地记录,最终替换文件
                list_needUpdate.Add(abName);
        }

        //文件资源下载
        StartCoroutine(DownLoadAB(list_needUpdate));
    }

    /// <summary>
    /// Downloads list_needUpdate[0], saves it, updates dict_localCrc, removes the entry and starts
    /// itself again with the shortened list. With an empty list, it fetches the manifest, rewrites
    /// files.txt and version.txt, and loads the DLL. A failed request ends the chain without
    /// starting the game.
    /// </summary>
    IEnumerator DownLoadAB(List<string> list_needUpdate, Action<object[]> callBack = null)
    {

      
        if (list_needUpdate.Count > 0)
        {
            // Shows the number of bundles still waiting, which drops by one with each recursive
            // call.
            text_tip.text = "剩余" + list_needUpdate.Count + "个资源需要更新";
            string url = "file:///" + Application.persistentDataPath +
                              "/Server/" + serVersion + "/StreamingAssets/AB/" + platForm + "/" + list_needUpdate[0] + ".ab";

            UnityWebRequest req = UnityWebRequest.Get(url);
            req.timeout = 10;            //超时处理
            yield return req.SendWebRequest();
            if (req.isHttpError || req.isNetworkError)
            {
                Debug.Log(req.error + ":" + url);
            }
            else
            {
                DownloadHandler dH = req.downloadHandler;
                if (dH.isDone)
                {
                    string abName = list_needUpdate[0];
                    string saveAbpath = Application.persistentDataPath +
                                        "/StreamingAssets/AB/" + platForm + "/" + abName + ".ab";
                    // Creates any nested folders that the bundle path needs before the file is
                    // written.
                    DirectoryInfo di = new FileInfo(saveAbpath).Directory;
                    if (!di.Exists)
                    {
                        di.Create();
                    }

                    // The bundle file is replaced before its CRC record is changed, so the
                    // in-memory record always describes a file already on disk.
                    File.WriteAllBytes(saveAbpath, dH.data);
                    //更新本地数据
                    if (!dict_localCrc.ContainsKey(abName))
                        dict_localCrc.Add(abName, dict_serCrc[abName]);
                    else
                        dict_localCrc[abName] = dict_serCrc[abName];//本地有记录->更新



                    //当文件更新完毕之后，在跑下一个下载
                    list_needUpdate.RemoveAt(0);
                    // Each finished download starts a new coroutine instead of looping, so the
                    // list is shared and shrinks by one per step.
                    StartCoroutine(DownLoadAB(list_needUpdate));
                }
                else
                {
                    Debug.Log(url + "下载失败");
                }
            }
        }
        else
        {
            // Runs once all bundles are in place: fetches the platform-named manifest bundle from
            // the server folder so the local manifest matches the new bundles.
            string url = "file:///" + Application.persistentDataPath +
                                                     "/Server/" + serVersion + "/StreamingAssets/AB/" + platForm + "/" + platForm;
            //没有更新文件
            UnityWebRequest req = UnityWebRequest.Get(url);
            Debug.Log(url);
            req.timeout = 10;            //超时处理
            yield return req.SendWebRequest();
            if (req.isHttpError || req.isNetworkError)
            {
                Debug.Log(req.error);
            }
            else
            {
                //下载完毕,更新完成
                DownloadHandler dH = req.downloadHandler;
                if (dH.isDone)
                {
                    //改动本地文件
                    File.WriteAllBytes(Application.persistentDataPath +
                                         "/StreamingAssets/AB/" + platForm + "/" + platForm
                                         , dH.data);
                    // files.txt is rebuilt in dictionary order from dict_localCrc, including
                    // local-only entries. A run interrupted earlier leaves the old files.txt, so
                    // the same bundles are compared and fetched again next launch.
                    List<string> list_localCrc = new List<string>();
                    foreach (CrcInfo info in dict_localCrc.Values)
                        list_localCrc.Add(info.abName + "," + info.crc + "," + info.size);
                    File.WriteAllLines(Application.persistentDataPath + "/StreamingAssets/AB/" + platForm + "/files.txt", list_localCrc);
                    // version.txt is written last, so CheckVersion reports the update again on the
                    // next launch until every step above has succeeded.
                    File.WriteAllText(Application.persistentDataPath + "/StreamingAssets/AB/" + platForm + "/version.txt", serVersion);

                    text_tip.text = serVersion + "更新完成";

                    //加载dll
                    StartCoroutine(LoadHotFixAssembly());
                }
                else
                {
                    Debug.Log(url + "下载失败");
                }
            }
        }
    }
    #endregion

    #region 加载hotfixdll
    /// <summary>
    /// In hotfix mode, loads the DLL into a new AppDomain, then runs InitializeILRuntime and
    /// OnHotFixLoaded in that order, the latter starting DelayGameStart. Otherwise it starts
    /// DelayGameStart directly.
    /// </summary>
    IEnumerator LoadHotFixAssembly()
    {
        if (enum_scripts == Enum_scripts.hotfix)
        {
            appdomain = new ILRuntime.Runtime.Enviorment.AppDomain();

            byte[] dll = null;
            // Without the bundle flow, the DLL is read as a plain file from streamingAssets.
            // File.ReadAllBytes there works in the editor and on desktop, but not inside an
            // Android APK.
            if (isLocal|| !useAssetBundle)
            {
                // The two null arguments to LoadAssembly mean no debug symbol stream or symbol
                // reader is supplied.
                dll = File.ReadAllBytes(Application.streamingAssetsPath + "/HotFix_Project.dll");
                fs = new MemoryStream(dll);
                appdomain.LoadAssembly(fs, null, null);
            }
            else
            {
                // In bundle mode, the DLL is a TextAsset inside a bundle that the update flow
                // keeps current in persistentDataPath.
                string path = Application.persistentDataPath + "/StreamingAssets/AB/" + platForm + "/assets/hotupdateresources/dll/hotfix_project.ab";
                Debug.Log("dllPath" + path);
                AssetBundle dllAB = AssetBundle.LoadFromFile(path);
                TextAsset mydll = dllAB.LoadAsset<TextAsset>("hotfix_project.bytes");
                Debug.Log(mydll.text);
                dll = mydll.bytes;
                fs = new MemoryStream(dll);
                appdomain.LoadAssembly(fs, null, null);
                // Unload(true) happens after the bytes have been copied into the MemoryStream, so
                // the assembly still loads while the bundle and its TextAsset are freed.
                dllAB.Unload(true);
            }

            // Bindings and adaptors are registered before any interpreted code runs, so the first
            // calls from the DLL already find them.
            InitializeILRuntime();
            OnHotFixLoaded();
        }
        else
        {
            Debug.Log("使用unity里的代码,逻辑待写");
            StartCoroutine(DelayGameStart());
        }

        yield return null;
    }
    #endregion

    #region 进入游戏
    /// <summary>
    /// Frees update bundles, then calls GameStart with this GameObject, either through the
    /// interpreter or directly.
    /// </summary>
    IEnumerator DelayGameStart()
    {
        if (useAssetBundle)
        {
            //关闭更新ab 释放资源
            if (manAB != null)
            {
                manAB.Unload(true);
            }
            // Passing false unloads all bundles while keeping already loaded objects, such as the
            // instantiated version panel, alive.
            AssetBundle.UnloadAllAssetBundles(false);
        }


        if (enum_scripts == Enum_scripts.hotfix)
        {
            Debug.Log("DelayGameStart--------");
            //hotfix 需要进行中转
            appdomain.Invoke("HotFix_Project.GameRoot", "GameStart", null, this.gameObject);
        }
        else
        {
            // This direct call compiles only because HotFix_Project.GameRoot is also part of the
            // main assembly.
            HotFix_Project.GameRoot.GameStart(this.gameObject);
        }

        yield return null;
    }

    #endregion

    #region 重定向
    /// <summary>
    /// Registers what interpreted code needs to work with host types: LitJson redirection, manual
    /// GameObject bindings, cross-domain adaptors that let interpreted classes derive from host
    /// types, a Vector3 value-type binder, and the generated CLR bindings.
    /// </summary>
    void InitializeILRuntime()
    {
        LitJson.JsonMapper.RegisterILRuntimeCLRRedirection(appdomain);
        ILRuntime.Runtime.Generated.ManualBinding_UnityEngine_GameObject.Register(appdomain);

        #region 跨域继承适配器
        appdomain.RegisterCrossBindingAdaptor(new MonoBehaviourAdapter());
        appdomain.RegisterCrossBindingAdaptor(new CoroutineAdapter());

        appdomain.RegisterCrossBindingAdaptor(new global::ILRuntimeDemo.TestClassBaseAdapter());
        #endregion

        #region 值类型绑定器
        // With the binder, Vector3 values in interpreted code are handled as value types instead
        // of boxed objects.
        appdomain.RegisterValueTypeBinder(typeof(Vector3), new Vector3Binder());
        #endregion

        #region CLR绑定
        ILRuntime.Runtime.Generated.CLRBindings.Initialize(appdomain);
        #endregion
    }

    #endregion

    #region 调用热更dll的方法
    /// <summary>
    /// Registers delegate signatures and converters that the DLL needs, then starts the game. It
    /// must run after the assembly is loaded and before GameStart.
    /// </summary>
    void OnHotFixLoaded()
    {
        #region 穿透

        //自动注册代理

        appdomain.DelegateManager.RegisterDelegateConvertor<System.Comparison<ILRuntime.Runtime.Intepreter.ILTypeInstance>>((act) =>
        {
            // Interpreted code can only produce Action or Func delegates, so each converter wraps
            // one into the concrete delegate type a host API expects, here a Comparison for
            // List.Sort on interpreted objects.
            return new System.Comparison<ILRuntime.Runtime.Intepreter.ILTypeInstance>((x, y) =>
            {
                return ((Func<ILRuntime.Runtime.Intepreter.ILTypeInstance, ILRuntime.Runtime.Intepreter.ILTypeInstance, int>)act)(x, y);
            });
        });

        // Registers the Func signature that the Comparison converter above casts act to;
        // converters and signature registrations are added in such pairs.
        appdomain.DelegateManager.RegisterFunctionDelegate<ILRuntime.Runtime.Intepreter.ILTypeInstance, ILRuntime.Runtime.Intepreter.ILTypeInstance, System.Int32>();
        appdomain.DelegateManager.RegisterFunctionDelegate<System.Boolean>();
        // DOTween getters and setters (DOGetter, DOSetter) are converted the same way so
        // interpreted code can call DOTween.To.
        appdomain.DelegateManager.RegisterDelegateConvertor<DG.Tweening.Core.DOGetter<System.Single>>((act) =>
        {
            return new DG.Tweening.Core.DOGetter<System.Single>(() =>
            {
                return ((Func<System.Single>)act)();
            });
        });

        appdomain.DelegateManager.RegisterFunctionDelegate<System.Single>();

        appdomain.DelegateManager.RegisterDelegateConvertor<UnityEngine.Events.UnityAction<UnityEngine.Vector2>>((act) =>
        {
            return new UnityEngine.Events.UnityAction<UnityEngine.Vector2>((arg0) =>
            {
                ((Action<UnityEngine.Vector2>)act)(arg0);
            });
        });

        appdomain.DelegateManager.RegisterMethodDelegate<UnityEngine.Vector2>();
        appdomain.DelegateManager.RegisterDelegateConvertor<System.AsyncCallback>((act) =>
        {
            return new System.AsyncCallback((ar) =>
            {
                ((Action<System.IAsyncResult>)act)(ar);
            });
        });

        appdomain.DelegateManager.RegisterMethodDelegate<System.IAsyncResult>();
        appdomain.DelegateManager.RegisterDelegateConvertor<UnityEngine.Events.UnityAction<System.Int32>>((act) =>
        {
            return new UnityEngine.Events.UnityAction<System.Int32>((arg0) =>
            {
                ((Action<System.Int32>)act)(arg0);
            });
        });

        appdomain.DelegateManager.RegisterMethodDelegate<System.Int32>();
        appdomain.DelegateManager.RegisterDelegateConvertor<DG.Tweening.Core.DOSetter<System.Single>>((act) =>
        {
            return new DG.Tweening.Core.DOSetter<System.Single>((pNewValue) =>
            {
                ((Action<System.Single>)act)(pNewValue);
            });
        });

        appdomain.DelegateManager.RegisterMethodDelegate<System.Single>();
        appdomain.DelegateManager.RegisterDelegateConvertor<UnityEngine.Events.UnityAction<UnityEngine.EventSystems.BaseEventData>>((act) =>
        {
            return new UnityEngine.Events.UnityAction<UnityEngine.EventSystems.BaseEventData>((arg0) =>
            {
                ((Action<UnityEngine.EventSystems.BaseEventData>)act)(arg0);
            });
        });

        appdomain.DelegateManager.RegisterMethodDelegate<UnityEngine.EventSystems.BaseEventData>();
        appdomain.DelegateManager.RegisterFunctionDelegate<System.Int32, System.Int32>();
        // Converts interpreted lambdas into DOTween completion callbacks such as OnComplete.
        appdomain.DelegateManager.RegisterDelegateConvertor<DG.Tweening.TweenCallback>((act) =>
        {
            return new DG.Tweening.TweenCallback(() =>
            {
                ((Action)act)();
            });
        });
        // Converts parameterless lambdas into UnityAction, as used by Button.onClick.AddListener.
        appdomain.DelegateManager.RegisterDelegateConvertor<UnityEngine.Events.UnityAction>((action) =>
        {
            return new UnityEngine.Events.UnityAction(() =>
            {
                ((Action)action)();
            });
        });
        appdomain.DelegateManager.RegisterDelegateConvertor<UnityEngine.Events.UnityAction<float>>((action) =>
        {
            return new UnityEngine.Events.UnityAction<float>((a) =>
            {
                ((Action<float>)action)(a);
            });
        });

        // Converts lambdas for SceneManager.sceneLoaded, which passes the loaded Scene and the
        // LoadSceneMode.
        appdomain.DelegateManager.RegisterDelegateConvertor<UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene, UnityEngine.SceneManagement.LoadSceneMode>>((act) =>
        {
            return new UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene, UnityEngine.SceneManagement.LoadSceneMode>((arg0, arg1) =>
            {
                ((Action<UnityEngine.SceneManagement.Scene, UnityEngine.SceneManagement.LoadSceneMode>)act)(arg0, arg1);
            });
        });
        appdomain.DelegateManager.RegisterMethodDelegate<UnityEngine.SceneManagement.Scene, UnityEngine.SceneManagement.LoadSceneMode>();
        appdomain.DelegateManager.RegisterMethodDelegate<System.Object[]>();
        appdomain.DelegateManager.RegisterMethodDelegate<UnityEngine.Vector2>();
        appdomain.DelegateManager.RegisterDelegateConvertor<UnityEngine.Events.UnityAction<UnityEngine.Vector2>>((act) =>
        {
            return new UnityEngine.Events.UnityAction<UnityEngine.Vector2>((arg0) =>
            {
                ((Action<UnityEngine.Vector2>)act)(arg0);
            });
        });

        appdomain.DelegateManager.RegisterFunctionDelegate<ILRuntime.Runtime.Intepreter.ILTypeInstance, System.Int32>();
        appdomain.DelegateManager.RegisterMethodDelegate<UnityEngine.GameObject>();
        appdomain.DelegateManager.RegisterMethodDelegate<ILRuntime.Runtime.Intepreter.ILTypeInstance>();
        appdomain.DelegateManager.RegisterMethodDelegate<UnityEngine.EventSystems.PointerEventData.InputButton>();
        appdomain.DelegateManager.RegisterDelegateConvertor<UnityEngine.Events.UnityAction<UnityEngine.EventSystems.PointerEventData.InputButton>>((act) =>
        {
            return new UnityEngine.Events.UnityAction<UnityEngine.EventSystems.PointerEventData.InputButton>((arg0) =>
            {
                ((Action<UnityEngine.EventSystems.PointerEventData.InputButton>)act)(arg0);
            });
        });

        appdomain.DelegateManager.RegisterFunctionDelegate<ILRuntime.Runtime.Intepreter.ILTypeInstance, System.Boolean>();
        #endregion

        // The last step of the hotfix path; DelayGameStart reaches the interpreter through
        // appdomain, which is fully set up by now.
        StartCoroutine(DelayGameStart());
    }
    #endregion

    #region 读取String
    /// <summary>
    /// 读取指定文件的文本
    /// </summary>
    /// <param name="filePath"></param>
    /// <returns></returns>
    [CanBeNull]
    public static string ReadInfoFromPathFile(string filePath)
    {
        // A missing file yields string.Empty with an error log, so callers cannot tell a missing
        // file from an empty one.
        if (File.Exists(filePath))
        {
            return File.ReadAllText(filePath);
        }
        Debug.LogError("找不到文件" + filePath);
        return string.Empty;
    }

    #endregion

    #region 网络状态
    public static bool NetAvailable
    {
        // Reports the type of connection available, not whether any particular server answers.
        get { return Application.internetReachability != NetworkReachability.NotReachable; }
    }

    #endregion


    #region 文件目录操作
    /// <summary>
    /// 复制一个文件夹
    /// </summary>
    /// <param name="sourceDirPath">源</param>
    /// <param name="saveDirPath">目标</param>
    public static void CopyDirectory(string sourceDirPath, string saveDirPath)
    {
        // Copies files and then subfolders recursively. Any exception is caught and only ex.Data
        // is logged, so a failure leaves a partial copy and no error reaches the caller.
        try
        {
            if (!Directory.Exists(saveDirPath))
            {
                Directory.CreateDirectory(saveDirPath);
            }
            string[] files = Directory.GetFiles(sourceDirPath);
            foreach (string strFilePath in files)
            {
                // Target paths are joined with a backslash, which Windows treats as a separator;
                // other systems put it in the file name.
                string strSaveFilePath = saveDirPath + "\\" + Path.GetFileName(strFilePath);
                // A file that already exists in the target is skipped and keeps its old contents,
                // even though File.Copy is given overwrite true.
                if (!File.Exists(strSaveFilePath))
                {
                    File.Copy(strFilePath, strSaveFilePath, true);
                }
            }
            string[] dirs = Directory.GetDirectories(sourceDirPath);
            foreach (string dir in dirs)
            {
                // Each subfolder is copied recursively into a folder of the same name under the
                // target.
                CopyDirectory(dir, saveDirPath + "\\" + Path.GetFileName(dir));
            }
        }
        catch (Exception ex)
        {
            Debug.Log(ex.Data);
        }
    }

    /// <summary>
    /// 将源文件复制到目标文件路径
    /// </summary>
    /// <param name="sourcePath"></param>
    /// <param name="dirPath"></param>
    public static void CopySourcePath2DirPath(string sourcePath, string dirPath)
    {
        if (Directory.Exists(dirPath))
        {
            // Deleting the target tree first means CopyDirectory's skip-existing rule never
            // applies, and every source file is copied fresh.
            Directory.Delete(dirPath, true);
        }
        CopyDirectory(sourcePath, dirPath);
    }

    #endregion
}

/// <summary>
/// Holds two public fields with default values and three methods that only log: one non-virtual,
/// two virtual and so open to overriding.
/// </summary>
public class MyClassTest
{
    public int age = 10;
    public string mingzi = "张三";
    public void TestFun(int index)
    {
        Debug.Log(index);
    }

    public virtual void MoveFun()
    {
        Debug.Log("move");
    }

    public virtual void TestVirtual(string str)
    {
        Debug.Log("!! TestClassBase.TestVirtual, str = " + str);
    }


}
