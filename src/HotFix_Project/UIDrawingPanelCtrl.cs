/*
 * Runs the panel that lists the legend buildings that can be built at one stronghold. SetInfo
 * stores the stronghold id. ButtonOpen then builds one row per LegendBuilding_Config, cloned from
 * a template, leaving out the building the current role already has at that stronghold and placing
 * affordable rows before unaffordable ones. Choosing an affordable row spends the two ingredients
 * and the coins, records the building through RecordLegend, which recalculates combat power and
 * saves, then refreshes the operate panel and closes. ButtonClose destroys every row under the
 * grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class UIDrawingPanelCtrl : CtrlBase
    {
        /// <summary>
        /// Typed view created in OnCreat; every other method reads it, so OnCreat must run before
        /// they do.
        /// </summary>
        private UIDrawingPanel panel;

        private Role role;

        /// <summary>
        /// Stronghold id taken from objs[0] in SetInfo; it stays 0 if SetInfo never runs, and its
        /// string form is the key into dict_strongLegend.
        /// </summary>
        private int nowBuildID = 0;

        /// <summary>
        /// Created lazily in CreateItems; ClearItems calls Clear on it, so it relies on CreateItems
        /// having run first.
        /// </summary>
        private List<ItemDrawing> list_itemDrawing;

        //初始化UIDrawingPanelCtrl，只执行一次
        public override void Init(Enum_uiOpenApi _uiOpenApi)
        {
            // The open api is stored on every call, but the type and switch settings are applied
            // only on the first.
            uiOpenApi = _uiOpenApi;
            if (!isInit)
            {
                uiType = Enum_uiType.ui;
                uiOpenWith = Enum_uiSwitchType.none;
                uiCloseWith = Enum_uiSwitchType.none;

                hasMask = true;//显示遮罩
                base.Init(_uiOpenApi);

                isInit = true;
            }
            else
            {
                // On later calls the base view is built again only when its GameObject has been
                // destroyed.
                if (go == null)
                {
                    base.Init(_uiOpenApi);
                }
            }
        }
        //注册事件
        public override void RegisterEvent()
        {
            base.RegisterEvent();
        }
        //进入时
        public override void OnEnter()
        {
            base.OnEnter();
        }
        //离开前
        public override void OnLeave()
        {
            base.OnLeave();
        }
        //按钮打开
        public override void ButtonOpen()
        {
            base.ButtonOpen();
            (ManagerBase<CtrlManager>.instance.dict_ctrl[Enum_ui.UIMaskPanel] as UIMaskPanelCtrl)?.SetMaskColor(Color.white);//遮罩设为白色

            // Rows are rebuilt on every open and destroyed again in ButtonClose, so item counts
            // are read fresh each time.
            CreateItems();
        }
        //按钮关闭
        public override void ButtonClose()
        {
            base.ButtonClose();
            (ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIMaskPanel) as UIMaskPanelCtrl).SetMaskColor(Color.clear);//遮罩清除


            ClearItems();
        }
        //创建时
        public override void OnCreat(object[] objs)
        {
            base.OnCreat(objs);
            // The view must be added and cast before SetBtnClick runs, because SetBtnClick reads
            // panel.btn_close.
            ui = go.AddComponent<UIDrawingPanel>();
            ui.InitPanel(this);
            panel = ui as UIDrawingPanel;

            SetBtnClick();
            SetTextContent();
            SetImgContent();

            InitLogic();
            ShowUI();
        }

        public override void InitLogic()
        {
            GameExtra.AutoScaleWithScreen(panel.trs_full, Enum_uiAutoScaleWith.all);
        }

        public override void SetImgContent()
        {
        }
        public override void SetTextContent()
        {
        }

        public override void SetBtnClick()
        {
            // Closing without choosing shows the operate panel's Bottom again, the same as a
            // successful choice does.
            panel.btn_close.onClick.AddListener(() =>
            {
                (ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIOperatePanel) as UIOperatePanelCtrl)
                .trs.Find("Bottom").gameObject.SetActive(true);
                CloseUI();
            });
        }


        //---------------------------↑↑↑基础方法↑↑↑-------------------------------
        //---------------------------↓↓↓逻辑方法↓↓↓-------------------------------

        public class ItemDrawing
        {
            public int nowBuildID;
            public LegendBuilding_Config config;
            public Transform trs;
            public Image imgFrame;
            public Image imgIcon;
            public Text textName;
            public Button btnChoose;
            public Image imgMake1Icon;
            public Text textMake1Name;
            public Text textMake1Count;
            public Image imgMake2Icon;
            public Text textMake2Name;
            public Text textMake2Count;
            public Text textPrice;
            /// <summary>
            /// Finds each of the eleven children by exact name under the cloned template; the
            /// template must contain all of them, each with the matching component.
            /// </summary>
            public ItemDrawing(LegendBuilding_Config _config, Transform _trs, int _nowBuildID)
            {
                config = _config;
                trs = _trs;
                nowBuildID = _nowBuildID;

                imgFrame = trs.Find("imgFrame").GetComponent<Image>();
                imgIcon = trs.Find("imgIcon").GetComponent<Image>();
                textName = trs.Find("textName").GetComponent<Text>();
                btnChoose = trs.Find("btnChoose").GetComponent<Button>();
                imgMake1Icon = trs.Find("imgMake1Icon").GetComponent<Image>();
                textMake1Name = trs.Find("textMake1Name").GetComponent<Text>();
                textMake1Count = trs.Find("textMake1Count").GetComponent<Text>();
                imgMake2Icon = trs.Find("imgMake2Icon").GetComponent<Image>();
                textMake2Name = trs.Find("textMake2Name").GetComponent<Text>();
                textMake2Count = trs.Find("textMake2Count").GetComponent<Text>();
                textPrice = trs.Find("textPrice").GetComponent<Text>();
            }

            /// <summary>
            /// Fills the row from its config, showing each ingredient as held/needed, for example
            /// "3/5" when 3 are held and the config asks for 5, then sets the button's look.
            /// </summary>
            public void RefreshUI()
            {
                ManagerBase<SpriteManager>.instance.SetImgSprite(imgFrame, Enum_Altas.altas_Drawing.ToString(), config.frameImg);
                ManagerBase<SpriteManager>.instance.SetImgSprite(imgIcon, Enum_Altas.altas_Drawing.ToString(), config.img);
                imgIcon.SetNativeSize();

                textName.text = config.name;

                Items_Config itemConfig = ManagerBase<XmlManager>.instance.GetConfigData<Items_Config>(config.item1_Id);
                ManagerBase<SpriteManager>.instance.SetImgSprite(imgMake1Icon, Enum_Altas.altas_Item.ToString(), itemConfig.iconName);
                imgMake1Icon.SetNativeSize();

                textMake1Name.text = itemConfig.name;
                int curCount = ManagerBase<PropManager>.instance.GetPropCount(itemConfig.ID);
                int needCount = config.item1_Num;
                textMake1Count.text = curCount + "/" + needCount;

                itemConfig = ManagerBase<XmlManager>.instance.GetConfigData<Items_Config>(config.item2_Id);
                ManagerBase<SpriteManager>.instance.SetImgSprite(imgMake2Icon, Enum_Altas.altas_Item.ToString(), itemConfig.iconName);
                imgMake2Icon.SetNativeSize();

                textMake2Name.text = itemConfig.name;
                int curCount2 = ManagerBase<PropManager>.instance.GetPropCount(itemConfig.ID);
                int needCount2 = config.item2_Num;
                textMake2Count.text = curCount2 + "/" + needCount2;

                textPrice.text = GameCommon.IntToString(config.cost);

                CheckCanChoose();
            }

            //检查能否选择
            void CheckCanChoose()
            {
                // Applies the same three tests as CreateItems and the click handler, in the same
                // order: first ingredient, second ingredient, then coins. The first failure greys
                // the button; passing all three sets the material to null, which restores the
                // default look.
                int curCount = ManagerBase<PropManager>.instance.GetPropCount(config.item1_Id);
                int needCount = config.item1_Num;
                if (curCount < needCount)
                {
                    btnChoose.GetComponent<Image>().material = ManagerBase<MaterialManager>.instance.GetMaterial("material_grey");
                    return;
                }
                curCount = ManagerBase<PropManager>.instance.GetPropCount(config.item2_Id);
                needCount = config.item2_Num;
                if (curCount < needCount)
                {
                    btnChoose.GetComponent<Image>().material = ManagerBase<MaterialManager>.instance.GetMaterial("material_grey");
                    return;
                }
                if (ManagerBase<PropManager>.instance.GetPropCount(Enum_Prop.Coin) < config.cost)
                {
                    btnChoose.GetComponent<Image>().material = ManagerBase<MaterialManager>.instance.GetMaterial("material_grey");
                    return;
                }
                btnChoose.GetComponent<Image>().material = null;
            }
        }

        public override void SetInfo(object[] objs = null, Action<object[]> callBack = null)
        {
            base.SetInfo(objs, callBack);
            // objs[0] must be a boxed int; a null array or a value of another type throws here.
            nowBuildID = (int)objs[0];
        }

        void CreateItems()
        {
            if (list_itemDrawing == null)
            {
                list_itemDrawing = new List<ItemDrawing>();
            }
            // Starts empty so a second open does not keep rows from the first.
            list_itemDrawing.Clear();

            int legendBuildID = 0;
            // The role is read through lastUserName from localData, while RecordLegend uses
            // RoleManager.instance.role.
            role = ManagerBase<RoleManager>.instance.localData.dictRole[ManagerBase<RoleManager>.instance.localData.lastUserName];
            // legendBuildID stays 0 when the role has no legend data or no entry for this
            // stronghold, so no config is skipped unless one has ID 0.
            if (role.strongLegendData != null)
            {
                string key = nowBuildID.ToString();
                if (role.strongLegendData.dict_strongLegend.ContainsKey(key))
                {
                    legendBuildID = role.strongLegendData.dict_strongLegend[key].legendBuildID;
                }
            }

            List<IConfig> configList = ManagerBase<XmlManager>.instance.GetConfigList<LegendBuilding_Config>();
            // Height is 175 per config, counting the owned building too, so the grid can be one
            // row taller than the rows it holds.
            panel.trs_grid.rectTransform().sizeDelta = new Vector2(600, 175 * configList.Count);

            LegendBuilding_Config moveToConfig = null;

            List<LegendBuilding_Config> list_config_NotHave = new List<LegendBuilding_Config>();
            List<LegendBuilding_Config> list_config_NotSatisfy = new List<LegendBuilding_Config>();
            for (int i = 0; i < configList.Count; i++)
            {
                LegendBuilding_Config config = configList[i] as LegendBuilding_Config;
                // The building already at this stronghold is left out of both lists.
                if (legendBuildID == config.ID)//判断是不是已拥有的传奇建筑
                {
                    continue;
                }
                // A config that fails any of the three cost checks goes to list_config_NotSatisfy;
                // it still gets a row, shown greyed.
                if (ManagerBase<PropManager>.instance.GetPropCount(config.item1_Id) < config.item1_Num)
                {
                    list_config_NotSatisfy.Add(config);
                    continue;
                }
                if (ManagerBase<PropManager>.instance.GetPropCount(config.item2_Id) < config.item2_Num)
                {
                    list_config_NotSatisfy.Add(config);
                    continue;
                }
                if (ManagerBase<PropManager>.instance.GetPropCount(Enum_Prop.Coin) < config.cost)
                {
                    list_config_NotSatisfy.Add(config);
                    continue;
                }
                list_config_NotHave.Add(config);
            }
            // Union keeps order, with affordable configs first. For example, NotHave [A, C] and
            // NotSatisfy [B] give A, C, B; Union also drops any duplicates.
            List<LegendBuilding_Config> list_config = list_config_NotHave.Union(list_config_NotSatisfy).ToList();
            int index = 0;
            for (int i = 0; i < list_config.Count; i++)
            {
                moveToConfig = list_config[i];
                // Each row is a copy of the template; the copy is made active below.
                GameObject go = UnityEngine.Object.Instantiate(panel.trs_demo1.gameObject);

                // The lambdas below capture this per-loop item, so each button acts on its own
                // config.
                ItemDrawing item = new ItemDrawing(moveToConfig, go.transform, nowBuildID);
                item.RefreshUI();

                GameExtra.Identity(item.trs, panel.trs_grid);
                // index rises with i, so row n sits at y = -175·n; for example, the third row is
                // at -350.
                item.trs.localPosition = new Vector3(570, -175 * index, 0);
                item.trs.name = moveToConfig.ID.ToString();

                // Costs are checked again when the button is clicked because counts may have
                // changed since RefreshUI. A failed check shows a tip and returns without spending
                // anything.
                item.btnChoose.onClick.AddListener(() =>
                {
                    int curCount = ManagerBase<PropManager>.instance.GetPropCount(item.config.item1_Id);
                    int needCount = item.config.item1_Num;
                    if (curCount < needCount)
                    {
                        GameCommon.ShowTip(new object[] { 0, "道具不足！" });
                        return;
                    }
                    int curCount2 = ManagerBase<PropManager>.instance.GetPropCount(item.config.item2_Id);
                    int needCount2 = item.config.item2_Num;
                    if (curCount2 < needCount2)
                    {
                        GameCommon.ShowTip(new object[] { 0, "道具不足！" });
                        return;
                    }
                    if (ManagerBase<PropManager>.instance.GetPropCount(Enum_Prop.Coin) < item.config.cost)
                    {
                        GameCommon.ShowTip(new object[] { 0, "铜币不足！" });
                        return;
                    }
                    //消耗道具
                    ManagerBase<PropManager>.instance.Add(item.config.item1_Id, -item.config.item1_Num);
                    ManagerBase<PropManager>.instance.Add(item.config.item2_Id, -item.config.item2_Num);
                    ManagerBase<PropManager>.instance.Add(Enum_Prop.Coin, -item.config.cost);
                    // Runs after the three deductions, so the saved state already reflects what
                    // was spent.
                    RecordLegend(nowBuildID, item.config.ID);

                    //刷新操作界面显示
                    (ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIOperatePanel) as UIOperatePanelCtrl)
                    .trs.Find("Bottom").gameObject.SetActive(true);
                    (ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIOperatePanel) as UIOperatePanelCtrl).RefreshLegendBtns();


                    CloseUI();
                });

                // The icon must carry a Button; clicking it opens the detail panel with this
                // config's ID.
                item.imgIcon.GetComponent<Button>().onClick.AddListener(() =>
                {
                    ManagerBase<UIManager>.instance.OpenUI(ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIDrawingDetailPanel), new object[] { item.config.ID });
                });

                item.trs.gameObject.SetActive(true);
                index++;
            }
        }

        /// <summary>
        /// 记录据点建造的传奇建筑（图例ID、战力差），刷新地图显示并保存
        /// </summary>
        public static void RecordLegend(int nowBuildID, int legendBuildID)
        {
            // Works on RoleManager.instance.role and saves it, so it can be called without an open
            // panel.
            Role role = ManagerBase<RoleManager>.instance.role;
            Dictionary<string, StrongLegendItem> dict = role.strongLegendData.dict_strongLegend;
            string key = nowBuildID.ToString();
            // A null placeholder makes the dict[key] read below valid for a stronghold that has no
            // entry yet.
            if (!dict.ContainsKey(key))
            {
                dict.Add(key, null);
            }
            // Adds up the zhanli of every entry in the previous building's listConfig; this stays
            // 0 when the stronghold had no building.
            int preZhanLiValue = 0;
            StrongLegendItem legendItem = dict[key];
            if (legendItem != null)
            {
                for (int k = 0; k < legendItem.listConfig.Count; k++)
                {
                    preZhanLiValue += ManagerBase<XmlManager>.instance.GetConfigData<Post_LegendBuilding_Config>(legendItem.listConfig[k]).zhanli;
                }
            }

            // The new item replaces the old one outright, so the old building's entries are
            // dropped.
            StrongLegendItem legendBuild = new StrongLegendItem(legendBuildID);
            dict[key] = legendBuild;
            LegendBuilding_Config legendConfig = ManagerBase<XmlManager>.instance.GetConfigData<LegendBuilding_Config>(legendBuildID);

            for (int j = 0; j < legendConfig.arr_legType.Length; j++)
            {
                // arr_legType holds ids as strings; int.Parse throws on a non-numeric entry.
                Post_LegendBuilding_Config legTypeConfig = ManagerBase<XmlManager>.instance.GetConfigData<Post_LegendBuilding_Config>(int.Parse(legendConfig.arr_legType[j]));
                dict[key].listConfig.Add(legTypeConfig.ID);
            }

            ManagerBase<GameManager>.instance.UpLegendStronghold(legendBuildID, nowBuildID);

            int zhanli = 0;
            for (int k = 0; k < dict[key].listConfig.Count; k++)
            {
                zhanli += ManagerBase<XmlManager>.instance.GetConfigData<Post_LegendBuilding_Config>(dict[key].listConfig[k]).zhanli;
            }
            // Only the difference is added. For example, an old total of 120 and a new total of
            // 200 add 80; a first build adds the full new total.
            role.roleOperateData.AddBuildingsZhanLi(zhanli - preZhanLiValue);
            ManagerBase<RoleManager>.instance.Save();
        }

        void ClearItems()
        {
            list_itemDrawing.Clear();

            // Walks backwards because DestroyImmediate removes each child at once, which would
            // shift the higher indices. Every child of the grid is destroyed, not only the rows
            // made here.
            for (int i = panel.trs_grid.childCount - 1; i >= 0; i--)
            {
                GameObject.DestroyImmediate(panel.trs_grid.GetChild(i).gameObject);
            }
        }


    }
}
