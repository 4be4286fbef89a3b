/*
 * Binds one task row to a TaskDataItem and keeps it in step with that item. A caller sets trs,
 * calls Init to fetch the child widgets, then calls UpdateData to bind a task. The row subscribes
 * to that task's change event, so RefreshUI reruns whenever the data changes. RefreshUI derives
 * the reward icon, the progress bar and the button look, and stores the button mode in btnState.
 * OnBtnClick switches on that mode to either jump to the task or grant the reward and rebuild the
 * task list through the stored callback.
 */
using DG.Tweening;
using ILRuntimeDemo;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class ItemTaskUI
    {
        public Transform trs;
        //背景
        public Image img_bg;
        //完成按钮
        public Button btn_goto;
        public Image img_goto;
        //完成进度填充
        public Image img_fill;
        //完成进度
        public Text text_progress;
        //描述
        public Text text_describe;
        //奖励文本
        public Text text_reward;
        public Image icon;
        public TaskDataItem taskData;

        //记录按钮状态
        public EItemTaskUIBtnState btnState;

        /// <summary>
        /// Stored by UpdateData and invoked after a reward is granted, without a null check, so
        /// UpdateData must run before the button can grant a reward.
        /// </summary>
        public Action CreateTaskUI;
        /// <summary>
        /// Expects trs to be set already; btn_goto and img_goto come from the same child, one to
        /// take clicks and one to swap its sprite.
        /// </summary>
        public void Init()
        {
            img_bg = trs.Find("Panel/img_bg").GetComponent<Image>();
            btn_goto = trs.Find("Panel/btn_goto").GetComponent<Button>();
            img_goto = trs.Find("Panel/btn_goto").GetComponent<Image>();
            img_fill = trs.Find("Panel/slider_progress/img_fill").GetComponent<Image>();
            text_progress = trs.Find("Panel/slider_progress/text_progress").GetComponent<Text>();
            text_describe = trs.Find("Panel/text_describe").GetComponent<Text>();
            text_reward = trs.Find("Panel/text_reward").GetComponent<Text>();
            icon = trs.Find("Panel/icon").GetComponent<Image>();

        }
        public void UpdateData(TaskDataItem _taskData, Action _createUI)
        {
            Debug.Log("+++ UpdateData  TaskData Update!!! " + _taskData.ID);
         
            // Detaches from the previously bound task first, so a rebound row stops refreshing for
            // the old task and never has ChangeData attached twice.
            if (taskData != null)
            {
                taskData.OnTaskDataChanged -= ChangeData;
            }

            taskData = _taskData;
            taskData.OnTaskDataChanged += ChangeData;

            RefreshUI();


            // Clearing before adding keeps exactly one click handler, however many times the row
            // is rebound.
            btn_goto.onClick.RemoveAllListeners();
            btn_goto.onClick.AddListener(() => {
                OnBtnClick();
            });

            CreateTaskUI = _createUI;
        }

        public void ChangeData(TaskDataItem data)
        {
            taskData = data;
            Debug.Log("+++ ChangeData  TaskData Update!!! " + data.ID+ "   刷新UI!");
            RefreshUI();
        }
        public void RefreshUI()
        {
            text_describe.text = taskData.text;

            Items_Config itemCfg = XmlManager.instance.GetConfigData<Items_Config>(taskData.rewardType);
            // Both branches show the same count and sprite from PropManager; when PropManager
            // returns null for the reward, the old text and icon stay.
            if (itemCfg.type == (int)PropType.Disciple)
            {
                PropDataBase decorateProp = PropManager.instance.GetPropInfo(taskData.rewardType);
                if (decorateProp != null)
                {

                    text_reward.text = string.Format("X{0}", taskData.reward);
                    icon.sprite = decorateProp.sprite;
                }
            }
            else
            {
                PropDataBase propDB = PropManager.instance.GetPropInfo(taskData.rewardType);
                if (propDB != null)
                {

                    text_reward.text = string.Format("X{0}", taskData.reward);
                    icon.sprite = propDB.sprite;
                }
            }
            
            // Float division, so a total of zero does not throw. Ratios above 0.99 snap to 1,
            // which also covers overshoot: 3/4 gives 0.75, 199/200 gives 0.995 and becomes 1, and
            // 5/4 becomes 1.
            float _fillValue = (float)taskData.GetCompleteCount() / (float)taskData.GetTotalCount();
            _fillValue = _fillValue > 0.99f ? 1 : _fillValue;
            img_fill.fillAmount = _fillValue;
            text_progress.text =  taskData.GetCompleteCount() +"/" +taskData.GetTotalCount();


            string imgName = "Task_btn_goto";
            btnState = EItemTaskUIBtnState.Goto;
            btn_goto.interactable = true;
            // Received takes precedence over reached. A received task shows the complete image and
            // a disabled button, a reached one shows the receive image, and any other task shows
            // the go-to image with the button enabled.
            if (taskData.isReceivedNormal)
            {
                imgName = "Task_img_complete";
                btn_goto.interactable = false;
                btnState = EItemTaskUIBtnState.RewardAds;
            }
            else if (taskData.isReach)
            {
                imgName = "Task_btn_receive";
                btnState = EItemTaskUIBtnState.Reward;
            }
            SpriteManager.instance.SetImgSprite(img_goto, Enum_Altas.altas_Task.ToString(), imgName);
            img_goto.SetNativeSize();

        }

        public void OnBtnClick()
        {
            switch (btnState)
            {
                case EItemTaskUIBtnState.Goto:
                    {
                        Debug.Log("+++ 点击任务前往");
                        TaskManager.instance.TaskGoTo(true);
                    }
                    break;
                case EItemTaskUIBtnState.Reward:
                    {
                        Debug.Log("+++ 点击领取普通奖励");
                        // Each branch marks the reward received before granting it. Coin also
                        // shows a tip and calls GuideManager.Enter, disciple rewards unlock and
                        // spawn a disciple and move the camera to it, and any other type is added
                        // by casting rewardType to Enum_Prop.
                        if (taskData.rewardType == (int)Enum_Prop.Coin)
                        {
                            taskData.ReceivedNormal();
                            PropManager.instance.Add(Enum_Prop.Coin, taskData.reward);
                            GameCommon.ShowTip(new object[] { 2, "Coin" });
                            GuideManager.instance.Enter();
                        }
                        else if (taskData.rewardType == (int)Enum_Prop.Gold)
                        {
                            taskData.ReceivedNormal();
                            PropManager.instance.Add(Enum_Prop.Gold, taskData.reward);
                        }
                        else if (XmlManager.instance.GetConfigData<Items_Config>(taskData.rewardType).type == (int)PropType.Disciple)
                        {
                            //解锁斧头帮弟子
                            taskData.ReceivedNormal();
                            KillerListController.instance.UnlockKiller(taskData.rewardType);
                            DiscipleController disciple = GameManager.instance.CreateRankDisciple(1006, 0);
                            // The camera target sits 3 units below the new disciple's position.
                            GameCamera.LookAt(new Vector3(disciple.pos.x, disciple.pos.y-3f), 8, null);
                            disciple.Patrol();

                        }
                        else
                        {
                            taskData.ReceivedNormal();
                            PropManager.instance.Add((Enum_Prop)taskData.rewardType, taskData.reward);
                        }
                        //刷新任务界面
                        CreateTaskUI();
                    }
                    break;
                // The button cannot reach this case, because RefreshUI disables the button in this
                // state; the case only logs.
                case EItemTaskUIBtnState.RewardAds:
                    {
                        Debug.Log("+++ 点击领取广告奖励");
                    }
                    break;
                default:
                    break;
            }

        }
    }
}
