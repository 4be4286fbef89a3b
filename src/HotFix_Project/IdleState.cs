/*
 * Idle behaviour of a character: entering restores the normal skin and loops its default
 * animation, or Stand when none is set. Check does nothing while enum_FightOrWork is None, then
 * prefers Cheer, then Death, and only after those looks for targets.
 */
namespace HotFix_Project
{
    public class IdleState : FSMState
    {
        private float m_Timer;
        /// <summary>
        /// 每检测10次搜索一次警戒范围内的目标
        /// </summary>
        private int indexNum;

        public IdleState(FSMSystem fsm) : base(fsm)
        {
        }

        public override void OnEnter()
        {
            m_FSM.ChangeNormalSkin();
            if (m_FSM.defaultAnim == Enum_anim.none)
                m_FSM.PlayAnim(Enum_anim.Stand, true);
            else
                m_FSM.PlayAnim(m_FSM.defaultAnim, true);
        }

        public override void Action()
        {
        }

        public override void Check()
        {
            if (m_FSM.enum_FightOrWork == Enum_FightOrWork.None) return;

            if (m_FSM.enum_FightOrWork == Enum_FightOrWork.cheer)
            {
                m_FSM.ChangeState(Enum_StateID.Cheer);
                return;
            }

            if (m_FSM.hp <= 0)
            {
                m_FSM.ChangeState(Enum_StateID.Death);
                return;
            }

            indexNum++;
            // The warn range is searched on the 10th, 20th, 30th Check and so on, and OnExit
            // resets the count; a target found there becomes ccAim before the switch to Attack.
            if (indexNum < 10 || indexNum % 10 != 0) return;

            var cc = m_FSM.CheckWarnRange();
            if (cc != null)
            {
                m_FSM.ccAim = cc;
                m_FSM.ChangeState(Enum_StateID.Attack);
            }
        }

        public override void OnExit()
        {
            m_Timer = 0;
            indexNum = 0;
        }
    }
}
