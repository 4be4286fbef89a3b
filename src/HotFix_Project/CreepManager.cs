/*
 * Singleton manager whose Init only runs the shared base initialization.
 */
using UnityEngine;

namespace HotFix_Project
{
    public class CreepManager : ManagerBase<CreepManager>
    {
        public override void Init()
        {
            base.Init();
        }

    }
}
