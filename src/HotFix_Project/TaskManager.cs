/*
 * Keeps the logged-in role's task list (TaskData.dictTaskID_Task, keyed by the task ID as a
 * string) in step with Task_Config, credits progress to the current task when the progress type
 * matches its requireType, and takes the player to what the current task asks for.
 */
using System.Collections.Generic;

namespace HotFix_Project
{
    public class TaskManager : ManagerBase<TaskManager>
    {
        /// <summary>
        /// 登录时补齐角色缺少的任务数据
        /// </summary>
        public void UpdateTaskData()
        {
            Role role = ManagerBase<RoleManager>.instance.role;
            // A role without task data gets an empty one, so the loop below fills every task from
            // the config.
            if (role.taskData == null)
            {
                role.taskData = new TaskData();
            }
            Dictionary<string, TaskDataItem> dict = role.taskData.dictTaskID_Task;
            List<IConfig> configs = ManagerBase<XmlManager>.instance.GetConfigList<Task_Config>();
            foreach (Task_Config cfg in configs)
            {
                // Only missing IDs are added, so progress and reward state of tasks already saved
                // are kept.
                if (!dict.ContainsKey(cfg.ID.ToString()))
                {
                    dict.Add(cfg.ID.ToString(), new TaskDataItem(cfg.ID, cfg.text, cfg.taskType, cfg.requireType, cfg.strongholdNum, cfg.require, cfg.rewardType, cfg.reward));
                }
            }
        }

        public TaskDataItem GetCurrentTask()
        {
            // The choice of current task is left to TaskData; taskData must exist, as
            // UpdateTaskData makes sure.
            return ManagerBase<RoleManager>.instance.role.taskData.GetCurrentTask();
        }

        public bool GetTaskIsReach(int taskId)
        {
            TaskDataItem item;
            // An unknown task ID counts as not reached.
            return ManagerBase<RoleManager>.instance.role.taskData.dictTaskID_Task.TryGetValue(taskId.ToString(), out item) && item.isReach;
        }

        /// <summary>
        /// 条件类型：1铜币 3弟子 4马车 5运货 6房子 7炉火 15连续战斗
        /// </summary>
        public void AddCurrentTaskProgress(int requireType, int count)
        {
            TaskDataItem task = GetCurrentTask();
            // Progress of another type is dropped, not kept for a later task: with current
            // requireType 3, AddCurrentTaskProgress(1, 500) changes nothing; a task whose normal
            // reward is received takes no more progress.
            if (task != null && task.requireType == requireType && !task.isReceivedNormal)
            {
                task.AddCompleteCount(count);
            }
        }

        /// <summary>
        /// GM：跳到该任务，之前的任务算作已领取
        /// </summary>
        public void GotoTask(int taskId)
        {
            Role role = ManagerBase<RoleManager>.instance.role;
            // An unknown task ID leaves everything unchanged and saves nothing.
            if (!role.taskData.dictTaskID_Task.ContainsKey(taskId.ToString()))
            {
                return;
            }
            // The flag stays true until taskId is met in the dictionary's enumeration: for tasks
            // 1, 2, 3 and GotoTask(2), task 1 is reached and received, tasks 2 and 3 are both
            // reset to false.
            bool before = true;
            foreach (TaskDataItem item in role.taskData.dictTaskID_Task.Values)
            {
                if (item.ID == taskId)
                {
                    before = false;
                }
                item.isReach = before;
                item.isReceivedNormal = before;
            }
            // TaskData keeps its shown list and current task to itself, so a fresh one picks the
            // first task not received as current.
            TaskData taskData = new TaskData();
            taskData.dictTaskID_Task = role.taskData.dictTaskID_Task;
            role.taskData = taskData;
            UIMainPanelCtrl mainCtrl = ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIMainPanel) as UIMainPanelCtrl;
            // The handler is only hooked when the main panel is open, and it is hooked before
            // GetCurrentTask below, so a change raised by that call can reach the panel.
            if (mainCtrl.panel != null)
            {
                taskData.OnCurrentTaskChanged += mainCtrl.ChangeTaskData;
            }
            taskData.GetCurrentTask();
            // The new TaskData holds the same dictionary, so the save keeps the flags set above.
            ManagerBase<RoleManager>.instance.Save();
        }

        /// <summary>
        /// 任务前往：带玩家到当前任务要求的建筑和岗位
        /// </summary>
        public void TaskGoTo(bool closeTaskPanel)
        {
            // The task panel is closed before the checks below, so it is closed even when nothing
            // is found to go to.
            if (closeTaskPanel)
            {
                ManagerBase<UIManager>.instance.CloseUI(ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UITaskPanel));
            }
            TaskDataItem task = GetCurrentTask();
            if (task == null)
            {
                return;
            }
            int bldID = 0;
            Enum_OperateType postType = 0;
            // Types without a case, such as 1, leave both bldID and postType at 0, so the method
            // returns at the bldID check.
            switch (task.requireType)
            {
                case 3:
                    postType = Enum_OperateType.DiZi;
                    break;
                case 4:
                    postType = Enum_OperateType.Truck;
                    break;
                case 5:
                    postType = Enum_OperateType.YunHuo;
                    break;
                case 6:
                    postType = Enum_OperateType.FangZi;
                    break;
                case 7:
                    postType = Enum_OperateType.LuHuo;
                    break;
                case 15:
                    // require starts with the building ID: "12_3" gives building 12.
                    bldID = int.Parse(task.require.Split('_')[0]);
                    break;
            }
            if (postType != 0)
            {
                int postMaxLv;
                // The first unlocked building, in dictionary order, that has a post of this type
                // is chosen; postMaxLv is not used.
                foreach (OperateBuildingItem item in ManagerBase<StrongholdManager>.instance.GetBuildingData().Values)
                {
                    if (item.buildingUnlock && GameCommon.BuildingHavePost(out postMaxLv, item.buildingid, (int)postType))
                    {
                        bldID = item.buildingid;
                        break;
                    }
                }
            }
            if (bldID == 0)
            {
                return;
            }
            ManagerBase<GameManager>.instance.LookAtStronghold(bldID);
            // Post tasks open the operate panel at that post; a type 15 task is left to
            // GameCommon.CheckAndOpenUIOperatePanel with the building ID alone.
            if (postType != 0)
            {
                ManagerBase<UIManager>.instance.OpenUI(ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIOperatePanel), new object[] { bldID.ToString(), postType });
            }
            else
            {
                GameCommon.CheckAndOpenUIOperatePanel(bldID.ToString());
            }
        }

        /// <summary>
        /// 主界面任务完成提示的显隐（隐藏后主界面再进入时重播提示动画）
        /// </summary>
        public void SetTaskState(bool show)
        {
            UIMainPanelCtrl mainCtrl = ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIMainPanel) as UIMainPanelCtrl;
            // Without an open main panel there is nothing to show or hide.
            if (mainCtrl.panel == null)
            {
                return;
            }
            TaskDataItem task = GetCurrentTask();
            // The icon shows only when show is true and the current task exists and is reached.
            mainCtrl.panel.img_taskDoneIcon.gameObject.SetActive(show && task != null && task.isReach);
        }
    }
}
