/*
 * Shows a full-screen mask panel and closes it when the action is released or disposed, so the
 * mask lasts exactly as long as the action is live.
 */
using HotFix_Project;
using UnityEngine;
using UnityEngine.UI;

namespace ILRuntimeDemo.Action
{
    /// <summary>
    /// 打开全屏遮罩层
    /// </summary>
    public class GuideFullScreenMaskAction : GuideAction
    {
        public override void Enter()
        {
            base.Enter();
            OpenUI();
        }

        private void OpenUI()
        {
            // Passes no parameters and no callback, so nothing in this class ends the step.
            UIManager.instance.OpenUI(CtrlManager.instance.GetCtrl(Enum_ui.UIFullScreenMaskPanel), null, null, false);
        }

        public override void Dispose()
        {
            base.Dispose();
            UIManager.instance.CloseUI(CtrlManager.instance.GetCtrl(Enum_ui.UIFullScreenMaskPanel));
        }

        protected override void Release()
        {
            base.Release();
            // Closing the panel in both Release and Dispose removes the mask whether the action is
            // pooled or destroyed.
            UIManager.instance.CloseUI(CtrlManager.instance.GetCtrl(Enum_ui.UIFullScreenMaskPanel));
        }
    }
}
