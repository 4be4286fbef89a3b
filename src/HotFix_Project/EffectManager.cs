/*
 * Creates effect entities through EntityFactory, sets their position and calls Create. PlayEffect
 * keeps each effect in a list so that Release can later return finished ones to the factory.
 * PlayEffectWithTimer instead passes the effect to a TimerManager timer that releases it after the
 * given time. Init must run first, because it creates the list.
 */
using System.Collections.Generic;
using ILRuntimeDemo.Hotfix.Factory;
using UnityEngine;


namespace HotFix_Project
{
    public class EffectManager : ManagerBase<EffectManager>
    {
        private List<EffectController> effectControllerList;

        public override void Init()
        {
            base.Init();

            effectControllerList=  new List<EffectController>();
        }

        public EffectController PlayEffect(string effectRes, Vector2 pos = default(Vector2))
        {
        
            
            EffectController effectController = EntityFactory.InstanceEntity<EffectController>(effectRes);

            effectController.pos = pos;
            effectController.Create(effectRes);
            effectControllerList.Add(effectController);
            return effectController;
        }

        public EffectController PlayEffectWithTimer(string effectRes, float timer, Vector2 pos = default(Vector2)) 
        {
           
            EffectController effectController = EntityFactory.InstanceEntity<EffectController>(effectRes);

            effectController.pos = pos;
            effectController.Create(effectRes);
            
           // Timed effects are not added to effectControllerList, so Release never sees them. The
           // timer callback is the only thing that releases them.
           var releaseTimer = TimerManager.instance.AddTimer(timer, ()=> effectController.ReleaseInFactory() );
            // The progress callback only logs each value it receives.
            releaseTimer.OnProgress = (f)=> Debuger.Log(this, Color.yellow, f.ToString());

            return effectController;
        }



        public void Release()
        {
            // Only effects reporting isEffectStop are released. The i-- after RemoveAt keeps the
            // index on the element that moved into slot i.
            for (int i = 0; i < effectControllerList.Count; i++)
            {
                if (effectControllerList[i].isEffectStop())
                {
                    effectControllerList[i].ReleaseInFactory();
                    effectControllerList[i] = null;
                    effectControllerList.RemoveAt(i);
                    i--;
                }
            }
        }
        
    }
}
