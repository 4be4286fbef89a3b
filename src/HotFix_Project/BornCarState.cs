/*
 * Fades a newly spawned unit in over three seconds. OnEnter sets the Stand animation and makes the
 * sprites on the unit's direct children fully transparent. Action raises their alpha with elapsed
 * time, and Check moves only biaoche units on to IdleCar once three seconds have passed.
 */
using DG.Tweening;
using UnityEngine;

namespace HotFix_Project
{
    public class BornCarState : FSMState
    {
        private float m_Timer;

        private UIMainPanelCtrl uiMainPanelCtrl;

        public BornCarState(FSMSystem fsm) : base(fsm)
        {

        }

        public override void OnEnter()
        {
            Debug.Log("BornState");

            uiMainPanelCtrl = (ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIMainPanel) as UIMainPanelCtrl);

            if (m_FSM.characterController.skeletonAnimation != null)
            {
                // Skips SetAnimation when Stand is already playing, so the clip isn't restarted.
                if (m_FSM.characterController.skeletonAnimation.AnimationName != Enum_anim.Stand.ToString())
                {
                    m_FSM.characterController.skeletonAnimation.state.SetAnimation(0, Enum_anim.Stand.ToString(), true);
                }

            }

            m_Timer = 0;
            int childrenCount = m_FSM.characterController.transform.childCount;
            SpriteRenderer spriteRenderer = null;
            // Checks only direct children, not deeper descendants.
            for (int i = 0; i < childrenCount; i++)
            {
                spriteRenderer = m_FSM.characterController.transform.GetChild(i).GetComponent<SpriteRenderer>();
                if (spriteRenderer != null)
                {

                    spriteRenderer.color = new Color(1, 1, 1, 0);
                }
            }
        }

        public override void Action()
        {
            m_Timer += Time.deltaTime;

            int childrenCount = m_FSM.characterController.transform.childCount;
            SpriteRenderer spriteRenderer = null;
            for (int i = 0; i < childrenCount; i++)
            {
                spriteRenderer = m_FSM.characterController.transform.GetChild(i).GetComponent<SpriteRenderer>();
                if (spriteRenderer != null)
                {

                    // Alpha is elapsed time divided by three seconds: at 1.5 s it is 0.5, and it
                    // reaches 1 at 3 s.
                    spriteRenderer.color = new Color(1, 1, 1, m_Timer / 3);
                }
            }
        }

        public override void Check()
        {
            // Units of any other type stay in this state.
            if (m_FSM.enum_CCType == Enum_CCType.biaoche && m_Timer >= 3)
            {
                m_FSM.ChangeState(Enum_StateID.IdleCar);
            }
        }

        public override void OnExit()
        {
            m_Timer = 0;
        }
    }
}
