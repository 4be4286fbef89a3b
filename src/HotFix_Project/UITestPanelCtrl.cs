/*
 * Controller for the test panel, attached to UITestPanel in OnCreat. It is a normal masked
 * ui-layer panel that opens and closes without a transition. Its setup hooks are all empty, so it
 * shows the view and does nothing else.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class UITestPanelCtrl : CtrlBase
    {
        private UITestPanel panel;
        /// <summary>
        /// Layer, transitions and mask are set only on the first call. Later calls rerun base.Init
        /// only when go is null.
        /// </summary>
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
        }
        public override void ButtonClose()
        {
            base.ButtonClose();
        }
        /// <summary>
        /// The view component is attached and cast to panel before the setup hooks run in a fixed
        /// order.
        /// </summary>
        public override void OnCreat(params object[] objs)
        {
            base.OnCreat(objs);
            this.ui = go.AddComponent<UITestPanel>();
            this.ui.InitPanel(this);
            this.panel = this.ui as UITestPanel;
            this.ShowUI();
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
