/*
 * Expands an enemy mask from cfg.addMask, a "poolId,size" pair such as "3,1.5" giving pool 3 and
 * size 1.5. The step finishes in the expansion callback.
 */
using DG.Tweening;
using DG.Tweening.Plugins.Core.PathCore;
using HotFix_Project;
using System;

namespace ILRuntimeDemo.Action
{
    public class GuideEnemyMaskExpandAction : GuideAction
    {
        public override void Enter()
        {
            base.Enter();
            // An empty addMask skips the expansion and finishes the step at once.
            if (string.IsNullOrEmpty(cfg.addMask))
            {
                GuideManager.instance.GuideDone();
                return;
            }
            string[] paramCfg = cfg.addMask.Split(',');
            int poolId = int.Parse(paramCfg[0]);
            float size = float.Parse(paramCfg[1]);
            GameManager.instance.ExpansionEnemyMask(poolId, size, Callback);

        }


        private void Callback()
        {
            GuideManager.instance.GuideDone();
        }


    }
}
