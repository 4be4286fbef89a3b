/*
 * Does no binding of its own: InitPanel only runs base setup and keeps the controller as
 * UIFullScreenMaskPanelCtrl.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class UIFullScreenMaskPanel : UIBase
    {
        private UIFullScreenMaskPanelCtrl uiCtrl;
        public override void InitPanel(CtrlBase _ctrl)
        {
            base.InitPanel(_ctrl);
            uiCtrl = _ctrl as UIFullScreenMaskPanelCtrl;
        }
    }
}
