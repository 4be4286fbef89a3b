/*
 * Waits 0.1 seconds, then forwards to the stronghold guide panel with cfg. The step ends when the
 * panel calls PlayDoneAction.
 */
using HotFix_Project;
using DG.Tweening;
using UnityEngine;

namespace ILRuntimeDemo.Action
{
    public class GuideStrongholdAction : GuideAction
    {
        public override void Enter()
        {
            base.Enter();
            //打开相关UI
            TimerManager.instance.AddTimer(0.1f, OpenUI);
        }
        private void OpenUI()
        {
            UIManager.instance.ForwardUI(CtrlManager.instance.GetCtrl(Enum_ui.UIGuideStrongholdPanel), new object[] { cfg }, PlayDoneAction);
        }
        private void PlayDoneAction(params object[] obj)
        {
            GuideManager.instance.GuideDone();
        }
    }
}
