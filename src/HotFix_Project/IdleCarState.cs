/*
 * Idle state for carts: entering only writes its name to the Unity log, and the other hooks do
 * nothing.
 */
using UnityEngine;

namespace HotFix_Project
{
    public class IdleCarState : FSMState
    {
        public IdleCarState(FSMSystem fsm) : base(fsm)
        {
        }

        public override void OnEnter()
        {
            Debug.Log("IdleCarState");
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
