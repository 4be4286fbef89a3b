/*
 * Death state for carriages. It shows the stand animation and fades the sprite renderers of direct
 * children out between one and four seconds; for the escort carriage type it returns to BornCar
 * after nine seconds.
 */
using UnityEngine;

namespace HotFix_Project
{
    public class DeadCarState : FSMState
    {
        /// <summary>
        /// 死亡持续时间
        /// </summary>
        private float m_Timer = 0f;
        public DeadCarState(FSMSystem fsm) : base(fsm) { }
        public override void OnEnter()
        {
            Debug.Log("DeadState");
            if (m_FSM.characterController.skeletonAnimation != null)
            {
                // Restarts the looping stand animation on track 0 only when a different animation
                // is playing.
                if (m_FSM.characterController.skeletonAnimation.AnimationName != Enum_anim.Stand.ToString())
                {
                    m_FSM.characterController.skeletonAnimation.state.SetAnimation(0, Enum_anim.Stand.ToString(), true);
                }
            }
            m_Timer = 0;
        }
        public override void Action()
        {
            m_Timer += Time.deltaTime;
            if(m_Timer>=1f && m_Timer <= 4)
            {
                int childrenCount = m_FSM.characterController.transform.childCount;
                SpriteRenderer _spriteRenderer = null;
                for (int i = 0; i < childrenCount; i++)
                {
                    _spriteRenderer = m_FSM.characterController.transform.GetChild(i).GetComponent<SpriteRenderer>();
                    if (_spriteRenderer != null)
                    {
                        // Alpha falls linearly from 1 at one second to 0 at four; for example, at
                        // 2.5 seconds it is (3 - 1.5) / 3 = 0.5.
                        _spriteRenderer.color = new Color(1f, 1f, 1f, (3f - (m_Timer - 1f)) / 3f);
                    }
                }
            }
        }
        public override void Check()
        {
            //镖主
            if (m_FSM.enum_CCType == Enum_CCType.biaoche)
            {
                // m_Timer keeps growing after the fade ends. Other character types stay in this
                // state.
                if(m_Timer >= 9)
                {
                    m_FSM.ChangeState(Enum_StateID.BornCar);
                }
            }
        }
        public override void OnExit()
        {
            m_Timer = 0f;
        }
    }
}
