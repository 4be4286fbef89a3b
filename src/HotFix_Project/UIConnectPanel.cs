/*
 * Closes itself once networking settles, checked on each Update.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class UIConnectPanel : UIBase
    {
        private UIConnectPanelCtrl uiCtrl;

        public override void InitPanel(CtrlBase _ctrl)
        {
            base.InitPanel(_ctrl);
            uiCtrl = _ctrl as UIConnectPanelCtrl;
        }

        public void Update()
        {
            // Only when the network manager reports a connection and queue_netIng is empty does it
            // ask the UI manager to go back; until then each call does nothing.
            if(ManagerBase<NetworkManager>.instance.isConnect() && ManagerBase<NetworkManager>.instance.queue_netIng.Count == 0)
            {
                ManagerBase<UIManager>.instance.BackUI();
            }
        }
    }
}
