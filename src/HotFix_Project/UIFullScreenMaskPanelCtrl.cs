/*
 * Controls a full-screen mask panel registered as a guide UI that has no mask of its own. Init
 * sets these base properties on the first call, and on later calls reloads only when go is null.
 * On creation it attaches UIFullScreenMaskPanel to go, links it and runs the setup hooks. Each of
 * those overrides either calls the base version or is empty.
 */
using System;
using UnityEngine;

namespace HotFix_Project
{
    public class UIFullScreenMaskPanelCtrl : CtrlBase
    {
        private UIFullScreenMaskPanel panel;               //UI引用

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="_uiOpenApi"></param>
        public override void Init(Enum_uiOpenApi _uiOpenApi)
        {
            // uiOpenApi is refreshed on every call, before the first-time check decides whether
            // setup runs.
            uiOpenApi = _uiOpenApi;
            if (!isInit)       //第一次初始化
            {
                uiType = Enum_uiType.guide;
                uiOpenWith = Enum_uiSwitchType.none;
                uiCloseWith = Enum_uiSwitchType.none;
                hasMask = false;
                base.Init(_uiOpenApi);
                isInit = true;
            }
            else
            {
                if (go == null)             //仅标记了基础属性没有加载资源，就用预制体路径进行初始化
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
        }

        public override void ButtonClose()
        {
            base.ButtonClose();
        }


        public override void OnCreat(object[] objs)
        {
            base.OnCreat(objs);

            // go must already exist from base.OnCreat, and panel is cast before InitLogic runs.
            ui = go.AddComponent<UIFullScreenMaskPanel>();
            ui.InitPanel(this);

            panel = ui as UIFullScreenMaskPanel;

            ShowUI();
            SetBtnClick();
            SetTextContent();
            SetImgContent();

            InitLogic();
        }

        public override void InitLogic()
        {
            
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
        }
    }
}
