/*
 * Keeps no widgets; after InitPanel stores the controller, each Update call is handed to
 * UIMouseEffectPanelCtrl's Update.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class UIMouseEffectPanel : UIBase
    {
        private UIMouseEffectPanelCtrl uiCtrl;

        public override void InitPanel(CtrlBase _ctrl)
        {
            base.InitPanel(_ctrl);
            uiCtrl = _ctrl as UIMouseEffectPanelCtrl;
        }
        public void Update()
        {
            uiCtrl.Update();
        }
    }
}
