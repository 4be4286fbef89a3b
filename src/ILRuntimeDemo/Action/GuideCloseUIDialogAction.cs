/*
 * Closes all open UI, then shows the dialog set by cfg.dialogID; nothing here calls GuideDone.
 */
using HotFix_Project;
namespace ILRuntimeDemo.Action
{
    public class GuideCloseUIDialogAction : GuideAction
    {
        public override void Enter()
        {
            base.Enter();
            //关闭所有UI并显示引导对话
            UIManager.instance.CloseAllUI();
            DialogManager.instance.ShowDialog(cfg.dialogID);
        }
    }
}
