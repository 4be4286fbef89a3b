/*
 * Drives the game's main screen: it builds the UIMainPanel view, wires its buttons to open other
 * panels, and keeps the task strip in step with the role's current task. OnCreat runs the setup
 * chain (ShowUI, SetBtnClick, SetTextContent, SetImgContent, InitLogic). InitLogic sets music,
 * sorting depths and screen scaling, then subscribes to task changes. From then on, ChangeTaskData
 * and RefreshTask update the task text, the progress bar and the done icon. Three ad buttons
 * appear on timers, and SortAdPos restacks the visible ones each time one is shown or hidden.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class UIMainPanelCtrl : CtrlBase
    {
        /// <summary>
        /// View component added in OnCreat; every other method reads its widgets, so none of them
        /// may run before OnCreat.
        /// </summary>
        public UIMainPanel panel;
        //存储数据
        private TopRoleData topRoleData;
        /// <summary>
        /// Task the panel is currently subscribed to; ChangeTaskData swaps its OnTaskDataChanged
        /// handler when the task changes.
        /// </summary>
        private TaskDataItem crtTask;
        public override void Init(Enum_uiOpenApi _uiOpenApi)
        {
            uiOpenApi = _uiOpenApi;
            // Panel settings are applied only on the first call. Later calls with go null only
            // rerun base Init, keeping the earlier settings.
            if (!isInit)
            {
                uiType = Enum_uiType.main;
                uiOpenWith = Enum_uiSwitchType.none;
                hasMask = false;
                base.Init(_uiOpenApi);
                isInit = true;
                adaptiveNotch = false;
            }
            else if (go == null)
            {
                base.Init(_uiOpenApi);
            }
        }

        public override void RegisterEvent()
        {
            base.RegisterEvent();

        }

        public override void OnEnter()
        {
            base.OnEnter();
            Debug.Log("OnEnter:" + uiName);
            // DoneTaskAnim runs on every entry, so a task finished while another panel was open
            // still gets its completion pop.
            ManagerBase<GameManager>.instance.CheckAlphaOthers();
            DoneTaskAnim();
        }

        public override void ButtonOpen()
        {
            base.ButtonOpen();
            // Puts the background sprite one order above the canvas, so it draws over the canvas's
            // own content.
            panel.sr_bg_1.sortingOrder = canvas.sortingOrder + 1;
            CheckOfflineReward();

        }


        public override void ButtonClose()
        {
            base.ButtonClose();

        }

        public override void OnCreat(params object[] objs)
        {
            base.OnCreat(objs);
            // The view is added at runtime to the loaded GameObject, and panel is the same object
            // cast to its concrete type.
            ui = go.AddComponent<UIMainPanel>();
            ui.InitPanel(this);
            panel = ui as UIMainPanel;
            ShowUI();
            SetBtnClick();
            SetTextContent();
            SetImgContent();
            InitLogic();
        }

        public override void SetImgContent()
        {

        }

        public override void SetTextContent()
        {

        }

        public override void SetBtnClick()
        {
            //点击右上角任务按钮
            panel.btn_task.onClick.AddListener(() =>
            {
                Debug.Log("+++ btn_task.onClick 打开任务界面");
                ManagerBase<UIManager>.instance.OpenUI(ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UITaskPanel));
            });
            //点击排行图标
            panel.btn_taskIcon.onClick.AddListener(() =>
            {
                Debug.Log("+++ btn_taskIcon.onClick 打开排行界面");
                ManagerBase<UIManager>.instance.OpenUI(ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIRankPanel));
            });
            //点击刺客
            panel.btn_shashou.onClick.AddListener(() =>
            {
                ManagerBase<UIManager>.instance.OpenUI(ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIKillerListPanel));
            });
            //点击广告按钮
            panel.btn_ad_1.onClick.AddListener(() =>
            {
                // The numbers 1, 2 and 3 passed to UIADPanel match the Adbutton_Config ids whose
                // show times CheckAD13ShowTime uses.
                ManagerBase<UIManager>.instance.OpenUI(ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIADPanel), new object[] { 1 });
            });
            panel.btn_ad_2.onClick.AddListener(() =>
            {
                ManagerBase<UIManager>.instance.OpenUI(ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIADPanel), new object[] { 2 });
            });
            panel.btn_ad_3.onClick.AddListener(() =>
            {
                ManagerBase<UIManager>.instance.OpenUI(ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIADPanel), new object[] { 3 });
            });
            //礼包
            panel.btn_shopbox.onClick.AddListener(() =>
            {
                // Unlike the other buttons, the gift box goes through ForwardUI rather than
                // OpenUI.
                ManagerBase<UIManager>.instance.ForwardUI(ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIShopBoxPanel));
            });
            panel.btn_setting.onClick.AddListener(() =>
            {
                ManagerBase<UIManager>.instance.OpenUI(ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIGameSettingObjPanel));
            });
        }

        public override void InitLogic()
        {
            // PlayerPrefs.GetInt returns 0 for a missing key, so music is on by default and a
            // stored nonzero value turns it off. The flag also switches the camera's
            // AudioListener.
            bool musicOn = PlayerPrefs.GetInt("MusicEvent") == 0;
            GameObject.Find("MainCamera").GetComponent<AudioListener>().enabled = musicOn;
            ManagerBase<AudioManager>.instance.PlayMusic(Enum_audio.audio_main, musicOn, musicOn);
            // Depth is the canvas order plus the child's sibling index, so later siblings draw
            // above earlier ones.
            GameExtra.AddUIDepth(panel.trs_spine, canvas.sortingOrder + panel.trs_spine.GetSiblingIndex(), false);
            // The mask background takes Bottom's sibling index, so it gets the same order as
            // Bottom.
            GameExtra.AddUIDepth(panel.trs_maskBG, canvas.sortingOrder + panel.Bottom.GetSiblingIndex());
            GameExtra.AddUIDepth(panel.Bottom, canvas.sortingOrder + panel.Bottom.GetSiblingIndex());
            //容器 载体 回调
            topRoleData = GameExtra.AddTopRoleData(trs, OnTopMenuDown);
            //相当于监听角色表的内容 然后推陈出新
            TaskDataItem currentTask = ManagerBase<RoleManager>.instance.role.taskData.GetCurrentTask();
            // The current task is applied once before subscribing, so the strip is filled at once
            // and not only on the next change.
            ChangeTaskData(currentTask);

            // From here on, every change of current task goes through ChangeTaskData, which moves
            // the per-task subscription.
            ManagerBase<RoleManager>.instance.role.taskData.OnCurrentTaskChanged += ChangeTaskData;
            CheckAD13ShowTime();

            GameExtra.AutoScaleWithScreen(panel.btn_task.transform, Enum_uiAutoScaleWith.all);
            GameExtra.AutoScaleWithScreen(panel.btn_taskIcon.transform, Enum_uiAutoScaleWith.all);
            GameExtra.AutoScaleWithScreen(panel.btn_shashou.transform, Enum_uiAutoScaleWith.all);
            GameExtra.AutoScaleWithScreen(panel.btn_ad_1.transform, Enum_uiAutoScaleWith.all);
            GameExtra.AutoScaleWithScreen(panel.btn_ad_2.transform, Enum_uiAutoScaleWith.all);
            GameExtra.AutoScaleWithScreen(panel.btn_ad_3.transform, Enum_uiAutoScaleWith.all);
            GameExtra.AutoScaleWithScreen(panel.btn_shopbox.transform, Enum_uiAutoScaleWith.all);
        }

        /// <summary>
        /// 当前任务完成 转动画
        /// </summary>
        private void DoneTaskAnim()
        {
            // Reassigns crtTask from TaskManager without touching the OnTaskDataChanged
            // subscriptions that ChangeTaskData manages.
            crtTask = ManagerBase<TaskManager>.instance.GetCurrentTask();
            if (crtTask == null)
            {
                return;
            }
            int completeCount = crtTask.GetCompleteCount();//当前轮数
            int totalCount = crtTask.GetTotalCount();      //任务轮数上限(如果不为动画完成播放动画)
            // The activeSelf check keeps the pop from replaying on each entry. RefreshTask hides
            // the icon whenever the task is unfinished, which lets it play again at the next
            // completion.
            if (completeCount == totalCount && !panel.img_taskDoneIcon.gameObject.activeSelf
                )
            {
                // Starts at double size and tweens to 1 over 0.25 s with OutBack, so it overshoots
                // slightly before settling.
                panel.img_taskDoneIcon.transform.localScale = new Vector3(2, 2);
                panel.img_taskDoneIcon.gameObject.SetActive(true);
                panel.img_taskDoneIcon.transform.DOScale(1, .25f).SetEase(Ease.OutBack);
            }
        }

        /// <summary>
        /// 定时显示3个广告按钮
        /// </summary>
        private void CheckAD13ShowTime()
        {
            // Each button's delay comes from its own config row (ids 1 to 3) and is handed to
            // TimerManager, which later calls the matching ShowAD method.
            int showTime1 = ManagerBase<XmlManager>.instance.GetConfigData<Adbutton_Config>(1).showTime;
            ManagerBase<TimerManager>.instance.AddTimer(showTime1, ShowAD1);
            int showTime2 = ManagerBase<XmlManager>.instance.GetConfigData<Adbutton_Config>(2).showTime;
            ManagerBase<TimerManager>.instance.AddTimer(showTime2, ShowAD2);
            int showTime3 = ManagerBase<XmlManager>.instance.GetConfigData<Adbutton_Config>(3).showTime;
            ManagerBase<TimerManager>.instance.AddTimer(showTime3, ShowAD3);
        }

        public void ShowAD1()
        {
            panel.btn_ad_1.gameObject.SetActive(true);
            // Moving the button to the end of trs_adParent puts it last in SortAdPos's walk, so
            // the newest one is stacked lowest.
            panel.btn_ad_1.transform.SetAsLastSibling();
            SortAdPos();
        }

        public void ShowAD2()
        {
            panel.btn_ad_2.gameObject.SetActive(true);
            panel.btn_ad_2.transform.SetAsLastSibling();
            SortAdPos();
        }
        public void ShowAD3()
        {
            panel.btn_ad_3.gameObject.SetActive(true);
            panel.btn_ad_3.transform.SetAsLastSibling();
            SortAdPos();
        }

        public void HideAD1()
        {
            panel.btn_ad_1.gameObject.SetActive(false);
            // The hidden button is also moved to the end, but SortAdPos skips inactive children,
            // so this affects only where it lands when shown again.
            panel.btn_ad_1.transform.SetAsLastSibling();
            SortAdPos();

        }
        public void HideAD2()
        {
            panel.btn_ad_2.gameObject.SetActive(false);
            panel.btn_ad_2.transform.SetAsLastSibling();
            SortAdPos();

        }
        public void HideAD3()
        {

            panel.btn_ad_3.gameObject.SetActive(false);
            panel.btn_ad_3.transform.SetAsLastSibling();
            SortAdPos();

        }
        public void SetADParent(bool show)
        {
            panel.trs_adParent.gameObject.SetActive(show);
            // Bottom is toggled together with the ad column, so both show or hide as one.
            panel.Bottom.gameObject.SetActive(show);
        }

        private void SortAdPos()
        {
            // Start point for the stack. Each active child first moves 110 units down, so active
            // buttons sit at y = -230, -340 and -450 in sibling order. Inactive children are
            // skipped and keep their old positions.
            Vector3 adDefPos = new Vector3(-12, -120, 0);
            int adParentLen = panel.trs_adParent.childCount;
            for (int i = 0; i < adParentLen; i++)
            {
                Transform child = panel.trs_adParent.GetChild(i);
                if (child.gameObject.activeSelf)
                {
                    adDefPos += new Vector3(0, -110, 0);
                    child.localPosition = adDefPos;
                }
            }

        }





        //*********************任务换目标
        /// <summary>
        /// 任务变化时调用
        /// </summary>
        /// <param name="task"></param>
        public void ChangeTaskData(TaskDataItem task)
        {
            // Detaching from the old task first ensures that only one task's changes reach
            // RefreshTask.
            if (crtTask != null)
            {
                crtTask.OnTaskDataChanged -= RefreshTask;
            }
            crtTask = task;
            // A null task leaves no handler attached and the strip showing its last values.
            if (crtTask == null)
            {
                return;
            }
            crtTask.OnTaskDataChanged += RefreshTask;
            RefreshTask(crtTask);
        }

        public void RefreshTask(TaskDataItem taskData)
        {
            panel.text_taskdes.text = crtTask.text;
            int completeCount = crtTask.GetCompleteCount();//当前轮数
            int totalCount = crtTask.GetTotalCount();      //任务轮数上限(如果不为动画完成播放动画)
            // The done icon is hidden only here; showing it is left to DoneTaskAnim.
            if (completeCount != totalCount)
            {
                panel.img_taskDoneIcon.gameObject.SetActive(false);
            }
            // With 3 of 5 rounds done, the text reads "3/5" and the bar fill is 3/5 = 0.6.
            panel.text_taskpro.text = GameCommon.IntToString(completeCount) + '/' + GameCommon.IntToString(totalCount);
            float fillAmount = (float)completeCount / totalCount;
            panel.img_taskbg.fillAmount = fillAmount;
        }

        //点击顶部三角时调用(用在隐藏资源标签后面的三角)
        private void OnTopMenuDown(params object[] objs)
        {

            // The first argument is expected to be the ItemTopRoleData that was clicked; its depth
            // is canvas order plus its sibling index, and it is then scaled to the screen.
            ItemTopRoleData itrd = objs[0] as ItemTopRoleData;
            GameExtra.AddUIDepth(itrd.transform, canvas.sortingOrder + itrd.transform.GetSiblingIndex());
            GameExtra.AutoScaleWithScreen(itrd.transform);
        }


        public void UpDodge(int _buildID)
        {

        }

        public override void SetInfo(object[] objs = null, Action<object[]> callBack = null)
        {
            base.SetInfo(objs, callBack);
        }

        private void CheckOfflineReward()
        {
        }
    }
}
