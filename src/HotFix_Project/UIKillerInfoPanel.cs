/*
 * Binds a killer detail panel: two name labels in bg2 and bg3, an info text, attack and hp labels
 * inside infoImg1 and infoImg2, a sketch image, a close button and the trs_bg root.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class UIKillerInfoPanel : UIBase
    {
        private UIKillerInfoPanelCtrl uiCtrl;
		public Transform trs_bg;
		public Text name;
		public Text killerInfoText;
		public Text name_1;
		public Text atk;
		public Text hp;
		public Button closeBtn;
		public Image sketch;

        public override void InitPanel(CtrlBase _ctrl)
        {
            base.InitPanel(_ctrl);
            uiCtrl = _ctrl as UIKillerInfoPanelCtrl;
			trs_bg = GameExtra.GetUIObject<Transform>(this,"trs_bg");
			// Both name fields read a child named Text, so only the parent path tells them apart.
			name = GameExtra.GetUIObject<Text>(this,"bg2/Text");
			name_1 = GameExtra.GetUIObject<Text>(this,"bg3/Text");
			killerInfoText = GameExtra.GetUIObject<Text>(this,"killerInfoText");
			atk = GameExtra.GetUIObject<Text>(this,"infoImg1/Text");
			hp = GameExtra.GetUIObject<Text>(this,"infoImg2/Text");
			closeBtn = GameExtra.GetUIObject<Button>(this,"closeBtn");
			sketch = GameExtra.GetUIObject<Image>(this,"sketch");
			
        }
    }
}
