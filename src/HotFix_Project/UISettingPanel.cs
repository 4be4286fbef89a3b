/*
 * Binds the settings panel's widgets to public fields when it is initialised, and keeps the
 * controller as UISettingPanelCtrl. Every widget lives under trs_main. Only text_set is nested one
 * level deeper, under img_textBg.
 */
namespace HotFix_Project
{
    using UnityEngine;
    using UnityEngine.UI;

    public class UISettingPanel : UIBase
    {
        private UISettingPanelCtrl uiCtrl;
        public Transform trs_main;
        public Image img_Bg;
        public Image img_textBg;
        public Text text_set;
        public Button btn_close;
        public Image img_mus;
        public Image img_down;
        public Text text_up;
        public Image img_up;
        public Image img_Ray;
        public Slider slider;

        public override void InitPanel(CtrlBase _ctrl)
        {
            base.InitPanel(_ctrl);
            this.uiCtrl = _ctrl as UISettingPanelCtrl;
            this.trs_main = GameExtra.GetUIObject<Transform>(this, "trs_main");
            // The child is named "Slider" with a capital S, while the field is lowercase. The
            // lookup uses the hierarchy name, not the field name.
            this.slider = GameExtra.GetUIObject<Slider>(this, "trs_main/Slider");
            this.img_Bg = GameExtra.GetUIObject<Image>(this, "trs_main/img_Bg");
            this.img_textBg = GameExtra.GetUIObject<Image>(this, "trs_main/img_textBg");
            this.text_set = GameExtra.GetUIObject<Text>(this, "trs_main/img_textBg/text_set");
            this.btn_close = GameExtra.GetUIObject<Button>(this, "trs_main/btn_close");
            this.img_mus = GameExtra.GetUIObject<Image>(this, "trs_main/img_mus");
            this.img_down = GameExtra.GetUIObject<Image>(this, "trs_main/img_down");
            this.text_up = GameExtra.GetUIObject<Text>(this, "trs_main/text_up");
            this.img_up = GameExtra.GetUIObject<Image>(this, "trs_main/img_up");
            this.img_Ray = GameExtra.GetUIObject<Image>(this, "trs_main/img_Ray");
        }
    }
}
