/*
 * Initialises the base panel and keeps the controller as UIToolTipPanelCtrl, or null if the
 * controller is of another type.
 */
namespace HotFix_Project
{
    using UnityEngine;
    using UnityEngine.UI;
    public class UIToolTipPanel : UIBase
    {
        private UIToolTipPanelCtrl uiCtrl;

        public override void InitPanel(CtrlBase _ctrl)
        {
            base.InitPanel(_ctrl);
            this.uiCtrl = _ctrl as UIToolTipPanelCtrl;
        }
    }
}
