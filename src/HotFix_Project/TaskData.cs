/*
 * Tracks which tasks are shown and which one is current, going through the tasks in the
 * dictionary's enumeration order. GetNeedShowTask refreshes the tasks and adds them to the shown
 * list up to the first one whose normal reward is unclaimed, which becomes current. GetNextTask
 * appends the task whose position equals the shown list's count and makes it current. Subscribers
 * to OnCurrentTaskChanged are told of each change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace HotFix_Project
{
    public class TaskData
    {
        public Dictionary<string, TaskDataItem> dictTaskID_Task;
        private List<TaskDataItem> listNeedShowTask;


        public delegate void CurrentTaskChanged(TaskDataItem CrtTask);
        public event CurrentTaskChanged OnCurrentTaskChanged;

        private TaskDataItem CurrentTaskData;

        public TaskData()
        {
            dictTaskID_Task = new Dictionary<string, TaskDataItem>();
            listNeedShowTask = new List<TaskDataItem>();
        }


        /// <summary>
        /// Fills CurrentTaskData lazily. It stays null if every task is claimed, or if the first
        /// unclaimed task is already in the shown list.
        /// </summary>
        public TaskDataItem GetCurrentTask()
        {
            if (CurrentTaskData == null)
            {
                GetNeedShowTask();
            }
            return CurrentTaskData;
        }

        private void SetCurrentTask(TaskDataItem _CrtTask)
        {
            CurrentTaskData = _CrtTask;
            if (OnCurrentTaskChanged != null)
                OnCurrentTaskChanged(CurrentTaskData);
        }


        public List<TaskDataItem> GetNeedShowTask()
        {
            foreach (var item in dictTaskID_Task.Values)
            {
                item.RefreshTask();

                if (item.isReceivedNormal)
                {
                    if (!listNeedShowTask.Contains(item))
                    {
                        listNeedShowTask.Add(item);
                    }
                }
                else
                {
                    // An unclaimed task that is already shown ends the scan without changing the
                    // current task.
                    if (listNeedShowTask.Contains(item))
                    {
                        //需要显示的集合中
                        break;
                    }
                    else
                    {
                        listNeedShowTask.Add(item);
                        SetCurrentTask(item);
                        //出现了没有接过的任务 直接不再循环
                        break;
                    }
                }
            }
            return listNeedShowTask;
        }


        public TaskDataItem GetNextTask()
        {
            int listcount = listNeedShowTask.Count;
            // Relies on the shown list following the dictionary's order, so its count is the index
            // of the next task; with 3 shown tasks, allTasks[3] comes next.
            List<TaskDataItem> allTasks = new List<TaskDataItem>(dictTaskID_Task.Values);


            if (listcount < allTasks.Count)
            {
                var nexttask = allTasks[listcount];
                nexttask.RefreshTask();
                listNeedShowTask.Add(nexttask);
                SetCurrentTask(nexttask);
            }
            else
            {
                Debug.Log("+++ 任务做完了！！！");
            }
            return CurrentTaskData;
        }

        
    }
}
