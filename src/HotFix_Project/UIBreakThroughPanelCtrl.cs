/*
 * Controls a stage-selection panel. InitLogic attaches a top-menu trigger whose callback lifts the
 * pressed menu item above the panel's canvas, starts an endlessly repeating scroll of the
 * background texture, and adds a ScrollToolHorizontal to the "Center/Scroll View" child sized by
 * the number of BreakThrough_Config entries. Nothing is set up before OnCreat, because everything
 * depends on the instantiated panel and its canvas.
 */
using System;
using UnityEngine;
using DG.Tweening;

namespace HotFix_Project
{
    /// <summary>
    /// BreakThroughPanel控制器
    /// </summary>
    public class UIBreakThroughPanelCtrl : CtrlBase
    {
        private UIBreakThroughPanel panel;
        /// <summary>
        /// This field keeps the trigger returned by GameExtra.AddTopMenuTrigger; it is assigned
        /// once per build in InitLogic.
        /// </summary>
        private TopMenuTrigger topMenuTrigger;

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
            ui = go.AddComponent<UIBreakThroughPanel>();
            ui.InitPanel(this);
            panel = ui as UIBreakThroughPanel;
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
            topMenuTrigger = GameExtra.AddTopMenuTrigger(trs, OnTopMenuDown);
            MoveBg();
            // The path must exist under the panel, or Find returns null and AddComponent throws.
            // SetInfo receives the config count first, followed by 6 and 5.
            panel.transform.Find("Center/Scroll View").gameObject.AddComponent<ScrollToolHorizontal>().SetInfo(ManagerBase<XmlManager>.instance.GetConfigList<BreakThrough_Config>().Count, 6, 5);
        }

        private void MoveBg()
        {
            // The tween drives the UV offset from 0 to 1000 over 15000 seconds at linear speed,
            // about 0.067 UV units per second on both axes, so the texture drifts diagonally.
            // OnComplete starts a new tween from 0, so the scroll never stops on its own.
            DOTween.To(
                value => { panel.rImg_BG.uvRect = new Rect(value, value, 1f, 1f); },
                0, 1000, 15000).SetEase(Ease.Linear)
                .OnComplete(()=> { MoveBg(); });
        }

        private void OnTopMenuDown(object[] objs)
        {
            // objs[0] must be the ItemTopMenu that was pressed; any other type makes the cast
            // yield null.
            ItemTopMenu topMenu = objs[0] as ItemTopMenu;
            // This uses the same depth rule as SetUIDepth. With canvas order 20 and the item at
            // sibling index 1, the item gets depth 21.
            GameExtra.AddUIDepth(topMenu.transform, canvas.sortingOrder + topMenu.transform.GetSiblingIndex());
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
