/*
 * Binds the battle HUD: InitPanel stores the controller through UIBase, keeps it as a
 * UIBattlePanelCtrl, and fetches text_combe, the background, img_blue and img_red, the pause
 * button, the score text, and the two sliders with the heart text from the Top, Center, LeftTop,
 * RightTop and Bottom groups.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
	public class UIBattlePanel : UIBase
	{
	    private UIBattlePanelCtrl uiCtrl;

		public Text text_combe;
		public RawImage rImg_bg;
		public Image img_blue;
		public Image img_red;
		public Button btn_pause;
		public Text text_score;
		public Slider slider_heart;
		public Text text_heart;
		public Slider slider_fever;

		public override void InitPanel(CtrlBase _ctrl)
		{
			base.InitPanel(_ctrl);
			uiCtrl = _ctrl as UIBattlePanelCtrl;
			text_combe =  GameExtra.GetUIObject<Text>(this,"Top/text_combe");
			rImg_bg =  GameExtra.GetUIObject<RawImage>(this,"Center/rImg_bg");
			img_blue =  GameExtra.GetUIObject<Image>(this,"Center/img_blue");
			img_red =  GameExtra.GetUIObject<Image>(this,"Center/img_red");
			btn_pause =  GameExtra.GetUIObject<Button>(this,"LeftTop/btn_pause");
			text_score =  GameExtra.GetUIObject<Text>(this,"RightTop/text_score");
			slider_heart =  GameExtra.GetUIObject<Slider>(this,"Bottom/slider_heart");
			text_heart =  GameExtra.GetUIObject<Text>(this,"Bottom/text_heart");
			slider_fever =  GameExtra.GetUIObject<Slider>(this,"Bottom/slider_fever");
		}
	}
}
