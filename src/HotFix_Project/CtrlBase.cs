/*
 * Base controller for one UI panel. It loads the panel prefab, builds and sizes the panel's
 * GameObject, plays an open or close tween, and passes show and close requests to UIManager
 * according to uiOpenApi. Init derives uiName and registers OnCreat with DownLoadManager; OnCreat
 * later creates the object, and subclasses then attach their view component and call ShowUI.
 * SetInfo stores the parameters and callback that ShowUI forwards. go, trs, rectTransform and
 * canvas are shared by all members and stay null until OnCreat has run.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    /// <summary>
    /// 所有控制器的基类
    /// </summary>
    public abstract class CtrlBase : ICtrlBase
    {
        /// <summary>
        /// 是否冷冻，锁住UI不监听引导事件,冷冻下面的UI
        /// </summary>
        public bool isFreezing { get; set; }

        /// <summary>
        /// UI个性化参数
        /// </summary>
        public object[] mObjs { get; set; }

        /// <summary>
        /// UI能力回调
        /// </summary>
        public Action<object[]> m_callBack { get; set; }

        /// <summary>
        /// 强制执行UI操作，参数为true，一定弹出UI，不考虑UI栈的情况
        /// </summary>
        public bool isForceOpen;
        /// <summary>
        /// 是否自适应刘海屏
        /// </summary>
        public bool adaptiveNotch;

        /// <summary>
        /// 参照的父类ui层
        /// </summary>
        public UIBase ui { get; set; }
        /// <summary>
        /// UI特性中返回的UI
        /// </summary>
        public CtrlBase backUI { get; set; }
        /// <summary>
        /// UI特性中保存的下一个UI，比如返回A出来的UI是B，B有个能力设置NextUI是C ，那
        /// 你点击B返回，那打开的界面就是C
        /// </summary>
        public CtrlBase nextUI { get; set; }
        /// <summary>
        /// 该UI的GameObject
        /// </summary>
        public GameObject go { get; set; }
        /// <summary>
        /// 该UIGameObject的Trans组件
        /// </summary>
        public Transform trs { get;set; }
        /// <summary>
        /// 该UIGameObject的RectTransform组件
        /// </summary>
        public RectTransform rectTransform { get; set; }
        /// <summary>
        /// 该UI的canvas组件
        /// </summary>
        public Canvas canvas { get; set; }
        /// <summary>
        /// UI类型
        /// </summary>
        public Enum_uiType uiType { get; set; }
        /// <summary>
        /// 打开API
        /// </summary>
        public Enum_uiOpenApi uiOpenApi { get; set; }
        
        /// <summary>
        /// 开始UI的表现类型
        /// </summary>
        public Enum_uiSwitchType uiOpenWith { get; set; }
        
        /// <summary>
        /// 结束UI的表现类型
        /// </summary>
        public Enum_uiSwitchType uiCloseWith { get; set; }

        /// <summary>
        /// 是否有遮罩
        /// </summary>
        public bool hasMask { get; set; }

        /// <summary>
        /// UI名称=类名-panel
        /// </summary>
        public string uiName { get; set; }

        /// <summary>
        /// 这个控制器是否被初始化，除了用ForwardUI的方式打开的界面是不动态创建，其他时候都是动态销毁的
        /// </summary>
        public bool isInit{ get; set; }
        /// <summary>
        /// 初始化方法,目的是为Init赋值
        /// </summary>
        public virtual void Init(Enum_uiOpenApi _uiOpenApi)
        {
            // The last four characters are cut from the type name, so "UIADPanelCtrl" becomes
            // "UIADPanel". That name is both the asset key and the GameObject name. A type name
            // shorter than four characters makes Substring throw.
            uiName = GetType().Name;
            uiName = uiName.Substring(0, uiName.Length - 4);
            // OnCreat is only registered here as the completion callback, so the panel does not
            // exist yet when Init returns.
            ManagerBase<DownLoadManager>.instance.AddDown(uiName, Enum_abType.UIPanel, OnCreat);
        }
        
        /// <summary>
        /// 注册事件
        /// </summary>
        public virtual void RegisterEvent()
        {
        }
        /// <summary>
        /// 进来之前的动画
        /// </summary>
        public virtual void OnEnter()
        {
            // Entering unfreezes this panel; OnLeave sets the flag back, so the flag tracks
            // whether the panel is the active one.
            isFreezing = false;
        }
        /// <summary>
        /// 离开后的动画
        /// </summary>
        public virtual void OnLeave()
        {
            isFreezing = true;
        }
        #region 控制器会有开启和关闭的过程，展示一个缓动UI打开或关闭过程
        /// <summary>
        /// 按钮点击动画打开
        /// </summary>
        public virtual void ButtonOpen()
        {
            // This guard covers a call made before OnCreat has built the panel, or after the
            // panel's object has been lost; the call logs an error and does nothing.
            if (go == null)
            {
                Debug.LogError(GetType().Name + "的go空了开");
                return;
            }
            go.SetActive(true);
            switch (uiOpenWith)
            {
                case Enum_uiSwitchType.alpha:
                    // For the alpha case, GameExtra.GraphicDoColor is called on trs with 0.5 and
                    // the values 0 then 1, and no completion callback.
                    GameExtra.GraphicDoColor(trs, 0.5f, 0, 1, null);
                    break;
                case Enum_uiSwitchType.scale:
                    // The scale starts at zero and grows over 0.2 seconds to showWidthScale on
                    // both x and y.
                    go.transform.localScale = Vector3.zero;
                    trs.DOScale(new Vector3(GameRoot.uiroot.showWidthScale, GameRoot.uiroot.showWidthScale), 0.2f);
                    break;
                case Enum_uiSwitchType.left:
                    // The panel starts just off the left edge. With Screen.width 1080 and a panel
                    // width of 1080, x is -(1080+1080)*0.5 = -1080. Its world x is then tweened to
                    // 0 over 0.2 seconds.
                    trs.localPosition = new Vector3(-(Screen.width + rectTransform.rect.width) * 0.5f, 0, 0);
                    trs.DOMoveX(0, 0.2f);
                    break;
                case Enum_uiSwitchType.right:
                    trs.localPosition = new Vector3((Screen.width + rectTransform.rect.width) * 0.5f, 0, 0);
                    trs.DOMoveX(0, 0.2f);
                    break;
                case Enum_uiSwitchType.top:
                    // The top and bottom cases mirror the sideways cases on the y axis, using the
                    // screen and panel heights.
                    trs.localPosition = new Vector3(0, (Screen.height + rectTransform.rect.height) * 0.5f, 0);
                    trs.DOMoveY(0, 0.2f);
                    break;
                case Enum_uiSwitchType.bottom:
                    trs.localPosition = new Vector3(0, -(Screen.height + rectTransform.rect.height) * 0.5f, 0);
                    trs.DOMoveY(0, 0.2f);
                    break;
            }
        }
        private void CallBackBtnClose(object[] objs)
        {
        }
        /// <summary>
        /// 按钮点击动画关闭
        /// </summary>
        public virtual void ButtonClose()
        {
            // Closing a panel that was never built only logs a warning, not an error.
            if (go == null)
            {
                Debug.LogWarning(GetType().Name + "的go空了关");
                return;
            }
            switch (uiCloseWith)
            {
                // Only the none case hides the object immediately. The tween cases hide it in
                // their onComplete delegates, after the 0.2 second move or shrink.
                case Enum_uiSwitchType.none:
                    go.SetActive(false);
                    break;
                case Enum_uiSwitchType.alpha:
                    // The alpha close fades with the values 1 then 0 and passes CallBackBtnClose,
                    // which has an empty body.
                    GameExtra.GraphicDoColor(trs, 0.5f, 1, 0, CallBackBtnClose);
                    break;
                case Enum_uiSwitchType.scale:
                    trs.DOScale(Vector3.zero, 0.2f).onComplete=delegate
                    {
                        go.SetActive(false);
                    };
                    break;
                case Enum_uiSwitchType.left:
                    // Each slide-out target is the mirror of the matching ButtonOpen start
                    // position, so a panel leaves by the same edge it would enter from.
                    trs.DOMoveX(-(Screen.width+rectTransform.rect.width)*0.5f, 0.2f).onComplete=delegate
                    {
                        go.SetActive(false);
                    };
                    break;
                case Enum_uiSwitchType.right:
                    trs.DOMoveX((Screen.width + rectTransform.rect.width)*0.5f, 0.2f).onComplete=delegate
                    {
                        go.SetActive(false);
                    };
                    break;
                case Enum_uiSwitchType.top:
                    trs.DOMoveY((Screen.height + rectTransform.rect.height)*0.5f, 0.2f).onComplete=delegate
                    {
                        go.SetActive(false);
                    };
                    break;
                case Enum_uiSwitchType.bottom:
                    trs.DOMoveY(-(Screen.height + rectTransform.rect.height)*0.5f, 0.2f).onComplete=delegate
                    {
                        go.SetActive(false);
                    };
                    break;
            }
        }
        #endregion

        /// <summary>
        /// 设置prefab完成时
        /// </summary>
        /// <param name="objs"></param>
        public virtual void OnCreat(object[] objs)
        {
            // objs[0] must be the loaded prefab as a GameObject. Any other type makes the cast
            // yield null, and Instantiate then fails.
            GameObject prefab = objs[0] as GameObject;
            go = GameObject.Instantiate(prefab);
            go.name = uiName;
            // The clone stays inactive until ButtonOpen activates it, so it is never seen before
            // its open tween starts.
            go.SetActive(false);
            trs = go.transform;
            rectTransform = trs.GetComponent<RectTransform>();
            GameExtra.Identity(trs, ManagerBase<UIManager>.instance.UIParent);
            // With adaptiveNotch the height comes from UIManager.safeAreaHeight instead of the
            // full showHeight. The width is showWidth either way.
            if (adaptiveNotch)
            {
                rectTransform.sizeDelta = new Vector2(GameRoot.uiroot.showWidth, ManagerBase<UIManager>.instance.safeAreaHeight);
            }
            else
            {
                rectTransform.sizeDelta = new Vector2(GameRoot.uiroot.showWidth, GameRoot.uiroot.showHeight);
            }

            // The Canvas is looked up after parenting and sizing. SetCanvasOrder and the
            // subclasses read it, so the prefab root must carry a Canvas.
            canvas = go.GetComponent<Canvas>();
            // The EVENT_CTRLDOWN_DONE event carries uiName, so listeners can tell which panel
            // finished building.
            ManagerBase<EventManager>.instance.DoEvent(Enum_eventID.EVENT_CTRLDOWN_DONE, uiName);
        }
        /// <summary>
        /// 设置UI参数和回调
        /// </summary>
        public virtual void SetInfo(object[] objs = null, Action<object[]> callBack = null)
        {
            mObjs = objs;
            m_callBack = callBack;
        }
        /// <summary>
        /// 调整层级
        /// </summary>
        public virtual void SetCanvasOrder(int order)
        {
            // Only descendants are walked, not trs itself. The root's order is set directly on its
            // canvas.
            canvas.sortingOrder = order;
            for (int i = 0; i < trs.childCount; i++)
            {
                SetUIDepth(trs.GetChild(i));
            }
        }
        /// <summary>
        /// 设置调整层级
        /// </summary>
        /// <param name="trsUI"></param>
        private void SetUIDepth(Transform trsUI)
        {
            UIDepth uiDepth = trsUI.GetComponent<UIDepth>();
            if (uiDepth != null)
            {
                // The depth is the canvas order plus the node's index among its own siblings. With
                // order 10, a UIDepth at sibling index 2 gets 12. Nested nodes restart counting
                // from their own parent.
                uiDepth.SetDepth(canvas.sortingOrder+uiDepth.transform.GetSiblingIndex(), uiDepth.isUI);
            }
            for (int i = 0; i < trsUI.childCount; i++)
            {
                SetUIDepth(trsUI.GetChild(i));
            }
        }
        /// <summary>
        /// 获得UI是否正在显示
        /// </summary>
        public bool isShow()
        {
            if (go == null)
            {
                return false;
            }
            // activeSelf ignores inactive parents, so this reports the panel's own flag, not
            // whether it is visible in the hierarchy.
            return go.activeSelf;
        }
        /// <summary>
        /// 展示UI
        /// </summary>
        public void ShowUI()
        {

            // The stored mObjs and m_callBack from SetInfo travel with the request. A uiOpenApi
            // value outside these three cases makes ShowUI do nothing.
            if (uiOpenApi == Enum_uiOpenApi.forward)
            {
                ManagerBase<UIManager>.instance.ForwardUI(this, mObjs, m_callBack, isForceOpen);
            }
            else if (uiOpenApi == Enum_uiOpenApi.open)
            {
                ManagerBase<UIManager>.instance.OpenUI(this, mObjs, m_callBack, isForceOpen);
            }
            else if (uiOpenApi == Enum_uiOpenApi.openForever)
            {
                // openForever does not pass isForceOpen.
                ManagerBase<UIManager>.instance.OpenForeverUI(this, mObjs, m_callBack);
            }
        }

        /// <summary>
        /// 关闭UI
        /// </summary>
        public void CloseUI()
        {
            // forward panels close through UIManager.BackUI and open panels through
            // UIManager.CloseUI(this). An openForever panel has no branch here, so CloseUI leaves
            // it alone.
            if (uiOpenApi == Enum_uiOpenApi.forward)
            {
                ManagerBase<UIManager>.instance.BackUI();
            }
            else if (uiOpenApi == Enum_uiOpenApi.open)
            {
                ManagerBase<UIManager>.instance.CloseUI(this);
            }
        }
        /// <summary>
        /// 初始化逻辑
        /// </summary>
        public abstract void InitLogic();

        /// <summary>
        /// 设置图片内容
        /// </summary>
        public abstract void SetImgContent();
        /// <summary>
        /// 设置文本内容
        /// </summary>
        public abstract void SetTextContent();
        /// <summary>
        /// 设置事件点击
        /// </summary>
        public abstract void SetBtnClick();
    }
}
