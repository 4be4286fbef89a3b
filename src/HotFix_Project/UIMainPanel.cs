/*
 * Binds the main screen's widgets by path after base setup: the RightTop settings holder and
 * button, the ad buttons under trs_adParent, the map parent with its mask and sprite background, a
 * separate mask backdrop, the spine holder, and the Bottom bar with the task, shop box and shashou
 * buttons. The task entry gathers its background images, icons, description and progress labels
 * under Bottom/btn_task.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class UIMainPanel : UIBase
    {
        private UIMainPanelCtrl uiCtrl;
		public Image img_taskbg2;
		public Button btn_shopbox;
		public Button btn_ad_2;
		public Transform trs_adParent;
		public Button btn_ad_1;
		public Button btn_ad_3;
		public Image img_taskIcon;
		public Transform trs_mask;
		public Transform trs_maskBG;
		public Transform trs_MapParent;
		public SpriteRenderer sr_bg_1;
		public Transform trs_spine;
		public Transform Bottom;
		public Button btn_task;
		public Image img_taskbg;
		public Image img_taskDoneIcon;
		public Text text_taskdes;
		public Text text_taskpro;
		public Button btn_taskIcon;
		public Button btn_shashou;
        public Transform trs_Setting;
        public Button btn_setting;

        public override void InitPanel(CtrlBase _ctrl)
        {
            base.InitPanel(_ctrl);
            uiCtrl = _ctrl as UIMainPanelCtrl;
			trs_Setting = GameExtra.GetUIObject<Transform>(this, "RightTop/trs_Setting");
			btn_setting = GameExtra.GetUIObject<Button>(this, "RightTop/trs_Setting/btn_setting");

			img_taskbg2 = GameExtra.GetUIObject<Image>(this,"Bottom/btn_task/img_taskbg2");
			btn_shopbox = GameExtra.GetUIObject<Button>(this,"Bottom/btn_shopbox");
			btn_ad_2 = GameExtra.GetUIObject<Button>(this,"RightTop/trs_adParent/btn_ad_2");
			trs_adParent = GameExtra.GetUIObject<Transform>(this,"RightTop/trs_adParent");
			btn_ad_1 = GameExtra.GetUIObject<Button>(this,"RightTop/trs_adParent/btn_ad_1");
			btn_ad_3 = GameExtra.GetUIObject<Button>(this,"RightTop/trs_adParent/btn_ad_3");
			img_taskIcon = GameExtra.GetUIObject<Image>(this,"Bottom/btn_task/img_taskIcon");
			// trs_mask lives inside trs_MapParent, while trs_maskBG is a direct child of the panel
			// root, so the two are separate objects.
			trs_mask = GameExtra.GetUIObject<Transform>(this,"trs_MapParent/trs_mask");
			trs_maskBG = GameExtra.GetUIObject<Transform>(this,"trs_maskBG");
			trs_MapParent = GameExtra.GetUIObject<Transform>(this,"trs_MapParent");
			sr_bg_1 = GameExtra.GetUIObject<SpriteRenderer>(this,"trs_MapParent/sr_bg_1");
			trs_spine = GameExtra.GetUIObject<Transform>(this,"trs_spine");
			Bottom = GameExtra.GetUIObject<Transform>(this,"Bottom");
			btn_task = GameExtra.GetUIObject<Button>(this,"Bottom/btn_task");
			// img_taskbg is nested inside img_taskbg2, so it is a child of the other task
			// background rather than of btn_task directly.
			img_taskbg = GameExtra.GetUIObject<Image>(this,"Bottom/btn_task/img_taskbg2/img_taskbg");
			img_taskDoneIcon = GameExtra.GetUIObject<Image>(this,"Bottom/btn_task/img_taskDoneIcon");
			text_taskdes = GameExtra.GetUIObject<Text>(this,"Bottom/btn_task/text_taskdes");
			text_taskpro = GameExtra.GetUIObject<Text>(this,"Bottom/btn_task/text_taskpro");
			// btn_taskIcon is a sibling of btn_task under Bottom, not the img_taskIcon image
			// inside it.
			btn_taskIcon = GameExtra.GetUIObject<Button>(this,"Bottom/btn_taskIcon");
			btn_shashou = GameExtra.GetUIObject<Button>(this,"Bottom/btn_shashou");
			
        }
    }
}
