/*
 * Shows one selectable legend building per LegendBuilding_Config row once the "ItemLegend" prefab
 * has been loaded. Choosing one costs coin, closes this panel and the mask, and updates the
 * UIOperatePanelCtrl passed through SetInfo. The choice is recorded against that controller's
 * crtBldID. SetInfo must supply that controller before any selection is clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using DG.Tweening;
using ILRuntime.Mono.Cecil;
using ILRuntime.Runtime;
using ILRuntime.Runtime.Enviorment;
using HotFix_Project;

namespace HotFix_Project
{
    public class UIStrongLegendPanelCtrl : CtrlBase
    {
        UIStrongLegendPanel panel;
        float posY;
        ItemLegend _itemLegend;
        UIOperatePanelCtrl _uiOperatePanelCtrl;
        public Vector2 pos;
        public GameObject gameObject { get; set; }
        public Transform transform { get; set; }
        List<ItemLegend> _itemLegends;

        Role role;

        /// <summary>
        /// Same first-call and reinit rule as the other panels: full setup once, then base.Init
        /// again only when go is null.
        /// </summary>
        public override void Init(Enum_uiOpenApi _uiOpenApi)
        {
            Debuger.Log(this, Color.cyan, "Init-----------------------------");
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

        /// <summary>
        /// Opening this panel also closes the mask panel.
        /// </summary>
        public override void ButtonOpen()
        {
            base.ButtonOpen();
            Debuger.Log(this, Color.cyan, "ButtonOpen-----------------------------");
            ManagerBase<UIManager>.instance.CloseUI(ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIMaskPanel));
        }

        public override void ButtonClose()
        {
            base.ButtonClose();
            ManagerBase<UIManager>.instance.CloseUI(ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIMaskPanel));
        }

        /// <summary>
        /// SetBtnClick runs before InitLogic here, so the close listener it adds is removed again
        /// by InitLogic.
        /// </summary>
        public override void OnCreat(object[] objs)
        {
            base.OnCreat(objs);
            ui = go.AddComponent<UIStrongLegendPanel>();
            ui.InitPanel(this);
            panel = ui as UIStrongLegendPanel;
            
            ShowUI();
            SetBtnClick();
            SetTextContent();
            SetImgContent();
            InitLogic();
        }

        /// <summary>
        /// posY restarts at -81.5 and drops 160 per item, giving -81.5, -241.5, -401.5 and so on.
        /// Items are built in CreateLegendItemObjs when the prefab download completes, not here.
        /// </summary>
        public override void InitLogic()
        {
            posY = -81.5f;
            ManagerBase<DownLoadManager>.instance.AddDown("ItemLegend", Enum_abType.Item, CreateLegendItemObjs);
            panel.btn_close.onClick.RemoveAllListeners();
            panel.btn_close.onClick.AddListener(() =>
            {
                ManagerBase<UIManager>.instance.CloseUI(this);
                // Besides closing both panels, the mask colour is reset to clear; the
                // null-conditional skips this if the stored controller is not a UIMaskPanelCtrl.
                ManagerBase<UIManager>.instance.CloseUI(ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIMaskPanel));
                (ManagerBase<CtrlManager>.instance.dict_ctrl[Enum_ui.UIMaskPanel] as UIMaskPanelCtrl)?.SetMaskColor(Color.clear);
            });
        }

    

        public override void SetImgContent()
        {

        }

        public override void SetTextContent()
        {

        }

        public override void SetBtnClick()
        {
            panel.btn_close.onClick.AddListener(() => { ManagerBase<UIManager>.instance.CloseUI(this); });
        }

        /// <summary>
        /// objs[0] must be a UIOperatePanelCtrl; a null objs or a different type throws.
        /// </summary>
        public override void SetInfo(object[] objs = null, Action<object[]> callBack = null)
        {
            base.SetInfo(objs, callBack);
            _uiOperatePanelCtrl = (UIOperatePanelCtrl)objs[0];

        }


        /// <summary>
        /// objs[0] is the loaded prefab. The gameObject and transform properties end up holding the
        /// last item created.
        /// </summary>
        public void CreateLegendItemObjs(object[] objs)
        {
            _itemLegends = new List<ItemLegend>();
            GameObject itemPrefab = objs[0] as GameObject;
            var list = ManagerBase<XmlManager>.instance.GetConfigList<LegendBuilding_Config>();
            for (int i = 0; i < list.Count; i++)
            {
                gameObject = GameObjectUtils.Instantiate(itemPrefab);
                transform = gameObject.transform;
                transform.position = new Vector3(pos.x, pos.y, 0);
                // Assigning parent keeps the world position, so the local scale and position are
                // reset right after to place the item in the column.
                transform.parent = panel.trs_legend;
                transform.localScale = new Vector3(1, 1, 1);
                transform.localPosition = new Vector3(275.5f, posY, 0);
                LegendBuilding_Config config = list[i] as LegendBuilding_Config;
                ItemLegend item = new ItemLegend();
                item.trs = gameObject.transform;
                item.Init();
                item.text_name.text = config.name;
                item.CrtLegendID = config.ID;
                _itemLegends.Add(item);
                item.UpdateDataByCfg(item.CrtLegendID);
                Debug.Log($"item_ID: {config.ID}");
                Debug.Log($"_itemLegend_CrtLegendID: {item.CrtLegendID}");
                posY += -160;
            }

            // legendClick is a fresh variable each iteration, so each listener captures its own
            // item.
            for (int i = 0; i < _itemLegends.Count; i++)
            {
                var legendClick = _itemLegends[i];
                legendClick.btn_select.onClick.AddListener(() =>
                {
                    // Cost is checked against the current coin balance; when it falls short, a tip
                    // is shown and nothing changes.
                    if (ManagerBase<XmlManager>.instance.GetConfigData<LegendBuilding_Config>(legendClick.CrtLegendID).cost >
                        ManagerBase<PropManager>.instance.GetPropCount(Enum_Prop.Coin))
                    {
                        string message = "铜币不足!";
                        GameCommon.ShowTip(new object[] { 0, message }, null);
                        return;
                    }

                    int cost = ManagerBase<XmlManager>.instance.GetConfigData<LegendBuilding_Config>(legendClick.CrtLegendID).cost;
                    ManagerBase<PropManager>.instance.Add(Enum_Prop.Coin, -cost);
                    
                    // Closes the mask and this panel, then goes back one UI before updating the
                    // operate panel.
                    ManagerBase<UIManager>.instance.CloseUI(ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIMaskPanel));
                    ManagerBase<UIManager>.instance.CloseUI(this);
                    ManagerBase<UIManager>.instance.BackUI();
                    
                    _uiOperatePanelCtrl.HideBottomUI();
                    _uiOperatePanelCtrl.TextView();
                    _uiOperatePanelCtrl.legendSetActive();
                    _uiOperatePanelCtrl.UpdateSwitch();
                    _uiOperatePanelCtrl.OpenStrongHold();
                    
                    Debug.Log($"legendClick_CrtLegendID: {legendClick.CrtLegendID}");
                    // The selection is recorded for the operate panel's current building and the
                    // legend buttons are redrawn.
                    UIDrawingPanelCtrl.RecordLegend(_uiOperatePanelCtrl.crtBldID, legendClick.CrtLegendID);
                    _uiOperatePanelCtrl.RefreshLegendBtns();
                    
                });

                // The icon opens the UITuzhiPanel with this item as its only argument.
                legendClick.img_icon.onClick.AddListener(() => { ManagerBase<UIManager>.instance.OpenUI(ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UITuzhiPanel), new object[] { legendClick }, null, false); });
                // Save runs once per item while the listeners are being added.
                ManagerBase<RoleManager>.instance.Save();
            }
        }

    }
}
