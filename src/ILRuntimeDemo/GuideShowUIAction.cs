/*
 * Tutorial step that keeps a UI element hidden until the step is entered and then shows it again.
 * Init registers a callback that runs every 0.05 seconds. It returns false while the element at
 * cfg.uiPath is missing, and true once the element is found, hiding it unless this guide ID is
 * already done. Enter reactivates the element and reports the step finished.
 */
using UnityEngine;

namespace ILRuntimeDemo
{
    public class GuideShowUIAction : GuideAction
    {
        public override void Init()
        {
            base.Init();
            HotFix_Project.ManagerBase<HotFix_Project.TimerManager>.instance.AddTimerLoop(0.05f, () =>
            {
                Transform goal = HotFix_Project.ManagerBase<HotFix_Project.UIManager>.instance.UIParent.Find(cfg.uiPath);
                if (goal == null)
                {
                    return false;
                }
                if(goal != null)
                {
                    if (!HotFix_Project.ManagerBase<HotFix_Project.RoleManager>.instance.role.guideData.DoneGuideID.Contains(cfg.ID))
                    {
                        goal.gameObject.SetActive(false);
                    }
                }
                return true;
            });
        }

        public override void Enter()
        {
            base.Enter();
            Transform goal = HotFix_Project.ManagerBase<HotFix_Project.UIManager>.instance.UIParent.Find(cfg.uiPath);
            if (goal != null)
            {
                goal.gameObject.SetActive(true);
            }
            // Runs even when the element was not found, so the step still completes.
            HotFix_Project.ManagerBase<HotFix_Project.GuideManager>.instance.GuideDone();
        }
    }
}
