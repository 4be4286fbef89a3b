/*
 * Runs the task list panel, which shows one row per task returned by the role's
 * taskData.GetNeedShowTask(). OnCreat attaches the UITaskPanel view and then calls InitLogic.
 * InitLogic takes the task list and asks DownLoadManager for the row prefab. The rows are built
 * only when DownItemCallBack receives that prefab. RefreshTaskData later rebuilds every row from a
 * fresh task list. CreateItemTaskUI adds one row at a time. Each row's ItemTaskUI gets
 * CreateItemTaskUI as its callback, so a row can ask for the next task to be added. All three
 * build paths share itemList, taskPrefab and listShowTask.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace HotFix_Project
{
    public class UITaskPanelCtrl : CtrlBase
    {
        private UITaskPanel panel;
        private TaskData taskData;
        /// <summary>
        /// Task list taken from taskData.GetNeedShowTask(). Its Count sets how many rows are built
        /// and how far the content is scrolled.
        /// </summary>
        private List<TaskDataItem> listShowTask;
        /// <summary>
        /// Row objects under panel.Content. The list is created in DownItemCallBack, so it is null
        /// until the prefab download returns.
        /// </summary>
        private List<GameObject> itemList;
        /// <summary>
        /// Row prefab handed over by DownItemCallBack. While it is null, RefreshTaskData returns
        /// before it touches itemList.
        /// </summary>
        private GameObject taskPrefab = null;
        /// <summary>
        /// The configuration fields are set only on the first call. On later calls base.Init runs
        /// again only when go is null.
        /// </summary>
        public override void Init(Enum_uiOpenApi _uiOpenApi)
        {
            this.uiOpenApi = _uiOpenApi;
            if (!isInit)
            {
                this.uiType = Enum_uiType.ui;
                this.uiOpenWith = Enum_uiSwitchType.none;
                this.uiCloseWith = Enum_uiSwitchType.none;
                this.hasMask = true;
                base.Init(_uiOpenApi);
                isInit = true;
            }
            else
            {
                if (this.go == null)
                {
                    base.Init(_uiOpenApi);
                }
            }
        }
        public override void RegisterEvent()
        {
            base.RegisterEvent();
        }
        public override void OnEnter()
        {
            base.OnEnter();
        }
        public override void OnLeave()
        {
            base.OnLeave();
        }
        public override void ButtonOpen()
        {
            base.ButtonOpen();
        }
        public override void ButtonClose()
        {
            base.ButtonClose();
        }
        /// <summary>
        /// panel must be assigned before SetBtnClick and InitLogic run, because both read it.
        /// </summary>
        public override void OnCreat(params object[] objs)
        {
            base.OnCreat(objs);
            this.ui = go.AddComponent<UITaskPanel>();
            this.ui.InitPanel(this);
            this.panel = this.ui as UITaskPanel;
            this.ShowUI();
            SetBtnClick();
            SetTextContent();
            SetImgContent();
            InitLogic();
        }
        /// <summary>
        /// The scale uses showWidthScale on both axes. The row prefab arrives asynchronously, so
        /// the list stays empty until DownItemCallBack fires.
        /// </summary>
        public override void InitLogic()
        {
            panel.transform.localScale = new Vector3(GameRoot.uiroot.showWidthScale, GameRoot.uiroot.showWidthScale, 1);//自适应屏幕大小
            this.taskData = ManagerBase<RoleManager>.instance.role.taskData;
            this.listShowTask = taskData.GetNeedShowTask();//需要显示的任务的数据
            ManagerBase<DownLoadManager>.instance.AddDown("ItemTaskUI", Enum_abType.Item, DownItemCallBack);
           
        }
        /// <summary>
        /// Destroys the rows now shown, then builds them again with the same steps as
        /// DownItemCallBack, using the cached prefab and a newly fetched task list.
        /// </summary>
        public void RefreshTaskData()
        {
            if (this.taskPrefab == null)
            {
                return;
            }
            this.taskData = ManagerBase<RoleManager>.instance.role.taskData;
            this.listShowTask = taskData.GetNeedShowTask();
            // The row objects are destroyed here, then the list is cleared, so itemList never
            // holds destroyed objects.
            for (int i = 0; i < itemList.Count; i++)
            {
                GameObject.Destroy(itemList[i]);//移除已显示的任务
            }
            itemList.Clear();
            int taskCount = this.listShowTask.Count;
            if (taskCount > 0)
            {
                for (int i = 0; i < taskCount; i++)
                {
                    TaskDataItem taskItem = this.listShowTask[i];//获得任务数据
                    GameObject task = GameObject.Instantiate(taskPrefab);//克隆预支体，任务
                    task.transform.SetParent(panel.Content.transform, false);//加到列表下面
                    task.name = "task" + i;
                    itemList.Add(task);//添加任务到List
                    task.GetComponent<RectTransform>().localScale = Vector3.one;//设置任务的缩放
                    // ItemTaskUI is a plain object tied to its row through trs. Passing
                    // CreateItemTaskUI lets the row ask for the next task to be added.
                    ItemTaskUI itemTask = new ItemTaskUI();//t添加脚本
                    itemTask.trs = task.transform;
                    itemTask.Init();
                    itemTask.UpdateData(taskItem, CreateItemTaskUI);
                }
                // With more than three rows the content moves up by 5000 for each extra row. For
                // example, 5 tasks give y = 10000. The offset is set at once and set again by the
                // sequence callback after 0.1 s.
                if (listShowTask.Count > 3)
                {
                    Debug.Log("+++ listShowTask.Count = "+ itemList.Count);
                        Sequence seq = DOTween.Sequence();
                        seq.SetDelay(0.1f);
                        seq.AppendCallback(() => {
                            Debuger.Log(this, Color.green, "verticalScrollbar_1: ", seq);
                            //跳转到滑动块底部
                            panel.Content.localPosition = new Vector3(0, 5000 * (listShowTask.Count - 3), 0);
                        });
                        panel.Content.localPosition = new Vector3(0, 5000 * (listShowTask.Count - 3), 0);
                }
            }
        }
        /// <summary>
        /// Download callback, with the prefab expected in obj[0]. It creates itemList, so
        /// RefreshTaskData and CreateItemTaskUI depend on it having run.
        /// </summary>
        private void DownItemCallBack(params object[] obj)
        {
            this.itemList = new List<GameObject>();
            this.taskPrefab = obj[0] as GameObject;
            int taskCount = this.listShowTask.Count;
            if (taskCount > 0)
            {
                for (int i = 0; i < taskCount; i++)
                {
                    TaskDataItem taskItem = this.listShowTask[i];//获得任务数据
                    GameObject task = GameObject.Instantiate(taskPrefab);//克隆预支体，任务
                    task.transform.SetParent(panel.Content.transform, false);//加到列表下面
                    task.name = "task" + i;
                    itemList.Add(task);//添加任务到List
                    task.GetComponent<RectTransform>().localScale = Vector3.one;//设置任务的缩放
                    ItemTaskUI itemTask = new ItemTaskUI();//t添加脚本
                    itemTask.trs = task.transform;
                    itemTask.Init();
                    itemTask.UpdateData(taskItem, CreateItemTaskUI);
                }
                if (listShowTask.Count > 3)
                {
                    Debug.Log("+++ listShowTask.Count = " + itemList.Count);
                    Sequence seq = DOTween.Sequence();
                    seq.SetDelay(0.1f);
                    seq.AppendCallback(() => {
                        Debuger.Log(this, Color.green, "verticalScrollbar_1: ", seq);
                        //跳转到滑动块底部
                        panel.Content.localPosition = new Vector3(0, 5000 * (listShowTask.Count - 3), 0);
                    });
                    panel.Content.localPosition = new Vector3(0, 5000 * (listShowTask.Count - 3), 0);
                }
            }
        }
        /// <summary>
        /// Adds one row for taskData.GetNextTask() and leaves the existing rows as they are. The
        /// name uses listShowTask.Count - 1; for example, a count of 4 gives "task3". The new row
        /// also gets this method as its callback, so adds can chain.
        /// </summary>
        public void CreateItemTaskUI()
        {
            TaskDataItem newTaskData = taskData.GetNextTask();
            int taskCount = this.listShowTask.Count;
            Debug.Log("+++ 添加的  taskDataItem.ID：  " + newTaskData.ID);
            GameObject task = GameObject.Instantiate(taskPrefab);//克隆预支体，任务
            task.transform.SetParent(panel.Content.transform, false);
            task.name = "task" + (taskCount - 1);
            itemList.Add(task);//添加任务到List
            task.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);//设置任务的缩放
            ItemTaskUI itemTask = new ItemTaskUI();//t添加脚本
            itemTask.trs = task.transform;
            itemTask.Init();
            itemTask.UpdateData(newTaskData, CreateItemTaskUI);
            //将panel的位置更改
            RectTransform panelRectTransform = task.transform.Find("Panel").GetComponent<RectTransform>();
            panelRectTransform.localPosition = new Vector3(-500, 0, 0);
            panelRectTransform.DOLocalMove(new Vector3(0, 0, 0), 0.5f);
            // The scroll rule is the same as in the build paths: the offset is 5000 × (Count − 3),
            // set now and set again after 0.1 s.
            if (listShowTask.Count > 3)
            {
                Sequence seq = DOTween.Sequence();
                seq.SetDelay(0.1f);
                seq.AppendCallback(() => {
                    Debuger.Log(this,Color.green, "verticalScrollbar_2: ", seq);
                    //跳转到滑动块底部
                    panel.Content.localPosition = new Vector3(0, 5000 * (listShowTask.Count - 3), 0);
                });
                Debug.Log("listShowTask.Count_Cal" + (5000 * (listShowTask.Count - 3)));
                Debug.Log("listShowTask.Count====>: " + listShowTask.Count);
                panel.Content.localPosition = new Vector3(0, 5000 * (listShowTask.Count - 3), 0);
            }
        }
        public override void SetImgContent()
        {
        }
        public override void SetTextContent()
        {
        }
        /// <summary>
        /// Both close buttons close the panel through UIManager.CloseUI.
        /// </summary>
        public override void SetBtnClick()
        {
            this.panel.btn_close.onClick.AddListener(delegate ()
            {
                ManagerBase<UIManager>.instance.CloseUI(this);
            });
            this.panel.btn_close1.onClick.AddListener(delegate ()
            {
                ManagerBase<UIManager>.instance.CloseUI(this);
            });
        }
        public override void SetInfo(object[] objs = null, Action<object[]> callBack = null)
        {
            base.SetInfo(objs, callBack);
        }
    }
}
