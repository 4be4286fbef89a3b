/*
 * Runs a unit's attack loop as one state of its state machine. OnEnter sets the attack rhythm and
 * the animation speed. Action moves three round counters forward on a frame timer to fire the
 * attack effect and then the damage. Check retargets or leaves the state on every tenth call, and
 * OnExit clears the counters so the next entry starts again at round one. indexNum is advanced
 * only in Check and read in Action to throttle facing updates.
 */
using UnityEngine;

namespace HotFix_Project
{
    public class AttackState : FSMState
    {
        /// <summary>
        /// Counts calls to Check, which advances it; Check and Action each act only when it is a
        /// multiple of 10.
        /// </summary>
        private int indexNum;
        /// <summary>
        /// Counts rounds started, effects played and hits dealt. Action keeps aftRound and
        /// damageRound trailing atkRound, so each round plays one effect and deals one hit.
        /// </summary>
        private int atkRound;
        private int aftRound;
        private int damageRound;
        private float damageTime;
        private float m_Timer;
        private float m_TimerDamage;
        private float jiangeTime;
        public AttackState(FSMSystem fsm) : base(fsm)
        {
        }

        public override void OnEnter()
        {
            // With a friend in range the state hands over to FixPos at once, so none of the timing
            // below is set.
            if (m_FSM.CheckRangeHaveFriend())
            {
                m_FSM.ChangeState(Enum_StateID.FixPos);
                return;
            }
            // Gives the seconds per round, because m_Timer sums Time.deltaTime; atkSpeed 2 gives
            // 0.5 s.
            jiangeTime = 1 / m_FSM.atkSpeed;
            float duration = m_FSM.characterController.skeletonAnimation.skeletonDataAsset.GetAnimationStateData().SkeletonData.FindAnimation(m_FSM.atkAnim.ToString()).Duration;
            m_FSM.ChangeFightSkin();
            m_FSM.OpenBloodUI();
            m_FSM.PlayAnim(m_FSM.atkAnim, true);
            // Stretches the clip to fill one round. A 1.2 s clip at atkSpeed 0.5 gets timeScale
            // 0.6 and lasts 2 s, matching jiangeTime.
            m_FSM.characterController.skeletonAnimation.timeScale = duration * m_FSM.atkSpeed;

            // Starts round one as soon as the state is entered.
            atkRound++;
            // A negative atkDelayTime with a live target makes the hit wait for a projectile:
            // atkAfterTime 0.3, distance 6 and bulletSpeed 12 give 0.3 + 0.5 = 0.8 s. damageTime
            // is set only here, so every round of this stay reuses it.
            if (m_FSM.config.atkDelayTime >= 0
                 || m_FSM.ccAim == null || (m_FSM.ccAim != null && m_FSM.ccAim.m_FSM.CurrentStateID == Enum_StateID.Death))
            {
                damageTime = m_FSM.config.atkDelayTime;
            }
            else
            {
                damageTime = m_FSM.config.atkAfterTime + m_FSM.GetDistance(m_FSM.OwnerGo.transform.position, m_FSM.ccAim.m_FSM.OwnerGo.transform.position) / m_FSM.config.bulletSpeed;
            }


            //攻击时不采用避让
            m_FSM.characterController.aiLerp.canMove = false;
        }

        public override void Action()
        {
            // Without a target nothing advances, so the timers stay frozen until Check assigns
            // one.
            if (m_FSM.ccAim != null)
            {
                if (indexNum % 10 == 0 && m_FSM.OwnerGo != null && m_FSM.ccAim.m_FSM.OwnerGo != null)
                {
                    m_FSM.CheckDirection(m_FSM.OwnerGo.transform.position, m_FSM.ccAim.m_FSM.OwnerGo.transform.position);
                }

                m_Timer += Time.deltaTime;
                // m_Timer is the time into the current round; the effect plays once per round,
                // after atkAfterTime.
                if (aftRound < atkRound && m_Timer >= m_FSM.config.atkAfterTime)
                {
                    aftRound++;
                    m_FSM.ATKEffect();
                }

                // Damage has its own timer, which is reset after each hit, so at most one hit
                // lands per frame.
                if (damageRound < atkRound)
                {
                    m_TimerDamage += Time.deltaTime;
                    if (m_TimerDamage >= damageTime)
                    {
                        damageRound++;
                        m_FSM.ccAim.m_FSM.SetDamage(m_FSM.atkVal, m_FSM.characterController as DiscipleController);
                        m_FSM.ccAim.m_FSM.HitEffect();
                        m_TimerDamage = 0;
                    }
                }

                if (m_Timer >= jiangeTime)
                {
                    atkRound++;
                    // Subtracting instead of zeroing keeps the overshoot, so rounds don't drift:
                    // with jiangeTime 0.5 and m_Timer 0.52, the next round starts at 0.02.
                    m_Timer -= jiangeTime;
                }

            }
        }

        public override void Check()
        {
            if (m_FSM.hp <= 0)
            {
                m_FSM.ChangeState(Enum_StateID.Death);
            }
            else
            {
                indexNum++;
                if (indexNum % 10 == 0)
                {
                    // Picks a new target in this order: one already in attack range keeps this
                    // state, one in warning range switches to Move, and otherwise the unit goes to
                    // Idle.
                    if (m_FSM.ccAim == null || m_FSM.ccAim.m_FSM.CurrentStateID == Enum_StateID.Death)
                    {
                        //目标死亡，找新目标
                        DiscipleController discipleController = m_FSM.CheckAtkRange();
                        if (discipleController != null)
                        {
                            m_FSM.ccAim = discipleController;
                            return;
                        }

                        discipleController = m_FSM.CheckWarnRange();
                        if (discipleController != null)
                        {
                            m_FSM.ccAim = discipleController;
                            m_FSM.ChangeState(Enum_StateID.Move);
                            return;
                        }

                        m_FSM.ChangeState(Enum_StateID.Idle);
                        return;
                    }
                    else if (!m_FSM.CheckInAtkRange(m_FSM.ccAim.transform.position))
                    {
                        //目标没死，但是已经不在攻击范围内了，找别的目标
                        DiscipleController discipleController = m_FSM.CheckWarnRange();
                        // If nothing is in warning range either, the state keeps attacking the
                        // current target.
                        if (discipleController != null)
                        {
                            m_FSM.ccAim = discipleController;
                            m_FSM.ChangeState(Enum_StateID.Move);
                            return;
                        }
                    }
                }

            }
        }

        public override void OnExit()
        {
            indexNum = 0;
            m_Timer = 0;
            m_TimerDamage = 0;
            // Restores the normal animation speed changed in OnEnter; avoidance movement is
            // re-enabled below.
            m_FSM.characterController.skeletonAnimation.timeScale = 1;

            // Zeroing all three counters lets the increment in OnEnter start a fresh round one.
            atkRound = 0;
            aftRound = 0;
            damageRound = 0;

            m_FSM.characterController.aiLerp.canMove = true;
        }
    }
}
