/*
 * Binds no widgets: InitPanel runs base setup and keeps the controller cast to UIJYKPanelCtrl.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class UIJYKPanel : UIBase
    {
        private UIJYKPanelCtrl uiCtrl;

        public override void InitPanel(CtrlBase _ctrl)
        {
            base.InitPanel(_ctrl);
            uiCtrl = _ctrl as UIJYKPanelCtrl;
        }
    }
}
