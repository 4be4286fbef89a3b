/*
 * Switches the character's Spine skeleton to the looping run animation on track 0, skipping
 * characters without a skeleton.
 */
namespace HotFix_Project
{
    public class RunState : FSMState
    {
        public RunState(FSMSystem fsm) : base(fsm)
        {
        }

        public override void OnEnter()
        {
            if (m_FSM.characterController.skeletonAnimation != null)
            {
                // Only set when a different animation is playing, so re-entering the state does
                // not restart the run cycle.
                if (m_FSM.characterController.skeletonAnimation.AnimationName != Enum_anim.Run.ToString())
                {
                    m_FSM.characterController.skeletonAnimation.state.SetAnimation(0, Enum_anim.Run.ToString(), true);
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
