/*
 * Moves a character into range of its target, then hands over to attack. OnEnter loops the run
 * animation and starts a path to the GetRangePos point only when the target exists and is not
 * dead. Check switches to Death when hp is zero or below, else to Attack once isNav is false.
 */
using UnityEngine;

namespace HotFix_Project
{
    public class FixPosState:FSMState
    {
        public FixPosState(FSMSystem fsm) : base(fsm)
        {
        }

        public override void OnEnter()
        {
            m_FSM.PlayAnim(Enum_anim.Run, true);
            if (m_FSM.ccAim != null && m_FSM.ccAim.m_FSM.CurrentStateID != Enum_StateID.Death)
            {
                m_FSM.characterController.PlayerNavigate(m_FSM.GetRangePos(m_FSM.ccAim.m_FSM.OwnerGo.transform.position,m_FSM.OwnerGo.transform.position));
                m_FSM.characterController.aiLerp.canMove = true;
            }
        }

        public override void Action()
        {
           
        }

        public override void Check()
        {
            if (m_FSM.hp <= 0)
            {
                m_FSM.ChangeState(Enum_StateID.Death);
                return;
            }

            // With no live target no path starts, so Attack follows as soon as isNav is false.
            if(!m_FSM.characterController.isNav)
            {
                m_FSM.ChangeState(Enum_StateID.Attack);
                    return;
            }
        }

        public override void OnExit()
        {
        }
    }
}
