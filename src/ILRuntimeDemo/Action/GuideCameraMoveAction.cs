/*
 * Moves the camera to the position parsed from cfg.cameraPos at cfg.cameraSize. The step is marked
 * done only when the move's callback fires.
 */
using DG.Tweening;
using HotFix_Project;
namespace ILRuntimeDemo.Action
{
    public class GuideCameraMoveAction : GuideAction
    {
        public override void Enter()
        {
            base.Enter();
            GameCamera.LookAt(StringUtils.ParsePos(cfg.cameraPos), cfg.cameraSize, DoCallback);
        }

        private void DoCallback()
        {
            GuideManager.instance.GuideDone();
        }
    }
}
