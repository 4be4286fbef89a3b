/*
 * Shows a floating coin text that rises and then closes the UI. InitLogic places text_coin at the
 * Vector3 in mObjs[0], or at the origin if it is not one, and tweens it up 0.5 units over 2
 * seconds. When the tween is killed, the text is hidden and UIManager.BackUI is called.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
namespace HotFix_Project{
    public class UICommonTipPanelCtrl : CtrlBase {
    private UICommonTipPanel panel;

    /// <summary>
    /// One-time setup without a mask; base.Init reruns only when go is null.
    /// </summary>
    public override void Init (Enum_uiOpenApi _uiOpenApi) {
        uiOpenApi = _uiOpenApi;
        if (!isInit) {
            uiType = Enum_uiType.ui;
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

    public override void OnLeave () {
        base.OnLeave ();
    }

    public override void ButtonOpen () {
        base.ButtonOpen ();
    }

    public override void ButtonClose () {
        base.ButtonClose ();
    }

    public override void OnCreat (object[] objs) {
        base.OnCreat (objs);

        ui = go.AddComponent<UICommonTipPanel> ();
        ui.InitPanel (this);
        panel = ui as UICommonTipPanel;

        ShowUI ();
        SetBtnClick ();
        SetTextContent ();
        SetImgContent ();

        InitLogic ();

    }

    public override void InitLogic () {
        // Any non-Vector3 first argument falls back to (0,0,0).
        Vector3 startPos = (mObjs[0] is Vector3) ? (Vector3) mObjs[0] : new Vector3 ();
        Debuger.Log (this, Color.cyan, startPos);
        panel.text_coin.transform.position = startPos;
        var tempDoMove = panel.text_coin.transform.DOMoveY (panel.text_coin.transform.position.y + 0.5f, 2);
        // onKill runs whenever the tween is killed, which with DOTween's default auto-kill
        // includes right after it finishes.
        tempDoMove.onKill = () => {
            panel.text_coin.gameObject.SetActive (false);
            ManagerBase<UIManager>.instance.BackUI ();
        };
    }

    public override void SetImgContent () { }

    public override void SetTextContent () { }

    public override void SetBtnClick () { }

    public override void SetInfo (object[] objs = null, System.Action<object[]> callBack = null) {
        base.SetInfo (objs, callBack);

    }

    }
}
