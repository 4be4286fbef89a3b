/*
 * Shows a scrolling list of xiake that can be placed into a building. InitLogic requests the list
 * item prefab, and its callback reads the current list from KillerListController, builds the
 * scroll items through ToolA and wires each item's select button. That button places the chosen
 * xiake and goes back. ButtonOpen re-reads the list through RefreshPanel, but only after the
 * callback has filled crtKillerListData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{

    public class UIXiaKeEnterPanelCtrl : CtrlBase
    {
        private UIXiaKeEnterPanel panel;
        /// <summary>
        /// Holds the item currently highlighted; the previous one is unselected on each click.
        /// </summary>
        private ItemKillerEnterUI nowSelect;
        /// <summary>
        /// 滑动条下各项列表
        /// </summary>
        private List<ItemKillerEnterUI> listItemLoop;
        /// <summary>
        /// Holds the one-based ids 1..itemCount handed to ToolA.
        /// </summary>
        public List<int> listID;
        GameObject tempGo;
        int itemCount;  //itemLoopScroll的个数
        ToolA toolA;

        public List<KillerDataItem> crtKillerListData;
        int selectedKillerID;

        public override void Init(Enum_uiOpenApi _uiOpenApi)
        {
            uiOpenApi = _uiOpenApi;

            if (!isInit)
            {
                uiType = Enum_uiType.ui;
                uiOpenWith = Enum_uiSwitchType.none;
                uiCloseWith = Enum_uiSwitchType.none;
                hasMask = true;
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

        public override void RegisterEvent()
        {
            base.RegisterEvent();
        }

        public override void OnEnter()
        {
            base.OnEnter();
        }

        public override void OnLeave()
        {
            base.OnLeave();
        }

        //开起和关闭按钮/预留按钮事件，随每个UI确定，一般在该面板需要使用按钮时复写
        public override void ButtonOpen()
        {
            base.ButtonOpen();
            // crtKillerListData is null until DownItemCallBack runs, and toolA and listID are
            // unset until then too, so RefreshPanel has to wait for that callback.
            if (crtKillerListData == null)
            {
                return;
            }
            RefreshPanel();
        }

        public override void ButtonClose()
        {
            base.ButtonClose();

        }

        //创建
        public override void OnCreat(object[] objs)
        {
            base.OnCreat(objs);

            ui = go.AddComponent<UIXiaKeEnterPanel>();
            ui.InitPanel(this);
            panel = ui as UIXiaKeEnterPanel;

            ShowUI();

            SetBtnClick();    //添加按钮事件
            SetTextContent(); //显示本地化文字内容
            SetImgContent();  //显示本地化图片内容
            InitLogic();      //调用初始化

        }

        //初始化逻辑
        public override void InitLogic()
        {
            panel.transform.localScale = new Vector3(GameRoot.uiroot.showWidthScale, GameRoot.uiroot.showWidthScale, 1);

            // The item prefab arrives asynchronously, and the list is built in DownItemCallBack.
            ManagerBase<DownLoadManager>.instance.AddDown("ItemKillerEnterUI", Enum_abType.Item, DownItemCallBack);
        }

        public override void SetImgContent()
        {
        }

        public override void SetTextContent()
        {

        }
        //添加按钮事件
        public override void SetBtnClick()
        {
            panel.btn_close.onClick.AddListener(() =>
           {
               ManagerBase<UIManager>.instance.BackUI();
           });

            panel.btn_close1.onClick.AddListener(() =>
            {
                ManagerBase<UIManager>.instance.BackUI();
            });
        }

        public override void SetInfo(object[] objs = null, Action<object[]> callBack = null)
        {
            base.SetInfo(objs, callBack);
        }



        private void DownItemCallBack(object[] obj)
        {
            crtKillerListData = KillerListController.instance.GetKillerEnterListData();

            listID = new List<int>();
            tempGo = obj[0] as GameObject;
            itemCount = crtKillerListData.Count;

            Debug.LogFormat("+++ 可以入驻的侠客的数量： {0}", itemCount);

            // Three entries give the ids 1, 2 and 3.
            for (int i = 1; i <= itemCount; i++)
            {
                listID.Add(i);
            }

            toolA = panel.trs_grid.gameObject.AddComponent<ToolA>();
            // Each item ToolA returns is wired below; only items whose position has a data row get
            // their config filled in.
            listItemLoop = toolA.InitInfo<ItemKillerEnterUI>(551, 163, 15, tempGo, panel.scrollView_xiake, itemCount, listID);

            for (int i = 0; i < listItemLoop.Count; i++)
            {
                ItemKillerEnterUI itemLoopScroll = listItemLoop[i];
                itemLoopScroll.xiakeEnterPanelCtrl = this;

                // Item i shows the RankList_Config of row i, found by that row's ID.
                if (i < crtKillerListData.Count)
                {
                    var itemId = crtKillerListData[i].ID;

                    RankList_Config cfg = ManagerBase<XmlManager>.instance.GetConfigData<RankList_Config>(itemId);

                    itemLoopScroll.UpdateDataByCfg(cfg);
                }


                // The lambda captures this iteration's itemLoopScroll, so each button selects its
                // own item.
                itemLoopScroll.btn_select.onClick.AddListener(() =>
                {
                    Debug.Log(itemLoopScroll.index + "___" + itemLoopScroll.id);
                    if (nowSelect != null)
                    {
                        nowSelect.SetSelect(false);
                    }
                    nowSelect = itemLoopScroll;
                    nowSelect.SetSelect(true);
                    // Records the picked index in ToolA, then places the killer by its config ID
                    // and returns to the previous UI.
                    toolA.nowSelectIndex = nowSelect.index;


                    int killerID = nowSelect.rankCfg.ID;
                    KillerListController.instance.XiaKeEnterBuilding(killerID);

                    ManagerBase<UIManager>.instance.BackUI();
                });
            }

        }

        public void RefreshPanel()
        {
            crtKillerListData = KillerListController.instance.GetKillerEnterListData();
            itemCount = crtKillerListData.Count;
            toolA.itemCount = itemCount;

            // The list is cleared and refilled rather than replaced, so the list object given to
            // ToolA.InitInfo holds the new ids.
            listID.Clear();

            for (int i = 1; i <= itemCount; i++)
            {
                listID.Add(i);
            }

            // Resizes and redraws after itemCount changes.
            toolA.SetSizeDelta();
            toolA.UpdateItems();

        }
    }

}
