/*
 * Panel view contract that holds its controller, received through InitPanel.
 */
using UnityEngine;
using UnityEngine.UI;
namespace HotFix_Project
{
    public interface IUIBase
    {
        CtrlBase ctrl { get; set; }
        void InitPanel(CtrlBase ctrl);
    }
}
