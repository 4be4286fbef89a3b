/*
 * Holds one tutorial step's config and decides whether that step may start. Enter checks one of
 * two conditions. If strongholdId is set, the building must exist and be unlocked. Otherwise the
 * current task must match taskId and have been received. Only when the check passes does Enter
 * hand back the step's presentation ID. nextGuide links steps into a chain.
 */
using DG.Tweening;
using HotFix_Project;
using ILRuntimeDemo.Hotfix.Factory;
using System.Collections.Generic;
using UnityEngine;

namespace ILRuntimeDemo
{

    /// <summary>
    /// 引导对象
    /// </summary>
    public class Guide : EntityObject
    {
        public Guide_Config cfg;
        public int guideID; //当前引导ID

        public Guide nextGuide;

        /// <summary>
        /// 初始化引导
        /// </summary>
        public void Init()
        {

        }

        /// <summary>
        /// 进入引导
        /// </summary>
        /// <param name="guideShowID">输出引导表现ID，检查不通过时为0</param>
        /// <returns>true：检查通过；否则检查不通过</returns>
        public bool Enter(out int guideShowID)
        {
            // Set first, so every failing path below returns false with an ID of 0.
            guideShowID = 0;
            //每一步具体引导的细节，这个详细定义，玩家打开游戏的时候可以根据登录前数据检查
            //检查条件，按条件来确定具体引导方案
            if (cfg.strongholdId != 0)
            {
                // Building data is keyed by the building ID as a string, so building 12 is looked
                // up as "12".
                Dictionary<string, OperateBuildingItem> buildData = StrongholdManager.instance.GetBuildingData();
                if (!buildData.ContainsKey(cfg.strongholdId.ToString()))
                {
                    //表示没有该建筑信息
                    Debuger.Log(this, Color.red, "引导：没有当前建筑信息" + cfg.strongholdId);
                    return false;
                }
                if (!buildData[cfg.strongholdId.ToString()].buildingUnlock)
                {
                    //表示当前建筑信息没有解锁
                    Debuger.Log(this, Color.red, "引导：当前建筑没有解锁" + cfg.strongholdId);
                    return false;
                }

            }
            else
            {
                // Reached only when strongholdId is 0. Both conditions must hold, so the right
                // task that is not yet received still fails, and so does having no task left.
                TaskDataItem item = TaskManager.instance.GetCurrentTask();
                if (item == null || item.ID != cfg.taskId || !item.isReceivedNormal)
                {
                    //表示进度不是该阶段
                    Debuger.Log(this, Color.red, "引导：当前任务id不符合" + cfg.taskId);
                    return false;
                }
            }

            //检查通过
            guideShowID = cfg.showId;
            return true;
        }

        public void Update()
        {

        }

        protected override void Release()
        {
            
        }

        public override void Dispose()
        {

        }
    }
}
