/*
 * Opens the click panel with cfg through OpenUI after 0.4 seconds, and ends the step from the
 * panel's callback.
 */
using HotFix_Project;
namespace ILRuntimeDemo.Action
{
    public class GuideClickUIAction : GuideAction
    {
        public override void Enter()
        {
            base.Enter();
            //打开一个引导相关的UI
            UIManager.instance.PauseClick();
            TimerManager.instance.AddTimer(0.4f, OpenUI);
        }
        private void PlayDoneAction(params object[] obj)
        {
            GuideManager.instance.GuideDone();
        }
        private void OpenUI()
        {
            UIManager.instance.OpenUI(CtrlManager.instance.GetCtrl(Enum_ui.UIClickUIPanel), new object[] { cfg }, PlayDoneAction);
            UIManager.instance.ContinueClick();
        }
    }
}
