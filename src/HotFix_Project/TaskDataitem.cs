/*
 * Holds one task's definition and its progress. RefreshTotalCount and RefreshCompleteCount derive
 * the target and the current count from taskType, requireType and require, reading role data for
 * most requirement types. RefreshTask and AddCompleteCount store those counts, set isReach once
 * the count meets the target, and raise OnTaskDataChanged. After isReach is true, RefreshTask no
 * longer reads progress and keeps the count equal to the target. ReceivedNormal marks the normal
 * reward as claimed and saves the role.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace HotFix_Project
{
    public class TaskDataItem
    {
        public int ID;
        public string text;
        public int taskType;   //任务类型
        public int requireType;   //条件类型
        public int strongholdNum;  //建筑群ID  
        public string require;  //摘要
        public int rewardType;  //奖励类型
        public int reward;  //奖励

        public bool isReach;
        public bool isReceivedNormal;
        public bool isReceivedAds;
        /// <summary>
        /// Progress counter for timed tasks (taskType 1) and for requireType 1; only
        /// AddCompleteCount increases it.
        /// </summary>
        public int jishiCount;

        /// <summary>
        /// Zero until RefreshTask runs, so calling AddCompleteCount before it compares against 0
        /// and marks the task reached.
        /// </summary>
        private int totalCount;//总共需要次数
        private int completeCount;//完成次数
        public TaskDataItem()
        {

        }

        public TaskDataItem(
            int _ID = 0,
            string _text = "",
            int _taskType = 0,
            int _requireType = 0,
            int _strongholdNum = 0,
            string _require = "",
            int _rewardType = 0,
            int _reward = 0,
            bool _isReach = false,
            bool _isReceivedNormal = false,
            bool _isReceivedAds = false
            )
        {
            this.ID = _ID;
            this.text = _text;
            this.taskType = _taskType;
            this.requireType = _requireType;
            this.strongholdNum = _strongholdNum;
            this.require = _require;
            this.rewardType = _rewardType;
            this.reward = _reward;
            this.isReach = _isReach;
            isReceivedNormal = _isReceivedNormal;
            isReceivedAds = _isReceivedAds;
            jishiCount = 0;
        }

        public delegate void TaskDataChanged(TaskDataItem taskDataItem);
        public event TaskDataChanged OnTaskDataChanged;

        public void ReceivedNormal()
        {
            isReceivedNormal = true;
            if (OnTaskDataChanged != null)
            {
                OnTaskDataChanged(this);
            }
            ManagerBase<RoleManager>.instance.Save();
        }

        public void AddCompleteCount(int count)
        {
            // Only timed tasks add count; for other types the argument has no effect and progress
            // is read again from role data.
            if (taskType == 1)//计时任务
            {
                jishiCount += count;
            }
            completeCount = RefreshCompleteCount();
            isReach = completeCount >= totalCount;
            if (isReach)
            {
                // Clamps the stored count to the target, so a progress of 7 against 5 is kept as 5
                // of 5.
                completeCount = totalCount;
            }
            if (OnTaskDataChanged != null)
            {
                OnTaskDataChanged(this);
            }
        }

        public int GetTotalCount()
        {
            return totalCount;
        }
        public int GetCompleteCount()
        {
            return completeCount;
        }

        /// <summary>
        /// For timed tasks this returns require as a number without storing it; RefreshTask stores
        /// the returned value.
        /// </summary>
        private int RefreshTotalCount()
        {
            if (taskType == 1)//计时任务
            {
                return int.Parse(require);
            }
            totalCount = 1;
            // Defaults to 1. Types 0 and 2 keep 1, types 1 and 3 parse require, types 4 to 6 use
            // strongholdNum, and type 15 takes the part after the underscore, so "12_3" gives 3.
            // Any other type, or a type 15 require without an underscore, stays 1.
            if (requireType == 0)
            {
                return totalCount;
            }
            else if (requireType == 1)
            {
                totalCount = int.Parse(require);
            }
            else if (requireType == 2)
            {
                totalCount = 1;
            }
            else if (requireType == 3)
            {
                totalCount = int.Parse(require);
            }
            else if (requireType == 4)
            {
                totalCount = strongholdNum;
            }
            else if (requireType == 5)
            {
                totalCount = strongholdNum;
            }
            else if (requireType == 6)
            {
                totalCount = strongholdNum;
            }
            else if (requireType == 15 && require.Contains("_"))
            {
                string[] needInfo = require.Split('_');
                totalCount = int.Parse(needInfo[1]);
            }

            return totalCount;
        }
        private int RefreshCompleteCount()
        {
            // Timed tasks return jishiCount directly and leave the completeCount field as it was.
            if (taskType == 1)//计时任务
            {
                return jishiCount;
            }
            completeCount = 0;
            if (requireType == 0)
            {
                return completeCount;
            }
            else if (requireType == 1)//计时任务
            {
                completeCount = jishiCount;
            }
            else if (requireType == 2)
            {
                // Here require holds the id of the building to check; this local hides the
                // strongholdNum field.
                int strongholdNum = int.Parse(require);
                bool unlock = ManagerBase<RoleManager>.instance.role.roleOperateData.GetBuildingUnlock(strongholdNum);
                completeCount = unlock ? 1 : 0;
            }
            else if (requireType == 3)
            {
                int diziNum = ManagerBase<RoleManager>.instance.role.roleOperateData.roleDiZi;
                completeCount = diziNum;
            }
            else if (requireType == 4)
            {
                var buildList = ManagerBase<RoleManager>.instance.role.roleOperateData.dictBulidingID_Operate.Values;
                int count = 0;
                int postNum = int.Parse(require);//需要的传输车司机的类型
                // Counts buildings whose truck level is at least the number in require. Types 4, 5
                // and 6 return their counts directly without setting the field.
                foreach (OperateBuildingItem item in buildList)
                {
                    if (item.buildingTruck >= postNum)
                        count++;
                }
                return count;
            }
            else if (requireType == 5)
            {
                var buildList = ManagerBase<RoleManager>.instance.role.roleOperateData.dictBulidingID_Operate.Values;
                int count = 0;
                int requiredYunHuo = int.Parse(require);//需要的类型
                foreach (OperateBuildingItem item in buildList)
                {
                    if (item.buildingYunHuo >= requiredYunHuo)
                        count++;
                }
                return count;
            }
            else if (requireType == 6)
            {
                var buildList = ManagerBase<RoleManager>.instance.role.roleOperateData.dictBulidingID_Operate.Values;
                int count = 0;
                int requiredBuildingLv = int.Parse(require);//需要的建筑等级
                foreach (OperateBuildingItem item in buildList)
                {
                    if (item.buildingLv >= requiredBuildingLv)
                        count++;
                }
                return count;
            }
            else if (requireType == 15 && require.Contains("_"))
            {
                string[] needInfo = require.Split('_');
                // The part of require before the underscore is the building key; if the key is
                // absent, the indexer throws.
                OperateBuildingItem opBuild = ManagerBase<RoleManager>.instance.role.roleOperateData.dictBulidingID_Operate[needInfo[0]];
                if (opBuild != null)
                {
                    if (opBuild.buildingActDic == null)
                        opBuild.buildingActDic = new Dictionary<string, int>();
                    return opBuild.buildingActDic.Count;
                }
            }

            return completeCount;
        }

        public void RefreshTask()
        {
            totalCount = RefreshTotalCount();
            // A reached task keeps its full count even if the role data it was based on later
            // drops.
            if (!isReach)
            {
                completeCount = RefreshCompleteCount();
            }
            else
            {
                completeCount = totalCount;
            }
            isReach = completeCount >= totalCount;
            if (OnTaskDataChanged != null)
            {
                OnTaskDataChanged(this);
            }
        }

    }
}
