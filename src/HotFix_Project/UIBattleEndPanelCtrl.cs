/*
 * Controls the end-of-battle screen. It reads an Enum_BattleEnd from mObjs[0], so SetInfo must
 * have stored at least one element before the panel opens. Victory shows trs_0 and starts a
 * coroutine, registered with CoroutineManager under "VictoryImgChange", that alternates two
 * images. Failure shows trs_1 and fades rImg_fail in. Closing stops the coroutine by the same key,
 * and both open and close use no tween, so the panel appears and hides at once.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace HotFix_Project
{
    /// <summary>
    /// BattleEndPanel控制器
    /// </summary>
    public class UIBattleEndPanelCtrl : CtrlBase
    {
        private UIBattleEndPanel panel;
        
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
                // Both switch types are none, so ButtonOpen only activates the object and
                // ButtonClose hides it immediately.
                uiOpenWith = Enum_uiSwitchType.none;
                uiCloseWith = Enum_uiSwitchType.none;
                hasMask = false;
                base.Init(_uiOpenApi);
                isInit = true;
            }
            else
            {
                // The prefab is loaded again only if the panel object no longer exists; an
                // existing panel is reused.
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
        /// <summary>
        /// 进来之前的动画
        /// </summary>
        public override void OnEnter()
        {
            base.OnEnter();
        }
        /// <summary>
        /// 离开后的动画
        /// </summary>
        public override void OnLeave()
        {
            base.OnLeave();
        }
        #region 控制器会有开启和关闭的过程，展示一个缓动UI打开或关闭过程
        /// <summary>
        /// 按钮点击动画打开
        /// </summary>
        public override void ButtonOpen()
        {
            base.ButtonOpen(); 
            // The content is chosen after activation, because the coroutine started in RefreshUI
            // needs the panel's objects in place.
            RefreshUI();
        }
        /// <summary>
        /// 按钮点击动画关闭
        /// </summary>
        public override void ButtonClose()
        {
            base.ButtonClose();
            // The coroutine is stopped after hiding; otherwise it would keep toggling images on
            // the hidden panel.
            StopVictoryImgChange();
        }
        #endregion

        /// <summary>
        /// 设置prefab完成时
        /// </summary>
        /// <param name="objs"></param>
        public override void OnCreat(object[] objs)
        {
            base.OnCreat(objs);
            ui = go.AddComponent<UIBattleEndPanel>();
            ui.InitPanel(this);
            panel = ui as UIBattleEndPanel;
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
        public override void SetInfo(object[] objs=null, Action<object[]> callBack=null)
        {
            base.SetInfo(objs,callBack);
        }

        private void RefreshUI()
        {
            // mObjs itself must not be null. A first element that is not an Enum_BattleEnd leaves
            // both branches untouched.
            object objState = mObjs[0];
            if (objState != null)
            {
                if (objState is Enum_BattleEnd state)
                {
                    switch (state)
                    {
                        case Enum_BattleEnd.victory:
                            Debug.Log("胜利");
                            panel.trs_0.gameObject.SetActive(true);
                            panel.trs_1.gameObject.SetActive(false);
                            // The string key is what StopVictoryImgChange uses to stop this same
                            // coroutine, so the two strings must match.
                            ManagerBase<CoroutineManager>.instance.StartCor("VictoryImgChange", ChangeVictoryImg());
                            break;
                        case Enum_BattleEnd.fail:
                            Debug.Log("失败");
                            panel.trs_0.gameObject.SetActive(false);
                            panel.trs_1.gameObject.SetActive(true);
                            // Alpha is reset to 0 before every fade, so reopening after a failure
                            // replays the 0.5 second fade-in from transparent.
                            panel.rImg_fail.color = new Color(1, 1, 1, 0);
                            panel.rImg_fail.DOColor(new Color(1, 1, 1, 1), 0.5f);
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        private void StopVictoryImgChange()
        {
            // The state is read again at close time, so it relies on mObjs still holding the value
            // used when the panel opened.
            object objState = mObjs[0];
            if (objState != null)
            {
                if (objState is Enum_BattleEnd state)
                {
                    switch (state)
                    {
                        case Enum_BattleEnd.victory:
                            ManagerBase<CoroutineManager>.instance.StopCor("VictoryImgChange");
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// The loop never ends by itself and runs until StopCor. Because bo starts false,
        /// rImg_win_1 is shown first. WaitForSeconds uses scaled time, so the flipping halts while
        /// Time.timeScale is 0.
        /// </summary>
        IEnumerator ChangeVictoryImg()
        {
            bool bo = false;
            while (true)
            {
                panel.rImg_win_0.gameObject.SetActive(bo);
                panel.rImg_win_1.gameObject.SetActive(!bo);
                yield return new WaitForSeconds(0.25f);
                bo = !bo;
            }
        }
        #endregion
    }
}
