/*
 * Binds a dialog panel's parts after base setup: the text inside dialogBg, the spikBtn button and
 * the painting image, each found by path under the panel.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class UIDialogPanel : UIBase
    {
        private UIDialogPanelCtrl uiCtrl;
        public Text text;
        public Button spikBtn;
        public Image img;
        public override void InitPanel(CtrlBase _ctrl)
        {
            base.InitPanel(_ctrl);
            uiCtrl = _ctrl as UIDialogPanelCtrl;
            text = GameExtra.GetUIObject<Text>(this, "dialogBg/Text");
            spikBtn = GameExtra.GetUIObject<Button>(this, "spikBtn");
            img = GameExtra.GetUIObject<Image>(this, "painting");
        }
    }
}
