/*
 * Binds an arrow image and a button, both found by path under the panel, after base setup has run
 * and the controller passed to InitPanel is kept.
 */
using UnityEngine;
using UnityEngine.UI;


namespace HotFix_Project
{
    public class UIClickUIPanel : UIBase
    {
        private UIClickUIPanelCtrl uiCtrl;
		public Image arrows;
		public Button btn;

        public override void InitPanel(CtrlBase _ctrl)
        {
            base.InitPanel(_ctrl);
            uiCtrl = _ctrl as UIClickUIPanelCtrl;
			arrows = GameExtra.GetUIObject<Image>(this,"arrows");
			btn = GameExtra.GetUIObject<Button>(this,"btn");
			
        }
    }
}
