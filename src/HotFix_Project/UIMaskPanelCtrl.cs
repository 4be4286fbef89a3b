/*
 * Controls the mask layer: it creates a UIMaskPanel view through the usual OnCreat chain and lets
 * other code recolour the mask image through SetMaskColor.
 */
using UnityEngine;
namespace HotFix_Project
{
    public class UIMaskPanelCtrl : CtrlBase
    {
        private UIMaskPanel panel;
        

        public override void Init(Enum_uiOpenApi _uiOpenApi)
        {
            // Mask type and the no-mask flag are set once; after that, only base Init is rerun,
            // and only when go is null.
            if (!isInit)
            {
                uiType = Enum_uiType.mask;
                hasMask = false;
                base.Init(_uiOpenApi);
                isInit = true;
            }
            else if (go == null)
            {
                base.Init(_uiOpenApi);
            }
        }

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

        public override void OnCreat(params object[] objs)
        {
            base.OnCreat(objs);
            ui = go.AddComponent<UIMaskPanel>();
            ui.InitPanel(this);
            panel = ui as UIMaskPanel;
            ShowUI();
            SetBtnClick();
            SetTextContent();
            SetImgContent();
            InitLogic();
        }

        /// <summary>
        /// 设置主界面遮罩的颜色
        /// </summary>
        /// <param name="maskColor"></param>
        public void SetMaskColor(Color maskColor)
        {
            // Needs OnCreat to have run, because panel is assigned only there.
            panel.img_mask.color = maskColor;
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

    }
}
