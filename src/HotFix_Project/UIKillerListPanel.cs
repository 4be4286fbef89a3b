/*
 * Binds a panel with three sections, all reached by path after base setup: trs_main holds the
 * killer scroll list, backgrounds, close buttons and the zhaomu button with its gold icon and
 * labels; trs_zhaomu holds a close button, a content holder and another zhaomu button; trs_gain
 * holds close buttons, a title, trs_jy, a bubble image with its text and an effect object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class UIKillerListPanel : UIBase
    {
        private UIKillerListPanelCtrl uiCtrl;
		public Transform trs_main;
		public Button btn_mainclose;
		public Image img_mainpanelbg;
		public ScrollRect ScrollView_killer;
		public Transform trs_killer;
		public Image img_mainpanelbg2;
		public Button btn_mainclose1;
		public Button btn_mainzhaomu;
		public Image img_zmGold;
		public Text text_btnzhaomu;
		public Text text_btnzmGold;
		public Transform trs_zhaomu;
		public Button btn_closezhaomu;
		public Transform trs_content;
		public Button btn_zhaomu;
		public Transform trs_gain;
		public Button btn_closegain;
		public Text text_jytitle;
		public Transform trs_jy;
		public Image img_qipao;
		public Text text_qipao;
		public Button btn_gainclose;
		public Button closeBtn;
		public GameObject go_fxMagicAural;

        public override void InitPanel(CtrlBase _ctrl)
        {
            base.InitPanel(_ctrl);
            uiCtrl = _ctrl as UIKillerListPanelCtrl;
			trs_main = GameExtra.GetUIObject<Transform>(this,"trs_main");
			btn_mainclose = GameExtra.GetUIObject<Button>(this,"trs_main/btn_mainclose");
			img_mainpanelbg = GameExtra.GetUIObject<Image>(this,"trs_main/img_mainpanelbg");
			ScrollView_killer = GameExtra.GetUIObject<ScrollRect>(this,"trs_main/ScrollView_killer");
			// The list content is the viewport child of ScrollView_killer.
			trs_killer = GameExtra.GetUIObject<Transform>(this,"trs_main/ScrollView_killer/Viewport/trs_killer");
			img_mainpanelbg2 = GameExtra.GetUIObject<Image>(this,"trs_main/img_mainpanelbg2");
			btn_mainclose1 = GameExtra.GetUIObject<Button>(this,"trs_main/btn_mainclose1");
			btn_mainzhaomu = GameExtra.GetUIObject<Button>(this,"trs_main/btn_mainzhaomu");
			img_zmGold = GameExtra.GetUIObject<Image>(this,"trs_main/btn_mainzhaomu/img_zmGold");
			text_btnzhaomu = GameExtra.GetUIObject<Text>(this,"trs_main/btn_mainzhaomu/text_btnzhaomu");
			text_btnzmGold = GameExtra.GetUIObject<Text>(this,"trs_main/btn_mainzhaomu/text_btnzmGold");
			trs_zhaomu = GameExtra.GetUIObject<Transform>(this,"trs_zhaomu");
			btn_closezhaomu = GameExtra.GetUIObject<Button>(this,"trs_zhaomu/btn_closezhaomu");
			trs_content = GameExtra.GetUIObject<Transform>(this,"trs_zhaomu/trs_content");
			btn_zhaomu = GameExtra.GetUIObject<Button>(this,"trs_zhaomu/btn_zhaomu");
			trs_gain = GameExtra.GetUIObject<Transform>(this,"trs_gain");
			btn_closegain = GameExtra.GetUIObject<Button>(this,"trs_gain/btn_closegain");
			text_jytitle = GameExtra.GetUIObject<Text>(this,"trs_gain/text_jytitle");
			trs_jy = GameExtra.GetUIObject<Transform>(this,"trs_gain/trs_jy");
			img_qipao = GameExtra.GetUIObject<Image>(this,"trs_gain/img_qipao");
			text_qipao = GameExtra.GetUIObject<Text>(this,"trs_gain/img_qipao/text_qipao");
			btn_gainclose = GameExtra.GetUIObject<Button>(this,"trs_gain/btn_gainclose");
			// closeBtn is a third close button in trs_main, bound apart from btn_mainclose and
			// btn_mainclose1.
			closeBtn = GameExtra.GetUIObject<Button>(this,"trs_main/closeBtn");
			// The lookup asks for the Transform and keeps its gameObject, so go_fxMagicAural holds
			// the whole MagicAuraBlue object under trs_gain/trs_jy rather than one component.
			go_fxMagicAural = GameExtra.GetUIObject<Transform>(this,"trs_gain/trs_jy/MagicAuraBlue").gameObject;
			
        }
    }
}
