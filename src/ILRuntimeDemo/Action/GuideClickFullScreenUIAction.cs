/*
 * After a 0.1 second timer, forwards to the click panel with this step's cfg. The step ends when
 * the panel invokes PlayDoneAction.
 */
using HotFix_Project;
namespace ILRuntimeDemo.Action
{
    public class GuideClickFullScreenUIAction : GuideAction
    {
        public override void Enter()
        {
            base.Enter();
            //打开一个引导相关的UI
            TimerManager.instance.AddTimer(0.1f, OpenUI);
        }

        private void PlayDoneAction(params object[] obj)
        {
            GuideManager.instance.GuideDone();
        }

        private void OpenUI()
        {
            UIManager.instance.ForwardUI(CtrlManager.instance.GetCtrl(Enum_ui.UIClickUIPanel), new object[] { cfg }, PlayDoneAction);
        }
    }
}
