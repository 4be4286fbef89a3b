/*
 * Binds the header widgets and the scrolling list of the strong legend panel, and keeps the
 * controller as UIStrongLegendPanelCtrl. The header widgets live under trs_main, while the scroll
 * view sits at the panel root.
 */
namespace HotFix_Project
{
    using UnityEngine;
    using UnityEngine.UI;

    public class UIStrongLegendPanel : UIBase
    {
        private UIStrongLegendPanelCtrl uiCtrl;
        public Transform trs_main;
        public Image img_bg;
        public Text text_phb;
        public Image img_frame_top;
        public Button btn_close;
        public ScrollRect ScrollView_legend;
        public Transform trs_legend;
        public override void InitPanel(CtrlBase _ctrl)
        {
            base.InitPanel(_ctrl);
            this.uiCtrl = _ctrl as UIStrongLegendPanelCtrl;
            this.trs_main = GameExtra.GetUIObject<Transform>(this, "trs_main");
            this.img_bg = GameExtra.GetUIObject<Image>(this, "trs_main/img_bg");
            this.text_phb = GameExtra.GetUIObject<Text>(this, "trs_main/img_bg/text_phb");
            this.img_frame_top = GameExtra.GetUIObject<Image>(this, "trs_main/img_bg/img_frame_top");
            this.btn_close = GameExtra.GetUIObject<Button>(this, "trs_main/img_bg/btn_close");
            // Unlike the header widgets above, ScrollView_legend is looked up without the trs_main
            // prefix. Its content transform trs_legend is inside its Viewport.
            this.ScrollView_legend = GameExtra.GetUIObject<ScrollRect>(this, "ScrollView_legend");
            this.trs_legend = GameExtra.GetUIObject<Transform>(this, "ScrollView_legend/Viewport/trs_legend");
        }
    }
}
