/*
 * Controller for a connect-type panel. Init marks it as a connect UI with a mask and no open
 * transition. OnCreat attaches UIConnectPanel and runs the usual setup chain, whose content hooks
 * are all empty here.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
namespace HotFix_Project{
    public class UIConnectPanelCtrl : CtrlBase {
    private UIConnectPanel panel;

    /// <summary>
    /// Only uiType, uiOpenWith and hasMask are set; uiCloseWith keeps whatever base value it has.
    /// </summary>
    public override void Init (Enum_uiOpenApi _uiOpenApi) {

        if (!isInit) {
            uiType = Enum_uiType.connect;
            uiOpenWith = Enum_uiSwitchType.none;

            hasMask = true;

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

    public override void ButtonOpen () {
        base.ButtonOpen ();

    }

    public override void ButtonClose () {
        base.ButtonClose ();
    }

    /// <summary>
    /// The component is added and initialised before ShowUI and the set-up hooks, matching the
    /// other controllers.
    /// </summary>
    public override void OnCreat (object[] objs) {
        base.OnCreat (objs);

        ui = go.AddComponent<UIConnectPanel> ();
        ui.InitPanel (this);
        panel = ui as UIConnectPanel;

        ShowUI ();
        SetBtnClick ();
        SetTextContent ();
        SetImgContent ();

        InitLogic ();

    }

    public override void InitLogic () { }

    public override void SetImgContent () { }

    public override void SetTextContent () { }

    public override void SetBtnClick () { }

    }
}
