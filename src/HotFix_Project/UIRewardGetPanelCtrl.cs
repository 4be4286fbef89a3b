/*
 * Shows the rewards rolled from one or more drop configs and hands them back to the opener when
 * the confirm button is pressed. SetInfo receives a comma-separated drop ID string and loads each
 * Drop_Config. Each ButtonOpen clears the grid and the reward list, then requests the itemReward
 * prefab. The prefab callback rolls every drop and builds one row per shown item. listReward
 * collects the shown items in display order and is passed to the SetInfo callback on confirm.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

namespace HotFix_Project
{
    //!!!通过此工具生成，再编写
    public class UIRewardGetPanelCtrl : CtrlBase
    {
        UIRewardGetPanel panel;// 界面脚本
        /// <summary>
        /// Reused across SetInfo calls and cleared each time, so only the drops from the latest ID
        /// string are rolled.
        /// </summary>
        List<Drop_Config> list_dropConfig;//物品掉落数据

        public List<Drop_Config.ItemRewardClass> listReward;//奖励数据

        //初始化UI数据
        public override void Init(Enum_uiOpenApi _uiOpenApi)
        {
            //在这里添加此界面的打开方式：特殊模式or位置树模式
            uiOpenApi = _uiOpenApi;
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
        public override void OnEnter() { base.OnEnter(); }

        //离开界面(未激活)
        public override void OnLeave() { base.OnLeave(); }

        //界面打开的按钮
        public override void ButtonOpen()
        {
            base.ButtonOpen();
            ClearGrid();
            // listReward is created in InitLogic during OnCreat, so OnCreat must have run before
            // this.
            listReward.Clear();
            ManagerBase<DownLoadManager>.instance.AddDown("itemReward", Enum_abType.Item, DownItemCallBack);
        }

        //界面关闭的按钮
        public override void ButtonClose() { base.ButtonClose(); }

        //UI创建完成
        public override void OnCreat(params object[] objs)
        {
            base.OnCreat(objs);

            ui = go.AddComponent<UIRewardGetPanel>(); //挂载脚本
            ui.InitPanel(this); //界面脚本使用 控制脚本
            panel = ui as UIRewardGetPanel;

            SetBtnClick(); // 设置按钮点击  
            SetTextContent(); //设置文本内容  
            SetImgContent(); //设置图片内容

            InitLogic();//逻辑方法
            ShowUI();  //界面弹出的方式
        }

        //初始化逻辑
        public override void InitLogic()
        {
            listReward = new List<Drop_Config.ItemRewardClass>();
        }

        //设置图片内容
        public override void SetImgContent() { }

        ///设置文本内容
        public override void SetTextContent() { }

        //设置按钮
        public override void SetBtnClick()
        {
            panel.btn_confirm.onClick.AddListener(delegate
            {
                CloseUI();
                // Closes first, then passes the list reference; the receiver holds the same list
                // object that this controller clears on its next ButtonOpen.
                if (m_callBack != null)
                {
                    m_callBack(new object[] { listReward });
                }
            });
        }

        //设置打开界面传输信息
        public override void SetInfo(object[] objs = null, Action<object[]> callBack = null)
        {
            base.SetInfo(objs, callBack);
            // objs[0] must be a comma-separated string of integers; each part goes through
            // int.Parse, which throws on a non-number, and each parsed ID is looked up as a
            // Drop_Config.
            string idStr = (string)objs[0];
            if (list_dropConfig == null)
            {
                list_dropConfig = new List<Drop_Config>();
            }
            list_dropConfig.Clear();
            string[] dropIDs = idStr.Split(',');

            for (int i = 0; i < dropIDs.Length; i++)
            {
                Drop_Config cfg = ManagerBase<XmlManager>.instance.GetConfigData<Drop_Config>(int.Parse(dropIDs[i]));
                list_dropConfig.Add(cfg);
            }
        }

        //清理礼包物品展示
        void ClearGrid()
        {
            // Walks children from the last index down, because DestroyImmediate removes each child
            // at once and would shift the indices of a forward loop.
            for (int i = panel.trs_grid.childCount - 1; i >= 0; i--)
            {
                MonoBehaviour.DestroyImmediate(panel.trs_grid.GetChild(i).gameObject);
            }
        }

        //下载礼包物品展示
        void DownItemCallBack(object[] objs)
        {
            GameObject go_item = objs[0] as GameObject;
            for (int i = 0; i < list_dropConfig.Count; i++)
            {
                Drop_Config cfg_Drop = list_dropConfig[i];
                // Rerun on every open, so reopening can yield different items.
                cfg_Drop.WeightRandom();//根据权重刷物品
                                        //创建reward
                for (int k = 0; k < cfg_Drop.listItemID.Count; k++)
                {
                    Drop_Config.ItemRewardClass drop = cfg_Drop.listItemID[k];

                    // Only entries with isShow set are displayed and added to listReward; Suiji is
                    // called on each one before its count is read.
                    if (drop.isShow)
                    {
                        drop.Suiji();

                        GameObject itemObj = GameObject.Instantiate(go_item);
                        GameExtra.Identity(itemObj.transform, panel.trs_grid);
                        // Rows stack downward by 75 units using the count of rows already added:
                        // the first sits at y -40, the third at -40-150 = -190.
                        itemObj.transform.localPosition = new Vector3(160, -40 - 75 * listReward.Count, 0);

                        Image img_icon = itemObj.transform.Find("img_icon").GetComponent<Image>();
                        Text text_name = itemObj.transform.Find("text_name").GetComponent<Text>();
                        Text text_count = itemObj.transform.Find("text_count").GetComponent<Text>();

                        Items_Config iCfg = ManagerBase<XmlManager>.instance.GetConfigData<Items_Config>(drop.id);
                        text_name.text = iCfg.name;
                        text_count.text = drop.count.ToString();
                        ManagerBase<SpriteManager>.instance.SetImgSprite(img_icon, Enum_Altas.altas_Item.ToString(), iCfg.iconName);

                        listReward.Add(drop);
                    }
                }
            }
            // Grid height matches the rows shown: 4 shown items give 300.
            panel.trs_grid.rectTransform().sizeDelta = new Vector2(328, 75 * listReward.Count);
        }

    }
}
