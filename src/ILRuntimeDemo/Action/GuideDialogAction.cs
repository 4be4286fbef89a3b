/*
 * Shows the dialog from cfg.dialogID without closing other UI, and does not call GuideDone here.
 */
using System;
using HotFix_Project;

namespace ILRuntimeDemo.Action
{
    public class GuideDialogAction: GuideAction
    {

        public override void Enter()
        {
            base.Enter();
            DialogManager.instance.ShowDialog(cfg.dialogID);

        }
    }
}
