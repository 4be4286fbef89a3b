/*
 * Base for one tutorial presentation step. A subclass gets its GuideShow_Config in cfg, and Enter
 * logs that config's ID before the subclass does its own camera move, dialog, panel or mask.
 */
using HotFix_Project;
using ILRuntimeDemo.Hotfix.Factory;
using UnityEngine;

namespace ILRuntimeDemo
{

    /// <summary>
    /// 引导具体行为
    /// </summary>
    public abstract class GuideAction : EntityObject,iGuide
    {
        public GuideShow_Config cfg;
        protected override void Release()
        {

        }

        public override void Dispose()
        {

        }

        public virtual void Init()
        {

        }
        public virtual void Enter()
        {
            Debuger.Log(this, Color.cyan, "当前引导表现类型：{0}", cfg.ID);
        }
        public virtual void Update()
        {

        }
  


    }
}
