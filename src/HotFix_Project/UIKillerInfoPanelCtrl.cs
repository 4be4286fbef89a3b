/*
 * Shows one ranked character's details from a RankList_Config. The panel opens and closes with a
 * scale transition. SetInfo stores the config. Each OnEnter then fills the rank, name, attack, hp
 * and detail text, requests the detail texture and wires the close button, which ButtonClose
 * unwires again. The texture arrives asynchronously in ShowPhotoAction and becomes the sketch
 * image.
 */
using System;
using UnityEngine;

namespace HotFix_Project
{
    /// <summary>
    ///  UIKillerInfoPanel
    /// </summary> 
    public class UIKillerInfoPanelCtrl : CtrlBase
    {
        /// <summary>
        /// Panel
        /// </summary>
        private UIKillerInfoPanel panel;

        /// <summary>
        /// Null until SetInfo receives a RankList_Config. When it is null, OnEnter skips filling
        /// the panel.
        /// </summary>
        public RankList_Config cfg;


        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init(Enum_uiOpenApi _uiOpenApi)
        {
            uiOpenApi = _uiOpenApi;

            if (!isInit)
            {
                uiType = Enum_uiType.ui;
                // Scale transitions on both open and close.
                uiOpenWith = Enum_uiSwitchType.scale;
                uiCloseWith = Enum_uiSwitchType.scale;
                hasMask = true;

                base.Init(_uiOpenApi);
                isInit = true;
            }
            else
            {
                if (go == null)
                {
                    base.Init(_uiOpenApi); //调用一下父类的初始化去创建UI
                }
            }
        }

        /// <summary>
        /// 注册
        /// </summary>
        public override void RegisterEvent()
        {
            base.RegisterEvent();
        }

        public override void OnEnter()
        {
            base.OnEnter();
            if (cfg == null) return;
            panel.name.text = cfg.rank;
            panel.name_1.text = cfg.name;
            panel.atk.text = string.Format("武力{0}", cfg.atk);
            panel.hp.text = string.Format("体质{0}", cfg.hp);
            panel.killerInfoText.text = cfg.detailText;
            // The texture loads asynchronously, so the image is updated after the text, once
            // ShowPhotoAction runs.
            ManagerBase<DownLoadManager>.instance.AddDown(cfg.detailImg, Enum_abType.Texture, ShowPhotoAction);
            // Added on each enter and removed in ButtonClose, so each open has exactly one close
            // handler.
            panel.closeBtn.onClick.AddListener(() => { ManagerBase<UIManager>.instance.CloseUI(this); });
        }

        void ShowPhotoAction(object[] objs)
        {
            Texture2D texture2D = objs[0] as Texture2D;
            // The sprite covers the whole texture with its pivot at the bottom-left. SetNativeSize
            // then sizes the image to the texture's pixel size.
            Sprite sprite=Sprite.Create(texture2D,new Rect(0,0,texture2D.width,texture2D.height),Vector2.zero);
            if (sprite != null)
            {
                panel.sketch.sprite = sprite;
                panel.sketch.SetNativeSize();
            }
        }

        public override void OnLeave()
        {
            base.OnLeave();
        }

        public override void ButtonOpen()
        {
            base.ButtonOpen();
        }

        public override void ButtonClose()
        {
            base.ButtonClose();
            panel.closeBtn.onClick.RemoveAllListeners();
        }

        /// <summary>
        ///ui初始化完成
        /// </summary>
        /// <param name="objs"></param>
        public override void OnCreat(object[] objs)
        {
            base.OnCreat(objs);

            ui = go.AddComponent<UIKillerInfoPanel>();
            ui.InitPanel(this);
            panel = ui as UIKillerInfoPanel;

            ShowUI();

            SetBtnClick();

            SetTextContent();

            SetImgContent();

            InitLogic();
        }

        public override void InitLogic()
        {
            // Cancels the UI root's scaling on the background: the x axis uses 1/showHeightScale
            // and the y axis uses 1/showWidthScale. A height scale of 0.8 gives an x scale of
            // 1.25.
            panel.trs_bg.localScale = new Vector3(1 / GameRoot.uiroot.showHeightScale,
                1 / GameRoot.uiroot.showWidthScale, 1);
        }

        public override void SetImgContent()
        {
        }

        public override void SetTextContent()
        {
        }

        public override void SetBtnClick()
        {
        }

        public override void SetInfo(object[] objs = null, Action<object[]> callBack = null)
        {
            base.SetInfo(objs, callBack);
            // A null or empty objs array leaves cfg unchanged. A first element that is not a
            // RankList_Config sets cfg to null.
            if (objs == null || objs.Length == 0) return;
            cfg = objs[0] as RankList_Config;
        }
    }
}
