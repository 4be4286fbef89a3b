/*
 * Builds and refreshes a ranking panel that lists the player alongside every faction row of the
 * Power_Config table, ordered by combat power. When the panel is created, InitLogic requests the
 * ItemRank prefab through DownLoadManager. Its callback, CreateRankItem, computes the ranking with
 * CreateRankInitData and instantiates one ItemRank row per entry, keeping the rows in _itemRanks.
 * Each later ButtonOpen recomputes the ranking and rewrites those same rows in place by index.
 * Opening and closing also switch the shared mask panel's color between black and white.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    //!!!通过此工具生成，再编写
    public class UIRankPanelCtrl : CtrlBase
    {
        UIRankPanel panel;// 界面脚本
        /// <summary>
        /// Rows created by CreateRankItem, in rank order; null until the prefab load callback has
        /// run, and ButtonOpen skips its refresh while it is null or empty.
        /// </summary>
        List<ItemRank> _itemRanks = null;
        /// <summary>
        /// Used as the world position of each new row before it is parented, but the localPosition
        /// assigned afterwards replaces it.
        /// </summary>
        public Vector2 pos;//创建坐标点
        /// <summary>
        /// One ranking entry: the faction config, or a made-up one for the player, and the power
        /// value the list is sorted by.
        /// </summary>
        public class RankModel
        {
            public Power_Config powCfg;//势力表配置
            public int zhanLi;//战力值
        }

        //初始化UI数据
        public override void Init(Enum_uiOpenApi _uiOpenApi)
        {
            //在这里添加此界面的打开方式：特殊模式or位置树模式
            uiOpenApi = _uiOpenApi;
            // The type and mask fields are set only on the first call; later calls rerun base.Init
            // only while go is null and leave those fields at their first values.
            if (!isInit)
            {
                uiType = Enum_uiType.ui; //界面的类型
                uiOpenWith = Enum_uiSwitchType.none;  //打开模式 //types = UIOpenWithTypes.Third_Type;
                uiCloseWith = Enum_uiSwitchType.none; //关闭模式
                hasMask = true;                     //是否有蒙板
                base.Init(_uiOpenApi);
                isInit = true;
            }
            else
            {
                if (go == null)
                {
                    base.Init(_uiOpenApi);
                }
            }
        }
        //注册事件
        public override void RegisterEvent() { base.RegisterEvent(); }
        //查看界面
        public override void OnEnter()
        {
            base.OnEnter();
        }
        //离开界面(未激活)
        public override void OnLeave()
        {
            base.OnLeave();
        }
        //界面打开的按钮
        public override void ButtonOpen()
        {
            base.ButtonOpen();
            // The as-cast gives null if this entry is not a UIMaskPanelCtrl, and ?. then skips the
            // color change; black set here is turned back to white in ButtonClose.
            var maskCtrl = ManagerBase<CtrlManager>.instance.dict_ctrl[Enum_ui.UIMaskPanel] as UIMaskPanelCtrl;
            maskCtrl?.SetMaskColor(Color.black);
            // Rows exist only after the ItemRank prefab has loaded; until then CreateRankItem
            // builds them from fresh data itself, so nothing is refreshed here.
            if (_itemRanks == null || _itemRanks.Count == 0)
                return;
            var rankModels = CreateRankInitData();

            // Rows are reused by index, so _itemRanks must hold at least as many rows as there are
            // ranking entries, as it does when the Power_Config list has not grown since
            // CreateRankItem ran; rank numbers start at 1.
            for (int i = 0; i < rankModels.Count; i++)
            {
                var item = _itemRanks[i];
                item.PowerCfg = rankModels[i];
                item.UpdateDataByCfg(i + 1, rankModels[i].powCfg.name);
            }
        }

        //界面关闭的按钮
        public override void ButtonClose()
        {
            base.ButtonClose();
            var maskCtrl = ManagerBase<CtrlManager>.instance.dict_ctrl[Enum_ui.UIMaskPanel] as UIMaskPanelCtrl;
            maskCtrl?.SetMaskColor(Color.white);
        }
        //UI创建完成
        public override void OnCreat(params object[] objs)
        {
            base.OnCreat(objs);

            // The component and the panel reference must exist before the setup calls below, which
            // read panel.
            ui = go.AddComponent<UIRankPanel>(); //挂载脚本
            ui.InitPanel(this); //界面脚本使用 控制脚本
            panel = ui as UIRankPanel;

            ShowUI();  //界面弹出的方式
            SetBtnClick(); // 设置按钮点击  
            SetTextContent(); //设置文本内容  
            SetImgContent(); //设置图片内容
            InitLogic();//逻辑方法
        }

        //初始化逻辑
        public override void InitLogic()
        {
            // Runs last in OnCreat, after SetBtnClick has already added a close listener.
            GameExtra.AutoScaleWithScreen(panel.transform, Enum_uiAutoScaleWith.all);

            // CreateRankItem is passed as the callback and receives the loaded prefab as objs[0].
            ManagerBase<DownLoadManager>.instance.AddDown("ItemRank", Enum_abType.Item, CreateRankItem);
            // Clears the close listener SetBtnClick just added, so exactly one close listener
            // remains on the button.
            panel.btn_close.onClick.RemoveAllListeners();
            panel.btn_close.onClick.AddListener(delegate
            {
                ManagerBase<UIManager>.instance.CloseUI(this);
            });
        }

        //设置图片内容
        public override void SetImgContent() { }

        ///设置文本内容
        public override void SetTextContent()
        {
        }

        //设置按钮
        public override void SetBtnClick()
        {
            // This listener is removed again by the RemoveAllListeners in InitLogic, which OnCreat
            // calls afterwards.
            panel.btn_close.onClick.AddListener(delegate
            {
                ManagerBase<UIManager>.instance.CloseUI(this);
            });
        }

        //设置打开界面传输信息
        public override void SetInfo(object[] objs = null, Action<object[]> callBack = null)
        {
            base.SetInfo(objs, callBack);

        }

        /// <summary>
        /// Hold the most recently instantiated row; each CreateRankItemObj call overwrites both.
        /// </summary>
        public GameObject gameObject { get; set; }
        public Transform transform { get; set; }

        /// <summary>
        /// Returns the player plus one entry per Power_Config row, sorted from highest to lowest
        /// power. A faction's power starts as the sum of its own column over the first unlockCount
        /// PowerList_Config rows. It is then reduced once for each of its listed strongholds that
        /// is unlocked.
        /// </summary>
        public List<RankModel> CreateRankInitData()
        {
            var rankList = new List<RankModel>();//汇总的排名数据
            // 读取玩家数据 
            Power_Config powCfg = new Power_Config();
            powCfg.ID = -1;
            powCfg.name = "斧头帮";
            long zhanLi = ManagerBase<RoleManager>.instance.role.roleOperateData.ComputeRoleZhanLi();//玩家战力
                                                                                                    //玩家排名数据
            rankList.Add(new RankModel { powCfg = powCfg, zhanLi = (int)zhanLi });

            // 读取动态数据

            int unlockCount = ManagerBase<StrongholdManager>.instance.GetUnlockStrongholdCount();
            Debug.Log("全局已解锁据点数ID: " + unlockCount);
            var buildingDatas = ManagerBase<StrongholdManager>.instance.GetBuildingData();

            // IDs of unlocked buildings; the reduction step below looks faction strongholds up in
            // this list.
            var buildingIDList = new List<int>();

            foreach (var item in buildingDatas)
            {
                if (item.Value.buildingUnlock == true)
                {
                    buildingIDList.Add(item.Value.buildingid);
                }
            }



            // Copied into a typed list so rows can be indexed by unlock count below.
            var cfg_PowerList = ManagerBase<XmlManager>.instance.GetConfigList<PowerList_Config>();

            var powerList = new List<PowerList_Config>();
            var powCfg1 = cfg_PowerList[0] as PowerList_Config;

            for (int i = 0; i < cfg_PowerList.Count; i++)
            {
                PowerList_Config powerListCfg = cfg_PowerList[i] as PowerList_Config;
                powerList.Add(powerListCfg);
            }

            var cfg_Power = ManagerBase<XmlManager>.instance.GetConfigList<Power_Config>();
            for (int i = 0; i < cfg_Power.Count; i++)
            {
                Power_Config powerCfg = cfg_Power[i] as Power_Config;

                int strongholdsAdd = 0;

                var buildingID = new List<int>();

                var scaleZhanli = new List<float>();
                // A Strongholds value of exactly "0" means no strongholds. Otherwise Strongholds
                // and scaleZhanli are parallel comma lists, parsed with int.Parse and float.Parse,
                // which throw on non-numbers. scaleZhanli needs at least as many entries as
                // Strongholds.
                if (powerCfg.Strongholds != "0")
                {
                    buildingID = powerCfg.Strongholds.Split(',').Select(s => int.Parse(s)).ToList();
                    scaleZhanli = powerCfg.scaleZhanli.Split(',').Select(s => float.Parse(s)).ToList();
                }
                // Each faction ID from 1000 to 1007 sums a different PowerList_Config column over
                // rows 0 to unlockCount-1, so unlockCount must not exceed the PowerList row count;
                // any other ID starts at 0. Example: unlockCount 2 with column values 300 and 500
                // gives 800.
                if (powerCfg.ID == 1000)
                {
                    for (int j = 0; j < unlockCount; j++)
                    {
                        strongholdsAdd += powerList[j].mhbZhanli;

                        Debug.Log("猛虎帮战力增加数据: " + powerList[j].mhbZhanli);

                    }
                }
                else if (powerCfg.ID == 1001)
                {
                    for (int j = 0; j < unlockCount; j++)
                    {
                        strongholdsAdd += powerList[j].wjmZhanli;

                        Debug.Log("无极门战力增加数据: " + powerList[j].wjmZhanli);
                    }
                }
                else if (powerCfg.ID == 1002)
                {
                    for (int j = 0; j < unlockCount; j++)
                    {
                        strongholdsAdd += powerList[j].tyjZhanli;

                        Debug.Log("天鹰教战力增加数据: " + powerList[j].tyjZhanli);
                    }
                }
                else if (powerCfg.ID == 1003)
                {
                    for (int j = 0; j < unlockCount; j++)
                    {
                        strongholdsAdd += powerList[j].lwcZhanli;

                        Debug.Log("练武场战力增加数据: " + powerList[j].lwcZhanli);
                    }
                }
                else if (powerCfg.ID == 1004)
                {
                    for (int j = 0; j < unlockCount; j++)
                    {
                        strongholdsAdd += powerList[j].ztsZhanli;

                        Debug.Log("张天师战力增加数据: " + powerList[j].ztsZhanli);
                    }
                }
                else if (powerCfg.ID == 1005)
                {
                    for (int j = 0; j < unlockCount; j++)
                    {
                        strongholdsAdd += powerList[j].smslZhanli;

                        Debug.Log("神秘势力战力增加数据: " + powerList[j].smslZhanli);
                    }
                }
                else if (powerCfg.ID == 1006)
                {
                    for (int j = 0; j < unlockCount; j++)
                    {
                        strongholdsAdd += powerList[j].tzgZhanli;

                        Debug.Log("铁掌柜战力增加数据: " + powerList[j].tzgZhanli);
                    }
                }
                else if (powerCfg.ID == 1007)
                {
                    for (int j = 0; j < unlockCount; j++)
                    {
                        strongholdsAdd += powerList[j].qlbqfZhanli;

                        Debug.Log("青龙兵器坊战力增加数据: " + powerList[j].qlbqfZhanli);
                    }
                }
                //动态计算据点战力增加数值
                for (int k = 0; k < buildingID.Count; k++)
                {
                    // Each unlocked stronghold cuts the current total by its own fraction, and the
                    // cuts compound. For example, 800 with fractions 0.25 then 0.5 becomes
                    // 800-200=600, then 600-300=300. The (int) cast truncates each cut.
                    if (buildingIDList.IndexOf(buildingID[k]) >= 0)
                    {
                        strongholdsAdd = strongholdsAdd - (int)(strongholdsAdd * scaleZhanli[k]);
                    }
                }


                // The descending sort that follows is stable, so entries with equal power keep
                // this insertion order, with the player ahead of any faction it ties.
                rankList.Add(new RankModel { powCfg = powerCfg, zhanLi = strongholdsAdd });
            }

            //重新赋值 降序排序
            rankList = rankList.OrderByDescending(s => s.zhanLi).ToList();

            return rankList;
        }

        //创建排行条目
        void CreateRankItem(object[] objs)
        {
            // A new row list is started on every load callback; rows from an earlier call are no
            // longer tracked in _itemRanks.
            _itemRanks = new List<ItemRank>();
            Debuger.Log(this, Color.magenta, "ItemRank_Init: ...");
            var rankModels = CreateRankInitData();
            for (int i = 0; i < rankModels.Count; i++)
            {
                CreateRankItemObj(objs, rankModels[i], i + 1, rankModels[i].powCfg.name);
            }
        }

        /// <summary>
        /// Instantiates one row from the prefab in objs[0], parents it under panel.trs_rank, and
        /// hands the entry, its 1-based rank and its name to a new ItemRank.
        /// </summary>
        public void CreateRankItemObj(object[] objs, RankModel item, int rank, string name)
        {
            GameObject itemPrefab = objs[0] as GameObject;
            gameObject = GameObjectUtils.Instantiate(itemPrefab);
            transform = gameObject.transform;

            transform.position = new Vector3(pos.x, pos.y, 0);
            // Setting parent keeps the world position just set, but the localPosition two lines
            // down replaces it, so every row starts at the same local point (320, -568).
            transform.parent = panel.trs_rank;
            transform.localScale = new Vector3(1, 1, 1);
            transform.localPosition = new Vector3(320, -568, 0);

            ItemRank itemRank = new ItemRank();

            itemRank.trs = gameObject.transform;
            // Rows are appended in rank order, which ButtonOpen relies on when it writes entry i
            // into row i.
            _itemRanks.Add(itemRank);
            itemRank.Init();
            itemRank.PowerCfg = item;
            itemRank.UpdateDataByCfg(rank, name);
        }


    }
}
