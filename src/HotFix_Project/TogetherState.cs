/*
 * Gathering state: the character runs to the point v2Aim and, once within attack range of it,
 * stops and faces it. To keep disciples from stacking, needFix looks for another stopped team
 * disciple within 0.4 units; if one is found while still moving, the character navigates to a new
 * spot from GetRangePos, and isFixNow then waits for that path to finish before checking again.
 * The checks run on every fifth Check call, after the death test.
 */
using ILRuntime.Runtime.Generated;
using UnityEngine;

namespace HotFix_Project
{
    public class TogetherState : FSMState
    {
        public TogetherState(FSMSystem fsm) : base(fsm)
        {
        }
        int indexNum;
        bool isFixNow;

        public override void OnEnter()
        {
            m_FSM.ChangeFightSkin();
            m_FSM.PlayAnim(Enum_anim.Run, true);
            m_FSM.characterController.PlayerNavigate(m_FSM.v2Aim);
            m_FSM.characterController.aiLerp.canMove = true;
            // On PC the object's name becomes its part before the first '(' plus the initial skin
            // name, so Disciple(Clone) with skin A2 becomes DiscipleA2.
            if (GameRoot.uiroot.platForm == "PC")
            {
                m_FSM.characterController.gameObject.name = string.Format("{0}{1}", m_FSM.characterController.gameObject.name.Split('(')[0], m_FSM.characterController.skeletonAnimation.initialSkinName);
            }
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
            indexNum++;
            if (indexNum % 5 == 0)
            {
                // In fix mode nothing happens until the corrective path is done; then the
                // character either re-routes again if still crowded, or stops, faces v2Aim and
                // stands.
                if (isFixNow)
                {
                    if (!m_FSM.characterController.isNav)
                    {
                        if (needFix())
                        {
                            //无论在不在范围内,重寻路
                            isFixNow = true;
                            m_FSM.characterController.PlayerNavigate(m_FSM.GetRangePos(m_FSM.v2Aim, m_FSM.OwnerGo.transform.position));
                        }
                        else
                        {
                            //无论在不在范围内寻路完毕,朝向目标点移动
                            isFixNow = false;
                            m_FSM.characterController.aiLerp.canMove = false;
                            m_FSM.CheckDirection(m_FSM.OwnerGo.transform.localPosition, m_FSM.v2Aim);
                            m_FSM.PlayAnim(Enum_anim.Stand, true);
                        }

                    }                    
                }
                else
                {
                    // Out of attack range nothing is done here, so the character keeps moving
                    // toward v2Aim.
                    if (m_FSM.atkRange >= m_FSM.GetDistance(m_FSM.OwnerGo.transform.position, m_FSM.v2Aim))
                    {
                        //在攻击范围内,寻路未到范围内,没有朝向
                        if (m_FSM.characterController.aiLerp.canMove && needFix())
                        {
                            if (!isFixNow)
                            {
                                //这是两个人
                                //设置寻路
                                isFixNow = true;
                                m_FSM.characterController.PlayerNavigate(m_FSM.GetRangePos(m_FSM.v2Aim, m_FSM.OwnerGo.transform.localPosition));
                            }
                            else
                            {
                                //判断这一次是否已经让他们错开
                                //这里是一个人
                                isFixNow = false;
                            }
                        }
                        else
                        {
                            //站好后停止寻路并朝向目标点移动
                            m_FSM.characterController.aiLerp.canMove = false;
                            m_FSM.CheckDirection(m_FSM.OwnerGo.transform.localPosition, m_FSM.v2Aim);
                            m_FSM.PlayAnim(Enum_anim.Stand, true);
                        }

                    }
                }
            }
        }

        public override void OnExit()
        {
            // Both are reset so the next entry starts outside fix mode with a fresh five-call
            // counter.
            isFixNow = false;
            indexNum = 0;
        }

        /// <summary>
        /// Scans every transport team's disciples, skipping this character, and returns true as
        /// soon as one has movement disabled and stands within 0.4 units. Disciples that are still
        /// moving never count, so only settled ones cause a re-route.
        /// </summary>
        bool needFix()
        {

            DiscipleController dc = null;
            foreach (var t in ManagerBase<GameManager>.instance._transportAis)
            {
                for (int count = t.Value.DiscipleControllers.Count, i = 0; i < count; i++)
                {
                    dc = t.Value.DiscipleControllers[i];
                    if (dc == m_FSM.characterController as DiscipleController)
                    {
                    }
                    else
                    {
                        if (!dc.m_FSM.characterController.aiLerp.canMove && m_FSM.GetDistance(m_FSM.OwnerGo.transform.position, dc.transform.position) <= 0.4f)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
    }
}
