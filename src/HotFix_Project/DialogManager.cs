/*
 * Opens the dialog panel for a dialog id, and when the panel reports it is finished, tells
 * GuideManager that the current guide step is done.
 */
using UnityEngine;

namespace HotFix_Project
{
    public class DialogManager : ManagerBase<DialogManager>
    {
        public override void Init()
        {
            base.Init();
        }

        public void ShowDialog(int dialogID)
        {
            var panelCtrl = CtrlManager.instance.GetCtrl(Enum_ui.UIDialogPanel);
            UIManager.instance.OpenUI(panelCtrl, new object[] { dialogID }, PlayDoneAction, false);

        }

        void PlayDoneAction(object[] obj)
        {
            GuideManager.instance.GuideDone();
        }

    }
}
