/*
 * Cheer state: loops the cheer animation and stops pathfinding movement while active, letting the
 * character move again on exit.
 */
using UnityEngine;

namespace HotFix_Project
{
    /// <summary>
    /// 欢呼状态
    /// </summary>
    public class CheerState : FSMState
    {
        public CheerState(FSMSystem fsm) : base(fsm) { }
        public override void OnEnter()
        {
            m_FSM.PlayAnim(Enum_anim.Cheer, true);
            m_FSM.characterController.aiLerp.canMove = false;
        }
        public override void Action()
        {
        }
        public override void Check()
        {
        }
        public override void OnExit()
        {
            m_FSM.characterController.aiLerp.canMove = true;
        }
    }
}
