/*
 * Guide overlay that points at another UI element and forwards the click to it. SetInfo must run
 * before ButtonOpen, because it stores the GuideShow_Config and the callback that ButtonOpen
 * reads. ButtonOpen finds the target under uiroot by cfg.uiPath, slides an arrow next to it and
 * then bobs it back and forth. It also sizes its own button over the target, or over the whole
 * screen for type 4. Clicking closes the overlay and invokes the target's onClick, and ButtonClose
 * removes listeners, kills the tweens and fires the callback once.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Vector2 = UnityEngine.Vector2;

namespace HotFix_Project{
    /// <summary>
    /// 显示在引导功能界最上层的UI
    /// </summary>
    public class UIClickUIPanelCtrl : CtrlBase {
    private UIClickUIPanel panel;

    private Tweener doMove;
    private Tweener doLocalMove;
    /// <summary>
    /// lastPos is the target's position in this panel's local space, cfgPos is the configured arrow
    /// offset, and startPos is their sum where the arrow rests.
    /// </summary>
    private Vector2 lastPos;
    private Vector2 cfgPos;
    private Vector2 startPos;
    //引导相关数据
    private GuideShow_Config cfg;
    private System.Action<object[]> callBack;

    public override void Init (Enum_uiOpenApi _uiOpenApi) {
        uiOpenApi = _uiOpenApi;
        if (!isInit) {
            uiType = Enum_uiType.guide;
            uiOpenWith = Enum_uiSwitchType.none;

            uiCloseWith = Enum_uiSwitchType.none;

            hasMask = false;

            base.Init (_uiOpenApi);
            isInit = true;
        } else {

            if (go == null) {
                base.Init (_uiOpenApi);
            }
        }
    }

    public override void RegisterEvent () {
        base.RegisterEvent ();
    }

    public override void OnEnter () {
        base.OnEnter ();
    }

    /// <summary>
    /// Endless yoyo between startPos and a point 10 units away; direction 1 uses startPos-(10,-10),
    /// e.g. (100,50) to (90,60), and any other direction uses (90,40).
    /// </summary>
    void LoopMove () {
        if (cfg.arrowDirection == 1) {
            doLocalMove = panel.arrows.transform.DOLocalMove (startPos - new Vector2 (10, -10), cfg.arrowTime);
            doLocalMove.SetLoops (-1, LoopType.Yoyo);
        } else {
            doLocalMove = panel.arrows.transform.DOLocalMove (startPos - new Vector2 (10, 10), cfg.arrowTime);
            doLocalMove.SetLoops (-1, LoopType.Yoyo);
        }
    }

    /// <summary>
    /// 计算UI from 相对于 at transform的坐标
    /// </summary>
    /// <param name="from"></param>
    /// <param name="at"></param>
    /// <returns></returns>
    public Vector2 CalPositionAt (RectTransform from, RectTransform at) {
        // Projects the world position of from to the screen with the 2D UI camera, then back into
        // at's local rectangle, so the result can serve as a position in at.
        var camera = ManagerBase<UIManager>.instance.Cam2D;
        var screenpos = camera.WorldToScreenPoint (from.transform.position);
        Vector2 localpos;
        RectTransformUtility.ScreenPointToLocalPointInRectangle (at, screenpos, camera, out localpos);
        return localpos;
    }

    public override void OnLeave () {
        base.OnLeave ();
    }

    public override void ButtonOpen () {
        base.ButtonOpen ();
        //先获取被引导按钮位置，显示箭头引导玩家 并使本UI图片大小替换按钮的大小
        var uicom = GameRoot.uiroot.transform.Find (cfg.uiPath) as RectTransform;
        if (uicom != null) {
            lastPos = CalPositionAt (uicom.rectTransform (), panel.rectTransform ());
            cfgPos = StringUtils.ParsePos (cfg.arrowDistance);
            startPos = lastPos + cfgPos;
            // 1:从上往下  2:从下往上  3:从左往右  4:从右往左
            switch (cfg.arrowDirection) {
            case 1:
                panel.arrows.transform.rotation = Quaternion.Euler (0, 0, 0);
                break;
            case 2:
                panel.arrows.transform.rotation = Quaternion.Euler (180, 0, 0);
                break;
            case 3:
                panel.arrows.transform.rotation = Quaternion.Euler (0, 0, 0);
                break;
            case 4:
                panel.arrows.transform.rotation = Quaternion.Euler (0, 180, 0);
                break;
            }
            // The arrow moves to startPos in 0.25 s, and only then does LoopMove start the
            // bobbing.
            doMove = panel.arrows.transform.DOLocalMove (startPos, 0.25f);
            //箭头到达对应位置后循环往复运动
            doMove.onComplete = LoopMove;
            Debuger.Log (this, Color.green, "获取引导按钮:{0}", cfg.uiPath);
            //非全屏引导
            if (cfg.type != 4) {
                // The button is the target's size, scaled 1.5×, and placed at the target's
                // position.
                panel.btn.rectTransform ().sizeDelta = uicom.sizeDelta;
                panel.btn.transform.localScale = new Vector3 (1.5f, 1.5f);
                panel.btn.rectTransform ().anchoredPosition = lastPos;
            } else {
                panel.btn.rectTransform ().sizeDelta = new Vector2 (Screen.width, Screen.height);
                panel.btn.rectTransform ().anchoredPosition = Vector2.zero;
            }

            // A listener is added on each open; ButtonClose removes it. The overlay closes first,
            // then the target's own click runs.
            panel.btn.onClick.AddListener (() => {
                ManagerBase<UIManager>.instance.CloseUI (this);
                var target = uicom.GetComponent<Button> ();
                Debuger.Log (this, Color.green, "点击引导按钮:{0}", target);
                if (target != null) {
                    target.onClick.Invoke ();
                }
            });
        } else {
            callBack = null;
            ManagerBase<UIManager>.instance.CloseUI (this);
        }
    }
    public override void ButtonClose () {
        base.ButtonClose ();
        panel.btn.onClick.RemoveAllListeners ();
        if (doMove != null) {
            // onComplete is cleared before Kill so LoopMove cannot start after the overlay has
            // closed.
            doMove.onComplete = null;
            doMove.Kill (false);
        }
        if (doLocalMove != null) {
            doLocalMove.Kill (false);
        }
        if (callBack != null) {
            // The callback gets null and is then cleared, so it fires at most once per SetInfo.
            callBack.Invoke (null);
            callBack = null;
        }
    }

    public override void OnCreat (object[] objs) {
        base.OnCreat (objs);

        ui = go.AddComponent<UIClickUIPanel> ();
        ui.InitPanel (this);
        panel = ui as UIClickUIPanel;

        ShowUI ();
        SetBtnClick ();
        SetTextContent ();
        SetImgContent ();

        InitLogic ();

    }

    public override void InitLogic () {

    }

    public override void SetImgContent () { }

    public override void SetTextContent () { }

    public override void SetBtnClick () { }

    public override void SetInfo (object[] objs = null, System.Action<object[]> callBack = null) {
        base.SetInfo (objs, callBack);
        // objs must be non-null with a GuideShow_Config at index 0.
        cfg = objs[0] as GuideShow_Config;
        this.callBack = callBack;
    }

    }
}
