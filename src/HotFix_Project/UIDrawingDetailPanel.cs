/*
 * Binds a drawing detail panel whose content lives under trs_full/Center: the introduction, name
 * and description labels, the building image and a close button, plus the trs_full root itself.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class UIDrawingDetailPanel : UIBase
    {
        private UIDrawingDetailPanelCtrl uiCtrl;
		public Text text_introduce;
		public Transform trs_full;
		public Image img_building;
		public Button btn_close;
		public Text text_name;
		public Text text_des;

        public override void InitPanel(CtrlBase _ctrl)
        {
            base.InitPanel(_ctrl);
            uiCtrl = _ctrl as UIDrawingDetailPanelCtrl;
			// Each path starts at the panel root, not at trs_full, so this label can be found
			// before trs_full is stored.
			text_introduce = GameExtra.GetUIObject<Text>(this,"trs_full/Center/text_introduce");
			trs_full = GameExtra.GetUIObject<Transform>(this,"trs_full");
			img_building = GameExtra.GetUIObject<Image>(this,"trs_full/Center/img_building");
			btn_close = GameExtra.GetUIObject<Button>(this,"trs_full/Center/btn_close");
			text_name = GameExtra.GetUIObject<Text>(this,"trs_full/Center/text_name");
			text_des = GameExtra.GetUIObject<Text>(this,"trs_full/Center/text_des");
			
        }
    }
}
