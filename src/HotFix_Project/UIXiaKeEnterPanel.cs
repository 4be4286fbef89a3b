/*
 * Binds the xiake entry panel's two close buttons, its scroll view and the grid inside it, and
 * keeps the controller as UIXiaKeEnterPanelCtrl.
 */
namespace HotFix_Project
{
    using UnityEngine.UI;
    using UnityEngine;

    public class UIXiaKeEnterPanel : UIBase
    {
        private UIXiaKeEnterPanelCtrl uiCtrl;
        public Button btn_close1;
        public Button btn_close;
        public ScrollRect scrollView_xiake;
        public Transform trs_grid;
        public override void InitPanel(CtrlBase _ctrl)
        {
            base.InitPanel(_ctrl);
            this.uiCtrl = _ctrl as UIXiaKeEnterPanelCtrl;
            this.btn_close1 = GameExtra.GetUIObject<Button>(this, "btn_close1");
            this.btn_close = GameExtra.GetUIObject<Button>(this, "btn_close");
            this.scrollView_xiake = GameExtra.GetUIObject<ScrollRect>(this, "scrollView_xiake");
            // trs_grid is the Viewport content of scrollView_xiake, so entries parented to it
            // scroll with the view.
            this.trs_grid = GameExtra.GetUIObject<Transform>(this, "scrollView_xiake/Viewport/trs_grid");
        }
    }
}
