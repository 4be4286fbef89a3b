/*
 * Drives a panel that does nothing beyond what the base controller provides. The first Init call
 * marks it as a masked plain UI with no open or close transition. Later calls only rebuild the UI
 * object if it has been destroyed. OnCreat adds the UIJYKPanel component and runs the usual setup
 * chain, and every step of that chain is empty here, so the panel appears with no content or
 * handlers of its own.
 */
namespace HotFix_Project
{
    /// <summary>
    ///  UIJYKPanel
    /// </summary> 
    public class UIJYKPanelCtrl:CtrlBase
    {
        /// <summary>
        /// Panel
        /// </summary>
        UIJYKPanel panel;


        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init(Enum_uiOpenApi _uiOpenApi)
        {
            // Stored on every call, so a reopened panel keeps the latest open mode.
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
                    base.Init(_uiOpenApi); //调用一下父类的初始化去创建UI
            }
        }

        /// <summary>
        /// 注册
        /// </summary>
        public override void RegisterEvent()
        {
            base.RegisterEvent();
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
        ///ui初始化完成
        /// </summary>
        /// <param name="objs"></param>
        public override void OnCreat(object[] objs)
        {
            base.OnCreat(objs);

            // The component is attached at runtime to the created object, and panel keeps the
            // typed reference.
            ui = go.AddComponent<UIJYKPanel>();
            ui.InitPanel(this);
            panel = ui as UIJYKPanel;

            // The call order matches the other panel controllers: show first, then buttons, text,
            // images and logic.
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

        public override void SetInfo(object[] objs = null, System.Action<object[]> callBack = null)
        {
            base.SetInfo(objs, callBack);
        }
    }

}
