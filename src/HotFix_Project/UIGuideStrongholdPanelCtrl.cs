/*
 * Shows a guide arrow that points at a stronghold. SetInfo supplies a GuideShow_Config and a
 * completion callback. ButtonOpen converts the stronghold's world position into canvas
 * coordinates, rotates the arrow for the configured direction, moves it to an offset start point
 * and then bobs it without end. A button placed over the stronghold, or over the whole screen for
 * guide type 4, closes the panel and opens that stronghold's operation panel. ButtonClose kills
 * both tweens and calls the callback once. SetInfo must run before ButtonOpen, because ButtonOpen
 * reads cfg.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    /// <summary>
    ///  UIGuideStrongholdPanel
    /// </summary> 
    public class UIGuideStrongholdPanelCtrl:CtrlBase
    {
        /// <summary>
        /// Panel
        /// </summary>
        UIGuideStrongholdPanel panel;

        /// <summary>
        /// Set by SetInfo. callBack is cleared the first time ButtonClose invokes it.
        /// </summary>
        private GuideShow_Config cfg;
        private Action<object[]> callBack;
        /// <summary>
        /// doMove is the first short move. doLocalMove is the endless yoyo started when doMove
        /// finishes. ButtonClose kills both.
        /// </summary>
        private Tweener doMove;
        private Tweener doLocalMove;

        /// <summary>
        /// lastPos is the stronghold in canvas coordinates, cfgPos is the offset parsed from
        /// arrowDistance, and startPos is their sum, where the arrow comes to rest.
        /// </summary>
        private Vector3 lastPos;
        private Vector3 cfgPos;
        private Vector3 startPos;

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init(Enum_uiOpenApi _uiOpenApi)
        {
            uiOpenApi = _uiOpenApi;

            if (!isInit)
            {
                uiType = Enum_uiType.guide;
                uiOpenWith = Enum_uiSwitchType.none;
                uiCloseWith = Enum_uiSwitchType.none;
                // A guide panel with no mask and no open or close transition.
                hasMask = false;

                base.Init(_uiOpenApi);
                isInit = true;
            }
            else
            {
                if (go == null)
                    base.Init(_uiOpenApi); //调用一下父类的初始化去创建UI
            }
        }

        /// <summary>
        /// 注册
        /// </summary>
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

            Vector2 pos = ManagerBase<StrongholdManager>.instance.GetStrongholdPosAndRes(cfg.strongholdId);
            lastPos = WorldToUgui(pos);
            cfgPos = StringUtils.ParsePos(cfg.arrowDistance);
            // Example: a stronghold at (100,50) with an offset of (0,80) puts the arrow's start at
            // (100,130).
            startPos = lastPos + cfgPos;

            // The rotation depends on arrowDirection values 1 to 4. Any other value leaves the
            // arrow's current rotation unchanged.
            switch (cfg.arrowDirection)
            {
                case 1: //上
                    panel.arrows.transform.rotation = Quaternion.Euler(0, 0, 0);
                    break;
                case 2: //下
                    panel.arrows.transform.rotation = Quaternion.Euler(180, 0, 0);
                    break;
                case 3: //左
                    panel.arrows.transform.rotation = Quaternion.Euler(0, 0, 0);
                    break;
                case 4: //右
                    panel.arrows.transform.rotation = Quaternion.Euler(0, 180, 0);
                    break;
            }

            doMove = panel.arrows.transform.DOLocalMove(startPos, 0.25f);
            // When the 0.25 s move finishes, LoopMove takes over the animation.
            doMove.onComplete = LoopMove;

            // For type 4 the button is stretched to screen size and centred. For every other type
            // it is scaled 1.5 and placed on the stronghold.
            if (cfg.type != 4)
            {
                panel.btn.transform.localScale = new Vector3(1.5f, 1.5f);
                panel.btn.rectTransform().anchoredPosition = lastPos;
            }
            else
            {
                panel.btn.rectTransform().sizeDelta = new Vector2(Screen.width, Screen.height);
                panel.btn.rectTransform().anchoredPosition = Vector2.zero;
            }

            // The listener is added on every open and removed again in ButtonClose.
            panel.btn.onClick.AddListener(() =>
            {
                ManagerBase<UIManager>.instance.CloseUI(this);
                GameCommon.CheckAndOpenUIOperatePanel(cfg.strongholdId.ToString());
            });
        }

        void LoopMove()
        {
            if (cfg.arrowDirection == 1)
            {
                // The arrow yoyos between startPos and a point offset by (-10,+10) for direction
                // 1, or by (-10,-10) otherwise. Each leg takes arrowTime, and the loop count of -1
                // repeats it until the tween is killed.
                doLocalMove = panel.arrows.transform.DOLocalMove(startPos - new Vector3(10, -10), cfg.arrowTime)
                    .SetLoops(-1, LoopType.Yoyo);
            }
            else
            {
                doLocalMove = panel.arrows.transform.DOLocalMove(startPos - new Vector3(10, 10), cfg.arrowTime)
                    .SetLoops(-1, LoopType.Yoyo);
            }
        }

        public static Vector2 WorldToUgui(Vector3 position)
        {
            // The screen point is centred by subtracting half the screen size, divided by the
            // screen size to fall in -0.5..0.5, then scaled by the UI root size. Example: on a
            // 1920x1080 screen with a 1920x1080 root, the point (1440,540) gives (480,0).
            Vector2 newPos = Camera.main.WorldToScreenPoint(position);
            Vector2 size = new Vector2(Screen.width, Screen.height);

            return (((newPos - size / 2)) / size) * ManagerBase<UIManager>.instance.rectTransform().sizeDelta;
        }

        public override void ButtonClose()
        {
            base.ButtonClose();
            
            
            base.ButtonClose();
            panel.btn.onClick.RemoveAllListeners();
            
            if (doMove != null)
            {
                // onComplete is detached first, so LoopMove can no longer be reached through this
                // tween after close.
                doMove.onComplete = null;
                doMove.Kill();
            }

            if (doLocalMove != null)
            {
                doLocalMove.Kill();
            }

            if (callBack != null) //完成回调
            {
                // The callback is copied and cleared before it is invoked, so a re-entrant close
                // cannot call it a second time.
                Action<object[]> done = callBack;
                callBack = null;
                done.Invoke(null);
            }
        }

        /// <summary>
        ///ui初始化完成
        /// </summary>
        /// <param name="objs"></param>
        public override void OnCreat(object[] objs)
        {
            base.OnCreat(objs);

            ui = go.AddComponent<UIGuideStrongholdPanel>();
            ui.InitPanel(this);
            panel = ui as UIGuideStrongholdPanel;

            ShowUI();

            SetBtnClick();

            SetTextContent();

            SetImgContent();

            InitLogic();
        }


        public override void InitLogic()
        {
        }

        public override void SetImgContent()
        {
        }

        public override void SetTextContent()
        {
        }

        public override void SetBtnClick()
        {
        }

        public override void SetInfo(object[] objs = null, Action<object[]> callBack = null)
        {
            base.SetInfo(objs, callBack);
            // objs must not be null and objs[0] must be a GuideShow_Config. A null array throws
            // here.
            this.cfg = objs[0] as GuideShow_Config;
            this.callBack = callBack;
        }
    }
}
