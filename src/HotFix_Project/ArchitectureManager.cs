/*
 * Singleton manager whose Init only runs the shared base initialization.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;



namespace HotFix_Project
{
    public class ArchitectureManager : ManagerBase<ArchitectureManager>
    {
        public override void Init()
        {
            base.Init();
        }
    }
}
