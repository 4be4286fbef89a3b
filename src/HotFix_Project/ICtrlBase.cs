/*
 * Declares the settable state every UI controller exposes: its view, neighbouring controllers,
 * scene objects, layer, opening style and flags.
 */
using UnityEngine;
namespace HotFix_Project
{
    /// <summary>
    /// ui父类
    /// </summary>
    public interface ICtrlBase
    {
        UIBase ui { get; set; }
        CtrlBase backUI { get; set; }
        CtrlBase nextUI { get; set; }
        GameObject go { get; set; }
        Transform trs { get; set; }
        Canvas canvas { get; set; }
        Enum_uiType uiType { get; set; }
        Enum_uiSwitchType uiOpenWith { get; set; }
        bool hasMask { get; set; }
        string uiName { get; set; }
        bool isInit { get; set; }
    }
}
