/*
 * Binds a settings panel whose widgets all sit under trs_main: background and text images, a
 * label, icon images, a slider, a close button and a close-all button, plus the ButtonTwo group
 * with two handle buttons and two label buttons. Each is found by path after base setup keeps the
 * controller.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class UIGameSettingObjPanel : UIBase
    {
        private UIGameSettingObjPanelCtrl uiCtrl;
		public Transform trs_main;
		public Image img_Bg;
		public Image img_textBg;
		public Text text_set;
		public Button btn_close;
		public Image img_mus;
		public Image img_down;
		public Text text_up;
		public Image img_up;
		public Image img_Ray;
		public Slider Slider;
		public Transform ButtonTwo;
		public Button Handlea;
		public Button text_upa;
		public Button Handleb;
		public Button text_upb;
		public Button btn_closeAll;

        public override void InitPanel(CtrlBase _ctrl)
        {
            base.InitPanel(_ctrl);
            uiCtrl = _ctrl as UIGameSettingObjPanelCtrl;
			// The ButtonTwo children are bound before trs_main itself; each path starts at the
			// panel root, so they do not rely on trs_main being set.
			ButtonTwo = GameExtra.GetUIObject<Transform>(this,"trs_main/ButtonTwo");
			Handlea = GameExtra.GetUIObject<Button>(this,"trs_main/ButtonTwo/Handlea");
			// text_upa and text_upb are fetched as Button components, not Text, so those objects
			// must carry a Button.
			text_upa = GameExtra.GetUIObject<Button>(this,"trs_main/ButtonTwo/text_upa");
			text_upb = GameExtra.GetUIObject<Button>(this,"trs_main/ButtonTwo/text_upb");
			Handleb = GameExtra.GetUIObject<Button>(this,"trs_main/ButtonTwo/Handleb");
			btn_closeAll = GameExtra.GetUIObject<Button>(this,"trs_main/btn_closeAll");
			trs_main = GameExtra.GetUIObject<Transform>(this,"trs_main");
			img_Bg = GameExtra.GetUIObject<Image>(this,"trs_main/img_Bg");
			Slider = GameExtra.GetUIObject<Slider>(this,"trs_main/Slider");
			img_textBg = GameExtra.GetUIObject<Image>(this,"trs_main/img_textBg");
			text_set = GameExtra.GetUIObject<Text>(this,"trs_main/img_textBg/text_set");
			btn_close = GameExtra.GetUIObject<Button>(this,"trs_main/btn_close");
			img_mus = GameExtra.GetUIObject<Image>(this,"trs_main/img_mus");
			img_down = GameExtra.GetUIObject<Image>(this,"trs_main/img_down");
			text_up = GameExtra.GetUIObject<Text>(this,"trs_main/text_up");
			img_up = GameExtra.GetUIObject<Image>(this,"trs_main/img_up");
			img_Ray = GameExtra.GetUIObject<Image>(this,"trs_main/img_Ray");
			
        }
    }
}
