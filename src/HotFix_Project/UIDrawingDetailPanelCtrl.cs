/*
 * Shows the detail view of one legend building. SetInfo loads its LegendBuilding_Config by id.
 * ButtonOpen fills in the name, the texts and the building image each time the panel opens. The
 * close button simply closes the panel.
 */
using System;
namespace HotFix_Project
{
    public class UIDrawingDetailPanelCtrl : CtrlBase
    {
        private UIDrawingDetailPanel panel;
        LegendBuilding_Config config;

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
        public override void ButtonOpen()
        {
            base.ButtonOpen();
            RefreshUI();
        }
        public override void ButtonClose()
        {
            base.ButtonClose();
        }
        public override void OnCreat(object[] objs)
        {
            base.OnCreat(objs);
            ui = go.AddComponent<UIDrawingDetailPanel>();
            ui.InitPanel(this);
            panel = ui as UIDrawingDetailPanel;

            //显示面板
            ShowUI();

            //按钮点击事件包
            SetBtnClick();

            //文本赋值
            SetTextContent();

            //图片赋值
            SetImgContent();

            //逻辑处理层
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
        /// <summary>
        /// Runs from OnCreat, so the close listener is added once per created panel GameObject.
        /// </summary>
        public override void SetBtnClick()
        {
            panel.btn_close.onClick.AddListener(() =>
            {
                CloseUI();
            });

        }
        /// <summary>
        /// Loads the config from objs[0]. RefreshUI reads it on the next ButtonOpen.
        /// </summary>
        public override void SetInfo(object[] objs = null, Action<object[]> callBack = null)
        {
            base.SetInfo(objs, callBack);
            int id = (int)objs[0];
            config = ManagerBase<XmlManager>.instance.GetConfigData<LegendBuilding_Config>(id);
        }

        void RefreshUI()
        {
            panel.text_name.text = config.name;
            panel.text_des.text = config.detailText;
            panel.text_introduce.text = config.detail;

            // Takes the image from the altas_DrawingDetail atlas by name and then sizes it to the
            // sprite's native size.
            ManagerBase<SpriteManager>.instance.SetImgSprite(panel.img_building, Enum_Altas.altas_DrawingDetail.ToString(), config.detailImg);
            panel.img_building.SetNativeSize();
        }
    }
}
