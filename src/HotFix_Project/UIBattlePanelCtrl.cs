/*
 * Drives the in-battle display: combo count, score, a heart bar with a "now/max" label, and a
 * fever bar. InitLogic sets the starting values and pushes them to the widgets by applying a
 * change of 0. ChangeCombe and ChangeScore are public and add a signed delta. The heart and fever
 * changes clamp to their range. The pause button toggles Time.timeScale between 0 and 1.
 */
using System;
using UnityEngine;

namespace HotFix_Project
{
    /// <summary>
    /// BattlePanel控制器
    /// </summary>
    public class UIBattlePanelCtrl : CtrlBase
    {
        /// <summary>
        /// This field is public, unlike the private panel fields of the other controllers, so other
        /// code can reach the battle widgets directly.
        /// </summary>
        public UIBattlePanel panel;

        private int combeVal;
        private int scoreVal;
        private int nowHeartVal;
        private int maxHeartVal;
        private int nowFeverVal;
        private int maxFeverVal;

        #region 重写方法
        /// <summary>
        /// 初始化方法,目的是为Init赋值
        /// </summary>
        /// <param name="_uiOpenApi">打开方式</param>
        public override void Init(Enum_uiOpenApi _uiOpenApi)
        {
            uiOpenApi = _uiOpenApi;
            if (!isInit)
            {
                uiType = Enum_uiType.ui;
                uiOpenWith = Enum_uiSwitchType.none;
                uiCloseWith = Enum_uiSwitchType.none;
                hasMask = true;
                base.Init(_uiOpenApi);
                isInit = true;
            }
            else
            {
                if (go == null)
                {
                    base.Init(_uiOpenApi);
                }
            }
        }
        /// <summary>
        /// 注册事件
        /// </summary>
        public override void RegisterEvent()
        {
            base.RegisterEvent();
        }
        #region 控制器会有开启和关闭的过程，展示一个缓动UI打开或关闭过程
        /// <summary>
        /// 按钮点击动画打开
        /// </summary>
        public override void ButtonOpen()
        {
            base.ButtonOpen();
        }
        /// <summary>
        /// 按钮点击动画关闭
        /// </summary>
        public override void ButtonClose()
        {
            base.ButtonClose();
        }
        #endregion

        /// <summary>
        /// 设置prefab完成时
        /// </summary>
        /// <param name="objs"></param>
        public override void OnCreat(object[] objs)
        {
            base.OnCreat(objs);
            ui = go.AddComponent<UIBattlePanel>();
            ui.InitPanel(this);
            panel = ui as UIBattlePanel;
            ShowUI();
            SetBtnClick();
            SetTextContent();
            SetImgContent();
            InitLogic();
        }
        /// <summary>
        /// 初始化逻辑
        /// </summary>
        public override void InitLogic()
        {
            // Heart starts full at 100/100 and fever empty at 0/100. The zero-delta calls only
            // refresh the widgets with these values.
            combeVal = 0;
            scoreVal = 0;
            maxHeartVal = 100;
            nowHeartVal = 100;
            maxFeverVal = 100;
            nowFeverVal = 0;
            ChangeCombe(0);
            ChangeScore(0);
            ChangeHeart(0);
            ChangeFever(0);
        }

        public void ChangeCombe(int val)
        {
            // Combo and score are not clamped, so negative deltas can take them below zero.
            combeVal += val;
            panel.text_combe.text = combeVal.ToString();
        }

        public void ChangeScore(int val)
        {
            scoreVal += val;
            panel.text_score.text = scoreVal.ToString();
        }

        private void ChangeHeart(int val)
        {
            nowHeartVal += val;
            // The value is clamped before display. From 100, a change of -30 gives 70, slider 0.7
            // and text "70/100"; a change of -150 gives 0.
            nowHeartVal = Mathf.Clamp(nowHeartVal, 0, maxHeartVal);
            // Both operands are cast to float so the ratio is not integer division, which would
            // give 0 for every value below the maximum.
            panel.slider_heart.value = ((float)nowHeartVal / (float)maxHeartVal);
            panel.text_heart.text = nowHeartVal + "/" +maxHeartVal;
        }

        private void ChangeFever(int val)
        {
            nowFeverVal += val;
            nowFeverVal = Mathf.Clamp(nowFeverVal, 0, maxFeverVal);
            // Fever has no text label, only the slider fraction; 25 out of 100 shows 0.25.
            panel.slider_fever.value = ((float)nowFeverVal / (float)maxFeverVal);
        }
        /// <summary>
        /// 设置图片内容
        /// </summary>
        public override void SetImgContent()
        {

        }
        /// <summary>
        /// 设置文本内容
        /// </summary>
        public override void SetTextContent()
        {
        }
        /// <summary>
        /// 设置事件点击
        /// </summary>
        public override void SetBtnClick()
        {
            panel.btn_pause.onClick.AddListener(() =>
            {
                // Any non-zero scale, such as 0.5, goes to 0, and unpausing always restores 1
                // rather than the earlier scale.
                if (Time.timeScale == 0)
                {
                    Time.timeScale = 1;
                }
                else
                {
                    Time.timeScale = 0;
                }
            });
        }

        /// <summary>
        /// 设置一些比较稳定的参数
        /// </summary>
        public override void SetInfo(object[] objs = null, Action<object[]> callBack = null)
        {
            base.SetInfo(objs, callBack);
        }
        #endregion
    }
}
