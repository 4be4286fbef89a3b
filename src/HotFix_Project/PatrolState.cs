/*
 * Wandering state: on entry the character walks at speed 1 around the spot where it entered the
 * state, and Action keeps sending it to fresh random points.
 */
using Pathfinding;
using UnityEngine;

namespace HotFix_Project
{
    public class PatrolState : FSMState
    {
        public PatrolState(FSMSystem fsm) : base(fsm)
        {
        }
        AILerp _aiLerp;
        Vector2 patrolCenter;
        public float radius = 7f;
        public override void OnEnter()
        {
            m_FSM.PlayAnim(Enum_anim.Walk, true);
            m_FSM.characterController.aiLerp.canMove = true;
            _aiLerp = m_FSM.characterController.aiLerp;
            _aiLerp.speed = 1f;
            // The centre is fixed at entry, so later destinations stay around this point instead
            // of drifting with the character.
            patrolCenter = m_FSM.characterController.transform.position;
        }

        public override void Action()
        {
            // A new point is chosen only when no path request is in flight and the previous path
            // has ended or none exists.
            if(_aiLerp!=null && !_aiLerp.pathPending)
            {
                if(_aiLerp.reachedEndOfPath||!_aiLerp.hasPath)
                {
                    m_FSM.PlayAnim(Enum_anim.Walk, true);
                    _aiLerp.destination = PickRandomPoint();
                    _aiLerp.SearchPath();
                }
            }
        }

        Vector3 PickRandomPoint()
        {
            // Square around the centre: with radius 7 each coordinate lies within 7 units, a 14 by
            // 14 area.
            float x = UnityEngine.Random.Range(patrolCenter.x - radius, patrolCenter.x + radius);
            float y = UnityEngine.Random.Range(patrolCenter.y - radius, patrolCenter.y + radius);
            return new Vector3(x, y);
        }

        public override void Check()
        {

        }

        public override void OnExit()
        {
            
        }
    }
}
