/*
 * When the control-down-done event names the battle panel, this waits a frame, fetches that panel
 * through its controller and scrolls the panel's background texture sideways with a linear tween.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace HotFix_Project
{
    public class BattleManager : ManagerBase<BattleManager>
    {
        private UIBattlePanel Panel;
        private UIBattlePanelCtrl ctrl;

        public override void Init()
        {
            base.Init();
            // Registers the callback during Init, so Init has to run before the event is raised or
            // the battle logic never starts.
            ManagerBase<EventManager>.instance.AddEvent(Enum_eventID.EVENT_CTRLDOWN_DONE, EVENT_CTRLDOWN_DONE_CallBack, false);
        }

        public void EVENT_CTRLDOWN_DONE_CallBack(object[] objs)
        {
            if ((string)objs[0] == Enum_ui.UIBattlePanel.ToString())
                StartCoroutine(UIBattleLogic());
        }

        public IEnumerator UIBattleLogic()
        {
            // Waits one frame before InitData, so the panel lookup runs after the event dispatch
            // has returned.
            yield return null;
            InitData();
            // Tweens the uvRect x offset from 0 to 1000 over a duration of 3000, which DOTween
            // counts in seconds; width and height stay 1, so the texture only shifts horizontally.
            DOTween.To(
               (float value) =>
               {
                   Panel.rImg_bg.uvRect = new UnityEngine.Rect(value, 0, 1, 1);
               },
               0,
               1000,
               3000)
            .SetEase(Ease.Linear)
               .OnComplete(() =>
               {
                   Debug.Log("号了");
               });
        }

        private void InitData()
        {
            ctrl = ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIBattlePanel) as UIBattlePanelCtrl;
            Panel = ctrl.panel;
        }
    }
}
