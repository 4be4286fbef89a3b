/*
 * State-machine state for a character after a won fight. On entry it refreshes attack and HP,
 * plays the looping cheer animation and stops movement. After twice the cheer clip's length, it
 * decides where the character goes. If GameData.isFire is set, HP is recalculated and the
 * character goes Idle. A friendly disciple found in its camp's list returns to work and, unless it
 * is a hero, resumes that camp's transport. An enemy navigates back to its pos, and Check moves it
 * to Idle once navigation ends.
 */
using System.Collections.Generic;
using DG.Tweening;
using Spine;
using UnityEngine;

namespace HotFix_Project
{
    /// <summary>
    /// 胜利 等待状态
    /// </summary>
    public class VictoryState : FSMState
    {
        /// <summary>
        /// 是否回去
        /// </summary>
        private bool isBack;

        private Tween cheerTween;

        public VictoryState(FSMSystem fsm) : base(fsm)
        {
        }

        public override void OnEnter()
        {
            m_FSM.UpdateATKandHP();
            m_FSM.PlayAnim(Enum_anim.Cheer, true);
            m_FSM.characterController.aiLerp.canMove = false;
            try
            {
                float cheerDuration = m_FSM.characterController.skeletonAnimation.skeletonDataAsset
                    .GetAnimationStateData().SkeletonData.FindAnimation(Enum_anim.Cheer.ToString()).Duration;
                float timer = 0;
                // Tweens an unused local from 0 to 1 purely as a timer. The callback runs when
                // that single pass completes.
                cheerTween = DOTween.To(()=> timer, x=> timer = x, 1, cheerDuration * 2).OnStepComplete(() =>
                {
                    if (GameData.isFire)
                    {
                        m_FSM.hp = m_FSM.CalculateHP(0);
                        m_FSM.ChangeState(Enum_StateID.Idle);
                    }
                    else
                    {
                        if(!m_FSM.isEnemy)
                        {
                            List<DiscipleController> discipleControllers = ManagerBase< GameManager>.instance.GetStrongholdNDC(m_FSM.camp);
                            for (int i = 0; i < discipleControllers.Count; i++)
                            {
                                if (discipleControllers[i].m_FSM == m_FSM)
                                {
                                    if (discipleControllers[i].State == Enum_DiscipleState.Idle)
                                    {
                                        m_FSM.enum_FightOrWork = Enum_FightOrWork.work;

                                        m_FSM.PlayAnim(Enum_anim.Run, true);
                                        m_FSM.characterController.aiLerp.canMove = true;
                                        m_FSM.ChangeState(Enum_StateID.Idle);
                                    }
                                    else
                                    {
                                        m_FSM.enum_FightOrWork = Enum_FightOrWork.work;
                                        m_FSM.characterController.aiLerp.canMove = true;
                                        m_FSM.ChangeState(Enum_StateID.Idle);
                                        m_FSM.PlayAnim(Enum_anim.Walk, true);
                                    }

                                    // Heroes return to work without resuming the camp's transport.
                                    if ((m_FSM.characterController as DiscipleController).ccType != Enum_CCType.hero) {
                                        ManagerBase< GameManager>.instance.ContinueAction(m_FSM.camp);
                                    }
                                    return;
                                }
                            }
                        }
                        else
                        {
                            m_FSM.PlayAnim(Enum_anim.Run, true);
                            m_FSM.characterController.aiLerp.canMove = true;
                            m_FSM.characterController.PlayerNavigate(m_FSM.characterController.pos);
                            isBack = true;
                        }
                    }
                });
            }
            catch
            {
                m_FSM.enum_FightOrWork = Enum_FightOrWork.work;
                m_FSM.PlayAnim(Enum_anim.Run, true);
                m_FSM.characterController.aiLerp.canMove = true;
            }
        }

        public override void Action()
        {
        }

        public override void Check()
        {
            // Death takes priority over the return check.
            if (m_FSM.hp <= 0)
            {
                m_FSM.ChangeState(Enum_StateID.Death);
                return;
            }
            if (isBack)
            {
                if (!m_FSM.characterController.isNav)
                {
                    m_FSM.ChangeState(Enum_StateID.Idle);
                }
            }
        }

        public override void OnExit()
        {
            isBack = false;
            // Killing the tween keeps its callback from changing state after this state has been
            // left.
            if (cheerTween != null)
            {
                cheerTween.Kill();
            }
        }
    }
}
