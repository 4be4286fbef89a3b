/*
 * Shows the detail panel for one legend item. SetInfo stores the ItemLegend from objs[0].
 * UpdateDataByCfg reads that item's LegendBuilding_Config through XmlManager, fills the panel's
 * texts and downloads its texture for the image. The update runs in InitLogic when the view is
 * created and again on every ButtonOpen, so SetInfo must run before either of them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class UITuzhiPanelCtrl : CtrlBase
    {
        private UITuzhiPanel panel;
        /// <summary>
        /// Set by SetInfo. UpdateDataByCfg reads its CrtLegendID to look up the config.
        /// </summary>
        private ItemLegend _itemLegend;
        public override void Init(Enum_uiOpenApi _uiOpenApi)
        {
            this.uiOpenApi = _uiOpenApi;
            if (!isInit)
            {
                this.uiType = Enum_uiType.ui;
                this.uiOpenWith = Enum_uiSwitchType.none;
                this.uiCloseWith = Enum_uiSwitchType.none;
                this.hasMask = true;
                base.Init(_uiOpenApi);
                isInit = true;
            }
            else
            {
                if (this.go == null)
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
        public override void ButtonOpen()
        {
            base.ButtonOpen();
            // Re-reads the config on each open, so a legend set by a later SetInfo call shows up
            // without rebuilding the view.
            this.UpdateDataByCfg();
        }
        public override void ButtonClose()
        {
            base.ButtonClose();
        }
        public override void OnCreat(params object[] objs)
        {
            base.OnCreat(objs);
            this.ui = go.AddComponent<UITuzhiPanel>();
            this.ui.InitPanel(this);
            this.panel = this.ui as UITuzhiPanel;
            this.ShowUI();
            SetBtnClick();
            SetTextContent();
            SetImgContent();
            InitLogic();
        }
        public override void InitLogic()
        {
            // Unlike the task panel, this view is scaled by separate width and height factors.
            panel.transform.localScale = new Vector3(GameRoot.uiroot.showWidthScale, GameRoot.uiroot.showHeightScale, 1);
            this.UpdateDataByCfg();
            this.panel.btn_close.onClick.AddListener(delegate () {
                ManagerBase<UIManager>.instance.CloseUI(this);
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
            this.panel.btn_close.onClick.AddListener(delegate () {
                ManagerBase<UIManager>.instance.CloseUI(this);
            });
        }
        /// <summary>
        /// objs[0] must be an ItemLegend. The cast throws for other types, and a null objs fails on
        /// indexing.
        /// </summary>
        public override void SetInfo(object[] objs = null, Action<object[]> callBack = null)
        {
            base.SetInfo(objs, callBack);
            ItemLegend itemLegend = (ItemLegend)objs[0];
            this._itemLegend = itemLegend;
            Debug.Log("ctrl: "+ itemLegend.CrtLegendID);
        }

        /// <summary>
        /// Fills three text fields from the config and requests legend.img as a texture. The sprite
        /// is set in the download callback, so the image updates after the texts.
        /// </summary>
        public void UpdateDataByCfg() 
        {
            var legend = ManagerBase<XmlManager>.instance.GetConfigData<LegendBuilding_Config>(this._itemLegend.CrtLegendID);
            this.panel.text_strinfo.text = legend.name;
            Debug.Log("cfg_name: "+ legend.name);
            this.panel.text_bottominfo.text = legend.detailText;
            // Rich-text markup colours the effect description and appends a fixed "+10" in a
            // second colour.
            this.panel.text_zhanliinfo.text =  "<color=#5C0E09>效果:   " + legend.detail + "</color>"+"<color=#0ACC00>+" +10 + "</color>";
            ManagerBase<DownLoadManager>.instance.AddDown(legend.img, Enum_abType.Texture,
                (object[] objects) =>
                {
                    Texture2D tex = objects[0] as Texture2D;
                    // The sprite covers the whole texture and its pivot is at the bottom-left
                    // corner, because Vector2.zero is passed.
                    Sprite sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), Vector2.zero);
                    if (sprite != null)
                    {
                        this.panel.img_stronghold.sprite = sprite;
                    }
                }
                );
        }
    }
}
