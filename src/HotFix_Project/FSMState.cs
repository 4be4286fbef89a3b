/*
 * Base for the states of an FSMSystem: each keeps its machine, may act on entry and exit, and
 * implements Action and Check.
 */
namespace HotFix_Project
{
    public abstract class FSMState
    {
        protected FSMSystem m_FSM;

        protected FSMState(FSMSystem fsm)
        {
            m_FSM = fsm;
        }

        public virtual void OnEnter()
        {
        }
        public abstract void Action();
        public abstract void Check();
        public virtual void OnExit()
        {

        }
    }
}
