/*
 * Binds the widgets of a looping scroll demo panel: InitPanel first runs the base setup, keeps the
 * controller, then looks up each button, the input field, the grid and the scroll view by its path
 * under the panel.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class UICaseLoopScrollPanel : UIBase
    {
        private UICaseLoopScrollPanelCtrl uiCtrl;
		public Button btn_move;
		public InputField input_id;
		public Transform trs_grid;
		public Button btn_add;
		public Button btn_minus;
		public Button btn_refresh;
		public ScrollRect ScrollView_demo;

        public override void InitPanel(CtrlBase _ctrl)
        {
            base.InitPanel(_ctrl);
            uiCtrl = _ctrl as UICaseLoopScrollPanelCtrl;
			btn_move = GameExtra.GetUIObject<Button>(this,"btn_move");
			input_id = GameExtra.GetUIObject<InputField>(this,"input_id");
			// The grid sits inside the scroll view's viewport, so its path runs through
			// ScrollView_demo and Viewport.
			trs_grid = GameExtra.GetUIObject<Transform>(this,"ScrollView_demo/Viewport/trs_grid");
			btn_add = GameExtra.GetUIObject<Button>(this,"btn_add");
			btn_minus = GameExtra.GetUIObject<Button>(this,"btn_minus");
			btn_refresh = GameExtra.GetUIObject<Button>(this,"btn_refresh");
			ScrollView_demo = GameExtra.GetUIObject<ScrollRect>(this,"ScrollView_demo");
			
        }
    }
}
