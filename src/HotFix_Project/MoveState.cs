/*
 * Attack-approach state: on entry it switches to the fight skin, plays the looping run animation
 * and navigates toward the current target, and each Check decides whether to die, attack, or fall
 * back to idle.
 */
using Pathfinding;
using UnityEngine;

namespace HotFix_Project
{
    public class MoveState : FSMState
    {
        public MoveState(FSMSystem fsm) : base(fsm)
        {
        }
        int indexNum;
        public override void OnEnter()
        {
            m_FSM.ChangeFightSkin();
            m_FSM.PlayAnim(Enum_anim.Run,true);
            m_FSM.characterController.PlayerNavigate(m_FSM.ccAim.transform.localPosition);
            m_FSM.characterController.aiLerp.canMove = true;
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
            // Range checks run only on every tenth Check call (the 10th, 20th, ...); OnExit resets
            // the counter so the count restarts on each entry.
            indexNum++;
            if(indexNum % 10 == 0)
            {
                DiscipleController _cc = m_FSM.CheckAtkRange();
                if (_cc != null)
                {
                    m_FSM.ccAim = _cc;
                    m_FSM.ChangeState(Enum_StateID.Attack);
                    return;
                }
            }
            // When navigation has finished without reaching attack range, or the target was
            // cleared, the state falls back to Idle.
            if(!m_FSM.characterController.isNav)
            {
                m_FSM.ChangeState(Enum_StateID.Idle);
                return;
            }
            if(m_FSM.ccAim == null)
            {
                m_FSM.ChangeState(Enum_StateID.Idle);
                return;
            }
        }

        public override void OnExit()
        {
            indexNum = 0;
        }
    }
}
