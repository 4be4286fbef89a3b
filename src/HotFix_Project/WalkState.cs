/*
 * State-machine state that only switches the character's Spine skeleton to the looping Walk
 * animation on entry, and does nothing when there is no skeleton or Walk is already playing.
 */
using UnityEngine;

namespace HotFix_Project
{
    /// <summary>
    /// 走（动画）
    /// </summary>
    public class WalkState : FSMState
    {
        public WalkState(FSMSystem fsm) : base(fsm)
        {
        }
        
        public override void OnEnter()
        {
            if (m_FSM.characterController.skeletonAnimation != null)
            {
                if (m_FSM.characterController.skeletonAnimation.AnimationName != Enum_anim.Walk.ToString())
                {
                    m_FSM.characterController.skeletonAnimation.state.SetAnimation(0, Enum_anim.Walk.ToString(), true);
                }
            }
        }

        public override void Action()
        {
        }

        public override void Check()
        {
        }
    }
}
