/*
 * Binds the single text_coin label by path once base setup has run and the controller has been
 * kept.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class UICommonTipPanel : UIBase
    {
        private UICommonTipPanelCtrl uiCtrl;
		public Text text_coin;

        public override void InitPanel(CtrlBase _ctrl)
        {
            base.InitPanel(_ctrl);
            uiCtrl = _ctrl as UICommonTipPanelCtrl;
			text_coin = GameExtra.GetUIObject<Text>(this,"text_coin");
			
        }
    }
}
