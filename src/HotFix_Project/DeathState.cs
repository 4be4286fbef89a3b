/*
 * Death state for disciples and enemies. On entry it finds the length of the death animation,
 * plays it once, and for the knock-away death sends the body along an arc away from its killer. It
 * then removes the character from the game manager's lists and closes its blood bar or delays
 * destroying it. Enemies are destroyed after the animation plus one second; other characters are
 * kept in the dead list and hidden at that point if GameData.isFire is set. DeathEffect fires when
 * the animation ends, movement stops, and the team is told to check for victory.
 */
using UnityEngine;
using DG.Tweening;
using Spine;

namespace HotFix_Project
{
    /// <summary>
    /// 死亡状态
    /// </summary>
    public class DeathState : FSMState
    {
        private float duration;
        public DeathState(FSMSystem fsm) : base(fsm) { }
        public override void OnEnter()
        {
            (m_FSM.characterController as DiscipleController).DisposeBubble();
            // Looks the death animation up in the skeleton data to time the knockback, the effect
            // and the cleanup; a missing animation gives a duration of 0.
            Spine.Animation animation = m_FSM.characterController.skeletonAnimation.skeletonDataAsset.GetAnimationStateData().SkeletonData.FindAnimation(m_FSM.deathAnim.ToString());
            if (animation != null)
            {
                duration = animation.Duration;
            }
            else
            {
                duration = 0;
            }
            m_FSM.PlayAnim(m_FSM.deathAnim, false);

            // The knockback needs the killer's object so that the two heights can be compared.
            if(m_FSM.deathAnim == Enum_anim.Jifei && m_FSM.killMeCC != null && m_FSM.killMeCC.m_FSM.OwnerGo != null)
            {
                float distanceY = m_FSM.OwnerGo.transform.localPosition.y - m_FSM.killMeCC.m_FSM.OwnerGo.transform.localPosition.y;
                // A Y rotation of 0 sends the arc toward +x and any other rotation toward -x: up 3
                // and 0.5 sideways, then back down to 1 sideways.
                if (m_FSM.OwnerGo.transform.localEulerAngles.y == 0)
                {
                    Vector3 vecStart = m_FSM.OwnerGo.transform.localPosition;
                    Vector3 vecEnd01 = vecStart + new Vector3(0.5f, 3, 0);
                    Vector3 vecEnd02 = vecStart + new Vector3(1f, 0, 0);
                    // A victim below its killer (negative distanceY) has both later points lowered
                    // by 1, and one above has them raised by 1. For example, from (0,0), facing 0
                    // and below the killer, the path is (0,0), (0.5,2), (1,-1).
                    if(distanceY < 0)
                    {
                        vecEnd01 += new Vector3(0, -1, 0);
                        vecEnd02 += new Vector3(0, -1, 0);
                    }
                    else if(distanceY > 0)
                    {
                        vecEnd01 += new Vector3(0, 1, 0);
                        vecEnd02 += new Vector3(0, 1, 0);
                    }
                    Vector3[] paths = { vecStart, vecEnd01, vecEnd02 };
                    m_FSM.OwnerGo.transform.DOLocalPath(paths, duration);
                }
                else
                {
                    Vector3 vecStart = m_FSM.OwnerGo.transform.localPosition;
                    Vector3 vecEnd01 = vecStart + new Vector3(-0.5f, 3, 0);
                    Vector3 vecEnd02 = vecStart + new Vector3(-1f, 0, 0);
                    if(distanceY < 0)
                    {
                        vecEnd01 += new Vector3(0, -1, 0);
                        vecEnd02 += new Vector3(0, -1, 0);
                    }
                    else if(distanceY > 0)
                    {
                        vecEnd01 += new Vector3(0, 1, 0);
                        vecEnd02 += new Vector3(0, 1, 0);
                    }
                    Vector3[] paths = { vecStart, vecEnd01, vecEnd02 };
                    m_FSM.OwnerGo.transform.DOLocalPath(paths, duration);
                }
            }

            // Enemies leave their camp's enemy list, heroes leave the ranked hero map by
            // discipleID, and other disciples leave their camp's disciple list.
            ManagerBase<GameManager>.instance._gameDynamicPlayer.Remove(m_FSM.characterController);
            if (m_FSM.isEnemy)
            {
                ManagerBase<GameManager>.instance._transportAis[m_FSM.camp].EnemyControllers.Remove(m_FSM.characterController as DiscipleController);
            }
            else
            {
                if((m_FSM.characterController as DiscipleController).ccType == Enum_CCType.hero)
                {
                    ManagerBase<GameManager>.instance._rankHeroControllers.Remove((m_FSM.characterController as DiscipleController).discipleID);
                }
                else
                {
                    ManagerBase<GameManager>.instance._transportAis[m_FSM.camp].DiscipleControllers.Remove(m_FSM.characterController as DiscipleController);
                }
            }
            var bloodFollow = m_FSM.OwnerGo.GetComponent<BloodFollow>();
            if(bloodFollow != null && bloodFollow.bloodUI != null)
            {
                // An enemy's blood bar parent is destroyed along with the body after duration plus
                // one second; other characters close it through the state machine.
                if (m_FSM.isEnemy)
                {
                    UnityEngine.Object.Destroy(bloodFollow.bloodUI.transform.parent.gameObject, duration + 1f);
                }
                else
                {
                    m_FSM.CloseBloodUI();
                }
            }

            float timer = 0;
            if (m_FSM.isEnemy)
            {
                UnityEngine.Object.Destroy(m_FSM.OwnerGo, duration + 1f);
            }
            else
            {
                // Non-enemies are not destroyed. They join the dead list and, after duration plus
                // one second, become transparent only when GameData.isFire is true.
                ManagerBase<GameManager>.instance._deathDiscipleControllers.Add(m_FSM.characterController as DiscipleController);
                timer = 0;
                DOTween.To(() => timer, (x) => timer = x, 1, duration + 1f).OnStepComplete(() => 
                {
                    if(GameData.isFire)
                    {
                        (m_FSM.characterController as DiscipleController).alpha = 0;
                    }
                });
            }

            // DeathEffect plays once the death animation's length has passed.
            DOTween.To(() => timer, (x) => timer = x, 1, duration).OnStepComplete(() =>
            {
                m_FSM.DeathEffect();
            });

            m_FSM.characterController.aiLerp.canMove = false;

            // Called last, after the character has left the manager's lists.
            m_FSM.NoticeTeamVictory();
        }
        public override void Action()
        {
        }
        public override void Check()
        {
        }
        public override void OnExit()
        {
        }
    }
}
