/*
 * Fight-mode transition state. On entry it plays a fight effect and stands still; after 1.2
 * seconds it blinks the character out, swaps to the fight skin and shows it again, then after 0.4
 * seconds chooses Attack, Move or Idle from its target. Each stage runs only while hp is above
 * zero, and Check moves to Death when hp reaches zero outside work mode.
 */
using UnityEngine;
using DG.Tweening;

namespace HotFix_Project
{
    /// <summary>
    /// 切换战斗状态
    /// </summary>
    public class ChangeFightState : FSMState
    {
        private float checkFightTime;
        public ChangeFightState(FSMSystem fsm) : base(fsm) { }
        public override void OnEnter()
        {
            m_FSM.ChangeFightEffect();
            // The first wait is checkFightTime plus one second, 1.2 seconds in all.
            checkFightTime = 0.2f;
            m_FSM.PlayAnim(Enum_anim.Stand, true);
            m_FSM.characterController.aiLerp.canMove = false;

            float timer = 0;
            // timer is reset to 0 before each chained tween because DOTween.To starts from the
            // getter's current value; left at 1, the next tween would run from 1 to 1.
            DOTween.To(() => timer, (x) => timer = x, 1, checkFightTime + 1.0f).OnStepComplete(() =>
            {
                if(m_FSM.hp > 0)
                {
                    (m_FSM.characterController as DiscipleController).alpha = 0;
                    timer = 0;
                    float time = 0.1f;
                    // Enemies swap skins at once; other characters stay hidden for 0.1 seconds.
                    if (m_FSM.isEnemy)
                    {
                        time = 0;
                    }
                    DOTween.To(() => timer, (x) => timer = x, 1, time).OnStepComplete(() =>
                    {
                        timer = 0;
                        m_FSM.ChangeFightSkin();
                        (m_FSM.characterController as DiscipleController).alpha = 1;
                        DOTween.To(() => timer, (x) => timer = x, 1, 0.4f).OnStepComplete(() =>
                        {
                            if (m_FSM.hp > 0)
                            {
                                // With a target in attack range the state goes to Attack, out of
                                // range to Move, and with no target to Idle.
                                if (m_FSM.ccAim != null)
                                {
                                    if (m_FSM.CheckInAtkRange(m_FSM.ccAim.transform.position))
                                    {
                                        m_FSM.ChangeState(Enum_StateID.Attack);
                                    }
                                    else
                                    {
                                        m_FSM.ChangeState(Enum_StateID.Move);
                                    }
                                }
                                else
                                {
                                    m_FSM.ChangeState(Enum_StateID.Idle);
                                }
                            }
                        });
                    });
                }
            });
        }
        public override void Action()
        {
        }
        public override void Check()
        {
            // In work mode the death check is skipped.
            if (m_FSM.enum_FightOrWork == Enum_FightOrWork.work) return;

            if (m_FSM.hp <= 0)
            {
                m_FSM.ChangeState(Enum_StateID.Death);
                return;
            }
        }
        public override void OnExit()
        {
            checkFightTime = 0;
        }
    }
}
