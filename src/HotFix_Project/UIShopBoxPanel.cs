/*
 * Binds the box shop panel's close button, its scrolling grid, two demo transforms and the
 * trs_full root. It also keeps the controller as UIShopBoxPanelCtrl.
 */
namespace HotFix_Project
{
    using UnityEngine;
    using UnityEngine.UI;

    public class UIShopBoxPanel : UIBase
    {
        private UIShopBoxPanelCtrl uiCtrl;
        public Button btn_close;
        public Transform trs_grid;
        public Transform trs_demo1;
        public Transform trs_demo2;
        public Transform trs_full;
        public override void InitPanel(CtrlBase _ctrl)
        {
            base.InitPanel(_ctrl);
            this.uiCtrl = _ctrl as UIShopBoxPanelCtrl;
            this.btn_close = GameExtra.GetUIObject<Button>(this, "trs_full/Center/btn_close");
            this.trs_grid = GameExtra.GetUIObject<Transform>(this, "trs_full/Center/Scroll_box/Viewport/trs_grid");
            // trs_demo1 and trs_demo2 sit under Center beside the scroll view, not inside
            // trs_grid.
            this.trs_demo1 = GameExtra.GetUIObject<Transform>(this, "trs_full/Center/trs_demo1");
            this.trs_demo2 = GameExtra.GetUIObject<Transform>(this, "trs_full/Center/trs_demo2");
            this.trs_full = GameExtra.GetUIObject<Transform>(this, "trs_full");
        }
    }
}
