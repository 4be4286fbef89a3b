/*
 * Binds the ad panel's widgets: InitPanel stores the controller through UIBase, keeps a typed
 * copy, then finds each image, button and text under Center by path.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
	public class UIADPanel : UIBase
	{
	    private UIADPanelCtrl uiCtrl;

		public Image img_ad;
		public Button btn_close;
		public Image img_res;
		public Button btn_accept;
		public Text text_title;
		public Text text_content;
		public Text text_res;

		public override void InitPanel(CtrlBase _ctrl)
		{
			base.InitPanel(_ctrl);
			// as yields null when the controller is not a UIADPanelCtrl.
			uiCtrl = _ctrl as UIADPanelCtrl;
			img_ad =  GameExtra.GetUIObject<Image>(this,"Center/img_ad");
			btn_close =  GameExtra.GetUIObject<Button>(this,"Center/btn_close");
			img_res =  GameExtra.GetUIObject<Image>(this,"Center/img_res");
			btn_accept =  GameExtra.GetUIObject<Button>(this,"Center/btn_accept");
			text_title =  GameExtra.GetUIObject<Text>(this,"Center/text_title");
			text_content =  GameExtra.GetUIObject<Text>(this,"Center/text_content");
			text_res =  GameExtra.GetUIObject<Text>(this,"Center/text_res");
		}
	}
}
