/*
 * Initialises the base panel and keeps the controller as UITestPanelCtrl, or null if the
 * controller is of another type.
 */
namespace HotFix_Project
{
    using UnityEngine;
    using UnityEngine.UI;
    public class UITestPanel : UIBase
    {
        private UITestPanelCtrl uiCtrl;

        public override void InitPanel(CtrlBase _ctrl)
        {
            base.InitPanel(_ctrl);
            uiCtrl = _ctrl as UITestPanelCtrl;
        }
    }
}
