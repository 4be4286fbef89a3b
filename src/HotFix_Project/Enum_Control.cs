/*
 * Declares the integer-backed enumerations that the hot-fix game code shares for actions, UI
 * layers and transitions, assets, audio, scenes, panels, events, network calls, entities, unit
 * states and items. It also adds two gradient enums to the UnityEngine.UI.Extensions namespace.
 * There are no methods or state; the types only give names to numbers. Most enums take implicit
 * values that count up from zero in declaration order, so inserting or reordering a member shifts
 * every later value. ActionCode, Enum_eventID, Enum_LAYERS, Enum_GameMap and Enum_Prop pin some
 * values explicitly, and any member without an initializer continues from the one before it.
 */
using UnityEngine;
namespace HotFix_Project
{
    //触电类型
    public enum ActionCode
    {
        /// <summary>
        /// None is 0 and Login is 1; Test jumps to 17, so the values 2 through 16 name no member.
        /// </summary>
        None,
        Login,
        Test = 17
    }
    /// <summary>
    /// ui加载类型
    /// </summary>
    public enum Enum_uiType
    {
        /// <summary>
        /// 主界面
        /// </summary>
        main,
        /// <summary>
        /// 遮罩
        /// </summary>
        mask,
        /// <summary>
        /// 模块界面
        /// </summary>
        ui,
        /// <summary>
        /// 引导层
        /// </summary>
        guide,
        /// <summary>
        /// 提示层
        /// </summary>
        tip,
        /// <summary>
        /// 转接层 推送框
        /// </summary>
        connect,

        /// <summary>
        /// 最高层 子弹时间
        /// </summary>
        order3000
    }

    /// <summary>
    /// 其它操作api
    /// </summary>
    public enum Enum_uiOpenApi
    {
        /// <summary>
        /// 直接前进
        /// </summary>
       forward,
        /// <summary>
        /// 关闭当前开其它
        /// </summary>
        open,
        /// <summary>
        /// 隐藏当前开其它
        /// </summary>
        openForever,
    }

    /// <summary>
    /// 动态缩放
    /// </summary>
    public enum Enum_uiAutoScaleWith
    {
        /// <summary>
        /// 自动
        /// </summary>
        all,
        /// <summary>
        /// 宽度
        /// </summary>
        width,
        /// <summary>
        /// 高度
        /// </summary>
        height,
    }

    /// <summary>
    /// 打开类型
    /// </summary>
    public enum Enum_uiSwitchType
    {
        /// <summary>
        /// none is 0 and is therefore the value of any unset field of this type.
        /// </summary>
        none,
        /// <summary>
        /// 透明打开
        /// </summary>
        alpha,
        /// <summary>
        /// 从中间放大打开
        /// </summary>
        scale,
        /// <summary>
        /// 从左打开
        /// </summary>
        left,
        /// <summary>
        /// 从右打开
        /// </summary>
        right,
        /// <summary>
        /// 从下打开
        /// </summary>
        top,
        /// <summary>
        /// 从上打开
        /// </summary>
        bottom,
    }
    /// <summary>
    /// boss战的攻击状态
    /// </summary>
    public enum Enum_AttackType
    {
        /// <summary>
        /// near is pinned to 0, so it is also the default; far follows as 1.
        /// </summary>
        near = 0, 
        far,      
    }
    /// <summary>
    /// 战斗结果
    /// </summary>
    public enum Enum_BattleEnd
    {
        /// <summary>
        /// victory is 0, so an unassigned Enum_BattleEnd reads as victory rather than fail.
        /// </summary>
        victory,
        fail,
    }
    /// <summary>
    /// Values run none 0, man 1, biaoche 2, hero 3, and none is the default.
    /// </summary>
    public enum Enum_CCType
    {
        none,
        man,
        biaoche,
        hero,
    }
    /// <summary>
    /// 存储信息
    /// </summary>
    public enum Enum_playerPrefs
    {
        /// <summary>
        /// 文字
        /// </summary>
        language,
        /// <summary>
        /// 要锁住的关卡
        /// </summary>
        lockLevel,
        /// <summary>
        /// 要记录选择的关卡
        /// </summary>
        chooseLevel,
    }

    /// <summary>
    /// Values count from none at 0, so Stand is 1, Death is 9, Cheer is 10 and banhuo is 25. A new
    /// member placed anywhere but the end changes the number of every member below it.
    /// </summary>
    public enum Enum_anim
    {
        none,
        /// <summary>
        /// 站立
        /// </summary>
        Stand,
        /// <summary>
        /// 行走
        /// </summary>
        Walk,
        /// <summary>
        /// 跑步
        /// </summary>
        Run,
        /// <summary>
        /// 酿酒工
        /// </summary>
        Niangjiu,
        /// <summary>
        /// 练武工
        /// </summary>
        Lianwu,
        /// <summary>
        /// 炼丹工
        /// </summary>
        Liandan,
        /// <summary>
        /// 打坐
        /// </summary>
        Dazuo,
        /// <summary>
        /// 挤肥
        /// </summary>
        Jifei,
        /// <summary>
        /// 死亡
        /// </summary>
        Death,
        Cheer,
        datie,
        Attack_Fuzi,
        Attack_Feifu,
        Attack_Gong,
        /// <summary>
        /// Attack_Jian (15) and Attack_jian (16) differ only in letter case, so a case-insensitive
        /// name match cannot tell them apart.
        /// </summary>
        Attack_Jian,
        Attack_jian,
        Attack_Feibiao,
        Attack_Feidao,
        Attack_Tuotie,
        Dance,
        Skill_Jianqi,
        Attack_chui,
        Skill_Boss1,
        Skill_Penhuo,
        banhuo, //搬货
        WuHui,
        Pose,
    }

    /// <summary>
    /// Members run 0 through 3 in order, from AnalysisMpaData to OneMinuteProtect.
    /// </summary>
    public enum Enum_Coroutine
    {
        AnalysisMpaData,
        CreateMap,
        CheckInitCreate,
        OneMinuteProtect,
    }

    #region 资源相关
    /// <summary>
    /// Enum_resType
    /// </summary>
    public enum Enum_model
    {
        /// <summary>
        /// 小黄牛
        /// </summary>
        model_xiaoniu = 0,

    }
    /// <summary>
    /// ab包类型
    /// </summary>
    public enum Enum_abType
    {
        /// <summary>
        /// 声音
        /// </summary>
        audio = 0,
        /// <summary>
        /// 配置
        /// </summary>
        Config,
        /// <summary>
        /// 特效
        /// </summary>
        Effect,
        /// <summary>
        /// UI界面
        /// </summary>
        UIPanel,
        /// <summary>
        /// 平铺图
        /// </summary>
        Texture,
        /// <summary>
        /// 图集
        /// </summary>
        Altas,
        /// <summary>
        /// 3D模型
        /// </summary>
        Model,
        /// <summary>
        /// 实时生成2D
        /// </summary>
        RenderTexture,
        /// <summary>
        /// 视频
        /// </summary>
        Video,
        /// <summary>
        /// Spine
        /// </summary>
        Spine,
        /// <summary>
        /// 道具图片
        /// </summary>
        Item,
        /// <summary>
        /// 地图2d图片
        /// </summary>
        Map,
        /// <summary>
        /// Material has no initializer, so it takes 12, one past Map.
        /// </summary>
        Material,
    }
    /// <summary>
    /// 插图类型
    /// </summary>
    public enum Enum_Altas
    {
        /// <summary>
        /// Values run from altas_Surface at 0 to altas_DrawingDetail at 20, 21 members in all;
        /// altas_Build (1) and altas_Building (8) are distinct members.
        /// </summary>
        altas_Surface = 0,
        altas_Build,
        altas_Common,
        altas_Operate,
        altas_Editor,
        altas_Music,
        altas_Battle,
        altas_Task,
        altas_Building,
        altas_Killer,
        altas_Rank,
        altas_Legend,
        altas_Legendtuzhi,
        altas_LegendHold,
        altas_cargo,
        altas_List,
        altas_Ad,
        altas_ShopBox,
        altas_Item,
        altas_Drawing,
        altas_DrawingDetail,
    }
    public enum Enum_audio
    {
        /// <summary>
        /// 测试用
        /// </summary>
        audio_test = 0,
        /// <summary>
        /// 登录界面背景音乐
        /// </summary>
        audio_login,
        /// <summary>
        /// 主城背景音乐
        /// </summary>
        audio_main,
        /// <summary>
        /// 战斗背景音乐
        /// </summary>
        audio_battle_0,
        /// <summary>
        /// The three battle tracks are consecutive at 3, 4 and 5, so audio_battle_0 plus an offset
        /// of 0–2 gives one of them; for example, adding 2 yields audio_battle_2 (5).
        /// </summary>
        audio_battle_1,
        audio_battle_2,
        /// <summary>
        /// 挪动方块
        /// </summary>
        audio_grid_click,
        /// <summary>
        /// audio_grid_moveDown is 7, between audio_grid_click (6) and audio_victory (8).
        /// </summary>
        audio_grid_moveDown,
        /// <summary>
        /// 胜利
        /// </summary>
        audio_victory,
        /// <summary>
        /// 失败
        /// </summary>
        audio_fail,
        /// <summary>
        /// 火箭
        /// </summary>
        audio_rocket,
        /// <summary>
        /// 爆炸
        /// </summary>
        audio_boom,
        /// <summary>
        /// 游戏开始
        /// </summary>
        audio_gameStart,
        /// <summary>
        /// 获得道具
        /// </summary>
        audio_getItem,
    }
    public enum Enum_effect
    {
        /// <summary>
        /// The sole member is 0, which is also the default.
        /// </summary>
        effect_mouseClick = 0,
    }
    /// <summary>
    /// Flow_movie is 0 and Flow_testSpine is 8, in the listed order.
    /// </summary>
    public enum Enum_scene
    {
        /// <summary>
        /// 动画场景
        /// </summary>
        Flow_movie,
        /// <summary>
        /// 版本提示场景
        /// </summary>
        Flow_version,
        /// <summary>
        /// 加载场景
        /// </summary>
        Flow_loading,
        /// <summary>
        /// 登录场景
        /// </summary>
        Flow_login,
        /// <summary>
        /// 游戏主场景
        /// </summary>
        Flow_main,
        /// <summary>
        /// 战斗场景
        /// </summary>
        Flow_battle,
        /// <summary>
        /// 关卡场景
        /// </summary>
        Flow_checkPoint,
        /// <summary>
        /// 编辑器
        /// </summary>
        Flow_editor,
        /// <summary>
        /// spine测试场景
        /// </summary>
        Flow_testSpine,
    }
    /// <summary>
    /// UI名称
    /// </summary>
    public enum Enum_ui
    {
        /// <summary>
        /// 测试面板
        /// </summary>
        UITestPanel = 0,
        /// <summary>
        /// 图纸面板
        /// </summary>
        UITuzhiPanel,
        /// <summary>
        /// 连续战斗面板
        /// </summary>
        UIContinuousBattlePanel,
        /// <summary>
        /// UIStrongLegendPanel is 3. Every panel counts on from UITestPanel at 0, so inserting one
        /// renumbers all panels below it.
        /// </summary>
        UIStrongLegendPanel,
        UIRankPanel,
        UIBattleEndPanel,
        /// <summary>
        /// 游戏广告面板
        /// </summary>
        UIADPanel,
        /// <summary>
        /// 游戏广告面板
        /// </summary>
        UIFullScreenMaskPanel,
        /// <summary>
        /// UIFullScreenMaskPanel carries the same summary as UIADPanel but is a separate member, 7;
        /// UIGuideStrongholdPanel follows as 8.
        /// </summary>
        UIGuideStrongholdPanel,
        UIClickUIPanel,
        UIXiaKeEnterPanel,
        UICommonTipPanel,
        UIKillerListPanel,
        /// <summary>
        /// AStar CasePanel
        /// </summary>
        UICaseAStar2DPanel,
        /// <summary>
        /// CaseLoopScroll
        /// </summary>
        UICaseLoopScrollPanel,
        /// <summary>
        /// 观察面板
        /// </summary>
        UIWatchPanel,
        UITaskPanel,
        UIJYKPanel,
        UIOperatePanel,
        UIEditorPanel,
        UIBreakThroughPanel,
        UIBattlePanel,
        UIToolTipPanel,
        UISelectLevelPanel,
        UIGamePanel,
        UIMailPanel,
        UINoticePanel,
        UITipPanel,
        UILoadingPanel,
        UILoginPanel,
        UIMainPanel,
        /// <summary>
        /// 遮罩层
        /// </summary>
        UIMaskPanel,
        UIConnectPanel,
        UICreateRolePanel,
        /// <summary>
        /// 鼠标特效
        /// </summary>
        UIMouseEffectPanel,
        /// <summary>
        /// 关卡面板
        /// </summary>
        UICheckPointPanel,
        /// <summary>
        /// 编组面板
        /// </summary>
        UIFormationPanel,
        /// <summary>
        /// GM后台
        /// </summary>
        UIGMPanel,
        UIDialogPanel,
        UIOfflineRewardPanel,
        UIShopBoxPanel,
        UIRewardGetPanel,
        UIKillerInfoPanel,
        UIDrawingPanel,
        UIDrawingDetailPanel,
        UISettingPanel,
        /// <summary>
        /// The last member is 46; appending below it keeps every existing panel's number.
        /// </summary>
        UIGameSettingObjPanel,
    }
    #endregion

    #region UI组件方向
    /// <summary>
    /// Horizontal is 0 and Vertical is 1.
    /// </summary>
    public enum EDirection
    {
        /// <summary>
        /// 水平
        /// </summary>
        Horizontal,
        /// <summary>
        /// 垂直
        /// </summary>
        Vertical
    }
    #endregion

    #region 协议用枚举
    /// <summary>
    /// Every member has an explicit value, so declaration order does not affect the numbers. For
    /// example, EVENT_XML_DONE (-80001) sorts below EVENT_DOWNLOAD_COMPLETE (-30001) although it is
    /// declared after it. A new member without an initializer added after EVENT_BATTLEEND would
    /// take 1005.
    /// </summary>
    public enum Enum_eventID
    {
        /// <summary>
        /// 公共类
        /// 下载完成
        /// </summary>
        EVENT_DOWNLOAD_COMPLETE = -30001,
        /// <summary>
        /// 加载xml完成
        /// </summary>
        EVENT_XML_DONE = -80001, 

        /// <summary>
        /// 新手引导用到的触发
        /// </summary>
        EVENT_CTRLDOWN_DONE = 1,
        /// <summary>
        /// 加载地图
        /// </summary>
        EVENT_LOADMAP=1001,
        /// <summary>
        /// 卸地图
        /// </summary>
        EVENT_UNLOADMAP = 1002,
        /// <summary>
        /// 战力值改变
        /// </summary>
        EVENT_UPDATEPOWERVALUE = 1003,
        /// <summary>
        /// 战斗结束
        /// </summary>
        EVENT_BATTLEEND = 1004,
    }
    public enum Enum_netApi
    {
        /// <summary>
        /// Event_test1 is 0, and the list counts up to Event_BigMapData_REQ at 10.
        /// </summary>
        Event_test1,
        Event_test2,
        Event_ConnectionState,
        Event_Disconnected,     //Kbe断开连接
        Event_KBE_ERR,          //Kbe返回的错误
        Event_Game_ERR,         //Game返回的错误
        EVENT_GET_VERSION,      //获取版本号
        EVENT_LOGIN_REQ,        //请求玩家是否创建了世界地图
        Event_CreateRole_REQ,   //请求创角
        Event_WorldMapData_REQ, //刷新地图数据
        Event_BigMapData_REQ,   //获得大地图
    };

    #endregion


    #region 实体

    /// <summary>
    /// Values run from ALPHADISCIPLE at 0 through StrongholdRadialFill at 19, with Timer at 8.
    /// </summary>
    public enum Enum_Entity
    {
        ALPHADISCIPLE,  //站立不运动
        ALPHADCARRIAGE, //站立不运动
        ALPHADECRATION, //静态装饰物
        DISCIPLE,       //会运动
        RankDisciple,   //会运动
        CARRIAGE,       //包括怪物
        DECRATION,      //包括宝箱等四属性影响的
        DYNAMICDECRATION,     //会跟着镜头动
        Timer,
        TimerLoop,
        Timewait,
        AI,
        Hub,
        MapMask,
        Bubble,
        NavTeam,
        Cargo,
        GuideAction, 
        Guide, 
        StrongholdRadialFill,
    }

    /// <summary>
    /// GAME and STRONGHOLD are pinned to 8 and 9, and Decoratio has no initializer, so it takes 10.
    /// Because 0 is not a member, default(Enum_LAYERS) matches none of them.
    /// </summary>
    public enum Enum_LAYERS
    {
        GAME = 8,
        STRONGHOLD=9, 
        Decoratio
    }

    /// <summary>
    /// Freight is 0, so a defaulted state is Freight, not Idle (3).
    /// </summary>
    public enum Enum_DiscipleState
    {
        Freight,    //运动
        Carry,      //搬运
        Battleing, //战斗
        Idle,       //待机
    }
    #endregion

    /// <summary>
    /// Left, Middle and Right are 0, 1 and 2, the same numbers as EItemOperateUIPos, but the types
    /// differ, so converting between them needs an explicit cast.
    /// </summary>
    public enum EnumItemLegendMono
    {
        Left,
        Middle,
        Right,
    }
    /// <summary>
    /// 按键状态
    /// </summary>
    public enum Enum_KeyboardStatus
    {
        /// <summary>
        /// Down is 0, Up is 1 and Now is 2.
        /// </summary>
        Down,
        Up,
        Now,
        Press,
    }

    //一级详情界面
    public enum EItemOperateUIPos
    {
        Left,
        Middle,
        Right,
    }

    /// <summary>
    /// Values run none 0, BornCar 1, DeathCar 2, IdleCar 3, Idle 4, Patrol 5, Move 6, Death 7,
    /// Attack 8, Victory 9, ChangeFight 10, FixPos 11, Together 12 and Cheer 13. Names shared with
    /// Enum_anim carry other numbers there, such as Death 9 and Cheer 10, so a numeric cast between
    /// the two does not keep the meaning.
    /// </summary>
    public enum Enum_StateID
    {
        none,
        BornCar,         //出生
        DeathCar,        //死亡
        IdleCar,        //站立不动
        Idle,           //空闲
        /// <summary>
        /// 巡逻
        /// </summary>
        Patrol,
        Move,           //移动
        Death,          //死亡

        Attack,         //攻击
        Victory,        //胜利

        ChangeFight,        //格子里的战斗通用
        /// <summary>
        /// 奔向驻守点
        /// </summary>
        FixPos,
        /// <summary>
        /// 到驻守点
        /// </summary>
        Together,
        /// <summary>
        /// 欢呼
        /// </summary>
        Cheer,  

    }

    /// <summary>
    /// player is 0 and is the default; enemy is 1.
    /// </summary>
    public enum Enum_Team
    {
        /// <summary>
        /// 玩家
        /// </summary>
        player,
        /// <summary>
        /// 敌人
        /// </summary>
        enemy
    }
    /// <summary>
    /// work is 0, fight is 1 and cheer is 2.
    /// </summary>
    public enum Enum_FightOrWork
    {
        /// <summary>
        /// 搬运
        /// </summary>
        work,
        /// <summary>
        /// 战斗
        /// </summary>
        fight,
        /// <summary>
        /// 欢呼
        /// </summary>
        cheer,
        None,
    }
    /// <summary>
    /// main is pinned to 1, so 0, the default, matches no member.
    /// </summary>
    public enum Enum_GameMap
    {
        /// <summary>
        /// 大世界
        /// </summary>
        main = 1,
    }
    /// <summary>
    /// Values 1000 through 1006 are contiguous, so a number n names a member when 1000 &lt;= n
    /// &lt;= 1006; for example, 1003 is OldWood. Zero, the default, is not a member.
    /// </summary>
    public enum Enum_Prop
    {
        Linpai = 1000,
        Coin = 1001,
        Gold = 1002,
        OldWood = 1003,
        HuangHeLou = 1004,
        DaYanTa = 1005,
        TieZhangGui = 1006
    }

    /// <summary>
    /// none is 0 and topBack_Bag is 1.
    /// </summary>
    public enum Enum_topMenuTitle
    {
        none,
        /// <summary>
        /// 背包界面
        /// </summary>
        topBack_Bag,
    }

    //道具大操作界面icon
    public enum EItemTaskUIBtnState
    {
        /// <summary>
        /// Goto is 0, Reward is 1 and RewardAds is 2.
        /// </summary>
        Goto,
        Reward,
        RewardAds,
    }
}

namespace UnityEngine.UI.Extensions
{
    /// <summary>
    /// Values run from Vertical at 0 through DiagonalRightToLeft at 3. The enum is declared in this
    /// file but sits inside UnityEngine.UI.Extensions, beside that namespace's other types.
    /// </summary>
    public enum GradientDir
    {
        Vertical,
        Horizontal,
        DiagonalLeftToRight,
        DiagonalRightToLeft
    }

    /// <summary>
    /// Global is 0 and is the default; Local is 1.
    /// </summary>
    public enum GradientMode
    {
        Global,
        Local
    }
}

namespace HotFix_Project
{
    /// <summary>
    /// Post types of a building, as the Stronghold_Config postType numbers.
    /// </summary>
    public enum Enum_OperateType
    {
        None = 0,
        DiZi = 1000,
        Truck = 2000,
        YunHuo = 3000,
        FangZi = 4000,
        XiaKe = 5000,
        LuHuo = 6100,
        YaoCai = 6200,
        JiuGang = 7100,
        GuWu = 7200,
        LuoGu = 8100,
        WuQiJia = 8200,
        TieZhan = 9100,
        KuangShi = 9200,
    }

    /// <summary>
    /// Legend post types, as the LegendBuilding_Config legType numbers.
    /// </summary>
    public enum Enum_LegendType
    {
        LegendModuleOne = 1000,
        LegendModuleTwo = 1500,
        LegendModuleThree = 1600,
        LegendModuleFour = 1700,
        LegendModuleFive = 2000,
        LegendModuleSix = 2500,
        LegendModuleSeven = 2600,
        LegendModuleEight = 2700,
        LegendModuleNight = 3000,
        LegendModuleTenAddOne = 3500,
        LegendModuleTenAddTwo = 3600,
        LegendModuleTenAddThree = 3700,
    }

    /// <summary>
    /// Sprite names in altas_Operate.
    /// </summary>
    public enum Enum_Operate
    {
        Operate_btn_button_3,
        Operate_btn_button_4,
        Operate_btn_button_5,
        Operate_btn_button_6,
        Operate_btn_button_8,
    }

    /// <summary>
    /// Sprite names in altas_Common.
    /// </summary>
    public enum Enum_Common
    {
        Common_img_lv_1,
        Common_img_lv_2,
        Common_img_lvup,
        Common_img_plus,
    }

    /// <summary>
    /// Sprite names in altas_Killer.
    /// </summary>
    public enum Enum_Killer
    {
        Killer_img_weizhi,
    }

    /// <summary>
    /// UI prefab names.
    /// </summary>
    public enum Enum_UIAsset
    {
        ItemOperateUI,
    }

    /// <summary>
    /// Const_Config row IDs. AmmoForKillerCount is 1: the tokens one recruit costs.
    /// </summary>
    public enum Enum_ConstConfigItem
    {
        AmmoForKillerCount = 1,
    }

    /// <summary>
    /// Items_Config type codes. Disciple is 4: a reward that unlocks a hero.
    /// </summary>
    public enum PropType
    {
        Disciple = 4,
    }

    /// <summary>
    /// Treasure_Config type codes: goods is 1, box is 2.
    /// </summary>
    public enum Enum_GoodType
    {
        goods = 1,
        box = 2,
    }
}
