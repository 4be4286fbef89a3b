/*
 * Starts the hotfix side of the game through one static call. GameStart writes the start time to
 * PlayerPrefs, caches the passed root object, its UIRoot component and the scene object named
 * GameRoot, and seeds GameData. It then initializes EntityFactory, creates GameCtrl and hooks
 * EntityFactory.ClearReleasedObjects to GameCtrl's fixed update. Finally it initializes the
 * ManagerBase singletons one after another in the numbered order shown. The UIMaskPanel controller
 * is fetched from CtrlManager, so that step has to stay after CtrlManager.Init.
 */
using System;
using DG.Tweening;
using ILRuntimeDemo.Hotfix.Factory;
using UnityEngine;

namespace HotFix_Project
{
    /// <summary>
    /// 游戏启动入口
    /// </summary>
    public class GameRoot
    {
        public static GameObject go;//游戏根节点
        public static GameObject GameRootGo;
        public static UIRoot uiroot;//RootUI脚本对象
        public static void GameStart(GameObject _go)//游戏初始化入口
        {
            // The timestamp is saved as a string under the key "gamestart" and overwrites the
            // value from any earlier start.
            var time = TimeUtils.CurrentTimeStamp(false);
            PlayerPrefs.SetString("gamestart", time.ToString());

            Debug.Log("ilrt入口2019测试1111");
            go = _go;
            // _go must carry a UIRoot component, because uiroot.isLocal is read two statements
            // later without a null check.
            uiroot = _go.GetComponent<UIRoot>();

            GameData.IsLocal = uiroot.isLocal;
            GameData.CurrentScene = Enum_scene.Flow_version;
            GameData.GameName = "代号M.E";
            
            // Both first-run flags are set back to true on every GameStart call.
            GameData.isFirstLoading = true;
            GameData.isFirstLogin = true;

            GameRootGo = GameObject.Find("GameRoot");
            // A missing GameRoot object is only logged; startup carries on with GameRootGo left
            // null.
            if (GameRootGo == null) Debug.LogException(new Exception("找不到GameRoot"));
            
            EntityFactory.Init();

            GameCtrl.Creat();
            // This is a delegate subscription, so calling GameStart twice would add the handler
            // again and ClearReleasedObjects would then run twice per fixed update.
            GameCtrl.OnFixedUpdate += EntityFactory.ClearReleasedObjects;
            ManagerBase<TestManager>.instance.Init();//【1】测试
            
            
            ManagerBase<RoleManager>.instance.Init();//【2】玩家马甲数据
            ManagerBase<PoolManager>.instance.Init();//【3】缓存池
            ManagerBase<CoroutineManager>.instance.Init();//【4】协程管理
            ManagerBase<EffectManager>.instance.Init();//【5】特效管理
            ManagerBase<ServerManager>.instance.Init();//【6】游戏服务器连接管理
            ManagerBase<NetManager>.instance.Init();//【7】服务器链接
            ManagerBase<NetworkManager>.instance.Init();//【8】服务器链接
            ManagerBase<UIManager>.instance.Init();//【9】UI界面管理控
            ManagerBase<CtrlManager>.instance.Init();//【10】逻辑控制UI管理
            ManagerBase<EventManager>.instance.Init();//【11】事件管理
            ManagerBase<SceneLoadManager>.instance.Init();//【12】场景加载管理
            ManagerBase<TextureManager>.instance.Init();//【13】图片管理
            ManagerBase<SpriteManager>.instance.Init();//【14】图集管理
            ManagerBase<TimerManager>.instance.Init();//【15】计时器
            ManagerBase<DownLoadManager>.instance.Init();//【16】下载管理
            ManagerBase<AudioManager>.instance.Init();//【17】音乐管理
            ManagerBase<BattleManager>.instance.Init();//【18】战斗控制管理器
            ManagerBase<XmlManager>.instance.Init();//【19】Json管理器
            ManagerBase<PropManager>.instance.Init();//【20】道具管理
            ManagerBase<DialogManager>.instance.Init();//【21】对话管理

            
            ManagerBase<GuideManager>.instance.Init();//【22】新手引导管理器
            ManagerBase<GameManager>.instance.Init();//【23】游戏服务管理
            ManagerBase<HomeManager>.instance.Init();//【24】主程序服务
            ManagerBase<StrongholdManager>.instance.Init();//【25】游戏到建筑
            ManagerBase<TaskManager>.instance.Init();//【26】游戏任务
            ManagerBase<MaterialManager>.instance.Init();//【27】Shader管理器

            ManagerBase<CirculationLoadingGreenBarManager>.instance.Init();//【28】CirculationLoading管理器
            ((UIMaskPanelCtrl)ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIMaskPanel)).Init(Enum_uiOpenApi.forward);//【29】UIMask管理器
            ManagerBase<GMManager>.instance.Init();//【30】GM管理
        }
    }
}
