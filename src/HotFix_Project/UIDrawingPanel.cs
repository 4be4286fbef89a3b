/*
 * Binds a drawing list panel: the trs_full root, the grid inside the Scroll_drawing viewport, a
 * close button and trs_demo1, each looked up by path after base setup.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class UIDrawingPanel : UIBase
    {
        private UIDrawingPanelCtrl uiCtrl;
		public Transform trs_full;
		public Transform trs_grid;
		public Button btn_close;
		public Transform trs_demo1;

        public override void InitPanel(CtrlBase _ctrl)
        {
            base.InitPanel(_ctrl);
            uiCtrl = _ctrl as UIDrawingPanelCtrl;
			// The grid is the scroll content, nested under Viewport.
			trs_grid = GameExtra.GetUIObject<Transform>(this,"trs_full/Center/Scroll_drawing/Viewport/trs_grid");
			trs_full = GameExtra.GetUIObject<Transform>(this,"trs_full");
			btn_close = GameExtra.GetUIObject<Button>(this,"trs_full/Center/btn_close");
			trs_demo1 = GameExtra.GetUIObject<Transform>(this,"trs_full/Center/trs_demo1");
			
        }
    }
}
