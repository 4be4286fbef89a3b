/*
 * Moves between scenes by way of an intermediate Flow_loading scene. LoadNextScene with a loading
 * screen stores the target in GameData.NextScene and loads Flow_loading. OnSceneLoaded, registered
 * in Init, sets GameData.CurrentScene from the scene name. In Flow_loading it then calls
 * LoadNextScene again without a loading screen, which starts the StartLoading coroutine.
 * StartLoading clears the cached sprites, UI and downloads, queues preload downloads, loads the
 * target asynchronously while advancing the loading bar, and then polls DownLoadManager until the
 * downloads finish. Downloaded is the download finish event, and it starts CheckInitCreate.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace HotFix_Project
{
    public class SceneLoadManager : ManagerBase<SceneLoadManager>
    {
        /// <summary>
        /// Percentage shown on the loading panel, raised in steps of 20.
        /// </summary>
        public int displayProgress;
        private AsyncOperation op;
        private bool isLoaded;
        private bool isDownloaded;
        /// <summary>
        /// Caps how far displayProgress may advance; Init sets it to 100, which means no cap.
        /// </summary>
        public int dataLoadedPercent;
        public bool isNeedInitCreate;

        public override void Init()
        {
            base.Init();
            dataLoadedPercent = 100;
            isNeedInitCreate = false;
            SceneManager.sceneLoaded += OnSceneLoaded;
        }

        private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {

            // CurrentScene still names the scene being left here, so the version panel is removed
            // when leaving Flow_version.
            if (GameData.CurrentScene == Enum_scene.Flow_version)
            {
                Transform versionPanel = ManagerBase<UIManager>.instance.UIParent.Find("UIVersionPanel");
                if (versionPanel != null)
                {
                    Debug.Log("删除UIVersionPanel11");
                    Object.DestroyImmediate(versionPanel.gameObject);
                }
            }
            string sceneName = scene.name;
            // A scene whose name matches no Enum_scene member leaves CurrentScene unchanged.
            foreach (var item in System.Enum.GetNames(typeof(Enum_scene)))
            {
                if (sceneName == item)
                {
                    GameData.CurrentScene = (Enum_scene)System.Enum.Parse(typeof(Enum_scene), item);
                }
            }
            if (GameData.CurrentScene == Enum_scene.Flow_loading)
            {
                ManagerBase<UIManager>.instance.RefreshSceneUI(GameData.CurrentScene);
            }
            if (GameData.CurrentScene == Enum_scene.Flow_loading)
            {
                ManagerBase<SceneLoadManager>.instance.LoadNextScene(GameData.NextScene, false);
            }
        }

        /// <summary>
        /// 加载其他场景
        /// </summary>
        public void LoadNextScene(Enum_scene sceneName, bool needLoading = true)
        {
            // Three paths: a direct synchronous load when no loading screen is wanted and the
            // current scene is not Flow_loading; a detour through Flow_loading when needLoading is
            // true; and the async coroutine when already in Flow_loading.
            if (!needLoading && GameData.CurrentScene != Enum_scene.Flow_loading)
            {
                SceneManager.LoadScene(sceneName.ToString());
            }
            else
            {
                if (needLoading)
                {
                    GameData.NextScene = sceneName;
                    SceneManager.LoadScene(Enum_scene.Flow_loading.ToString());
                }
                else
                {
                    StartCoroutine(StartLoading(sceneName.ToString()));
                }
            }
        }
        private System.Collections.IEnumerator StartLoading(string sceneName)
        {
            yield return new WaitForEndOfFrame();
            // The caches are cleared before PreLoad queues the atlases and models for the next
            // scene.
            ManagerBase<SpriteManager>.instance.ClearAllSprites();
            ManagerBase<UIManager>.instance.ClearAllUI();
            ManagerBase<DownLoadManager>.instance.Clear();
            ManagerBase<DownLoadManager>.instance.AddFinishEvent(Downloaded);

            // PreLoad runs before LoadSceneAsync, so the downloads are queued before the scene
            // starts loading.
            PreLoad(sceneName);
            displayProgress = 0;
            int toProgress = 0;
            op = SceneManager.LoadSceneAsync(sceneName);
            int curLoadedPercent = 0;
            UILoadingPanelCtrl ctrl = ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UILoadingPanel) as UILoadingPanelCtrl;
            // Unity reports load progress from 0 to 0.9 before activation, so this loop covers
            // only the loading phase.
            while (op.progress < 0.9f)
            {
                toProgress = (int)(op.progress * 100);
                // The bar steps toward min(toProgress, dataLoadedPercent) and can overshoot: with
                // toProgress 50 it goes 0→20→40→60, and the loop stops.
                while (displayProgress < toProgress)
                {
                    curLoadedPercent = Mathf.Min(toProgress, dataLoadedPercent);
                    if (displayProgress < curLoadedPercent)
                    {
                        displayProgress += 20;
                    }
                    ctrl.SetLoadingPercentage(displayProgress);
                    yield return new WaitForEndOfFrame();
                }
                yield return new WaitForEndOfFrame();
            }

            // maxCount is read once after the scene load; when it is zero no download percentage
            // is shown. Otherwise, NowDown 3 of DownCount 4 shows 75.
            int maxCount = ManagerBase<DownLoadManager>.instance.DownCount;
            ManagerBase<TimerManager>.instance.AddTimerLoop(0.05f, () =>
            {
                Debuger.Log(this, ManagerBase<DownLoadManager>.instance.DownCount);
                if (maxCount != 0)
                {
                    float percent = (float)ManagerBase<DownLoadManager>.instance.NowDown / ManagerBase<DownLoadManager>.instance.DownCount * 100;
                    ctrl.SetLoadingPercentage((int)percent);
                }
                // Once nowDownCount reaches zero the counters are reset, the scene UI is
                // refreshed, and the callback returns true; it returns false while downloads
                // remain.
                if (ManagerBase<DownLoadManager>.instance.nowDownCount <= 0)
                {
                    ManagerBase<DownLoadManager>.instance.DownCount = 0;
                    ManagerBase<DownLoadManager>.instance.NowDown = 0;
                    dataLoadedPercent = 100;
                    isLoaded = true;
                    Debug.Log("loading100%");
                    ManagerBase<UIManager>.instance.RefreshSceneUI(GameData.CurrentScene);
                    return true;
                }
                return false;
            });
        }

        /// <summary>
        /// 预加载数据
        /// </summary>
        private void PreLoad(string sceneName)
        {
            // Enum.Parse throws for a name that is no Enum_scene member; StartLoading passes an
            // enum's ToString.
            Enum_scene scene = (Enum_scene)System.Enum.Parse(typeof(Enum_scene), sceneName);
            if (scene == Enum_scene.Flow_login)
            {
                Debug.Log("预加载XX");
                Debug.Log("设置3D相机的位置-------------------");
            }
            else if (scene == Enum_scene.Flow_battle)
            {
            }
            else if (scene == Enum_scene.Flow_checkPoint)
            {
                ManagerBase<DownLoadManager>.instance.AddDown(Enum_model.model_xiaoniu.ToString(), Enum_abType.Model);
            }
            else if (scene == Enum_scene.Flow_main)
            {
                Debug.Log("预加载Flow_main");
                LoadXmlRes((int)scene);
                ManagerBase<DownLoadManager>.instance.AddDown(Enum_Altas.altas_Operate.ToString(), Enum_abType.Altas);
                ManagerBase<DownLoadManager>.instance.AddDown(Enum_Altas.altas_Task.ToString(), Enum_abType.Altas);
                ManagerBase<DownLoadManager>.instance.AddDown(Enum_Altas.altas_Common.ToString(), Enum_abType.Altas);
                ManagerBase<DownLoadManager>.instance.AddDown(Enum_Altas.altas_cargo.ToString(), Enum_abType.Altas);
                ManagerBase<DownLoadManager>.instance.AddDown(Enum_Altas.altas_Killer.ToString(), Enum_abType.Altas);
                ManagerBase<DownLoadManager>.instance.AddDown(Enum_Altas.altas_List.ToString(), Enum_abType.Altas);
                ManagerBase<DownLoadManager>.instance.AddDown(Enum_Altas.altas_Building.ToString(), Enum_abType.Altas);
                ManagerBase<DownLoadManager>.instance.AddDown(Enum_Altas.altas_Rank.ToString(), Enum_abType.Altas);
                ManagerBase<DownLoadManager>.instance.AddDown(Enum_Altas.altas_Item.ToString(), Enum_abType.Altas);

                ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIMaskPanel);
                ManagerBase<DownLoadManager>.instance.AddDown("ItemOperateUI", Enum_abType.Item);
                // CreateGame runs in the callback handed to LoadGameMap for the main map.
                ManagerBase<MapManager>.instance.LoadGameMap(Enum_GameMap.main, () =>
                {
                    ManagerBase<GameManager>.instance.CreateGame();
                });
            }
        }

        /// <summary>
        /// 加载一些配置表
        /// </summary>
        private void LoadXmlRes(int sceneId)
        {
            // Keeps only the config rows for this scene id. resType 1 is queued as a texture and 2
            // as an atlas; other types are ignored.
            var list = ManagerBase<XmlManager>.instance.GetConfigList<PreLoadResources_Config>();
            for (int i = 0; i < list.Count; i++)
            {
                PreLoadResources_Config one = list[i] as PreLoadResources_Config;
                if (one.scene != sceneId) continue;
                switch (one.resType)
                {
                    case 1:
                        ManagerBase<DownLoadManager>.instance.AddDown(one.resName, Enum_abType.Texture);
                        break;
                    case 2:
                        ManagerBase<DownLoadManager>.instance.AddDown(one.resName, Enum_abType.Altas);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Registered in StartLoading as the DownLoadManager finish event; objs is not read.
        /// </summary>
        public void Downloaded(object[] objs)
        {
            Debug.Log("下载完成----");
            isDownloaded = true;
            ManagerBase<CoroutineManager>.instance.StartCor(Enum_Coroutine.CheckInitCreate.ToString(),CheckInitCreate());
        }

        /// <summary>
        /// When isNeedInitCreate is set, waits each frame until both progress values reach 100,
        /// then clears the flag and refreshes the UI for NextScene. It stops its named coroutine
        /// entry either way.
        /// </summary>
        private System.Collections.IEnumerator CheckInitCreate()
        {
            if (isNeedInitCreate)
            {
                while (displayProgress < 100 || dataLoadedPercent < 100) { yield return new WaitForEndOfFrame(); }
                isNeedInitCreate = false;
                ManagerBase<UIManager>.instance.RefreshSceneUI(GameData.NextScene);
            }
            ManagerBase<CoroutineManager>.instance.StopCor(Enum_Coroutine.CheckInitCreate.ToString());
            yield return null;
        }
    }
}
