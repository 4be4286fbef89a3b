/*
 * Binds the rank panel's widgets to public fields on initialisation. Everything sits under
 * trs_main: a header group under img_bg holding the title text and the close button, a column
 * header row under img_frame_mid, and a scroll view whose content transform is trs_rank. The
 * controller is kept as UIRankPanelCtrl.
 */
namespace HotFix_Project
{
    using UnityEngine;
    using UnityEngine.UI;

    public class UIRankPanel : UIBase
    {
        private UIRankPanelCtrl uiCtrl;
        public Transform trs_main;
        public Image img_bg;
        public Text text_phb;
        public Image img_frame_top;
        public Button btn_close;
        public Image img_frame_mid;
        public Text text_rankId;
        public Text text_shili;
        public Text text_zhanli;
        public Image img_shu_1;
        public Image img_shu_2;
        public ScrollRect ScrollView_rank;
        public Transform trs_rank;

        /// <summary>
        /// The base class is initialised first, and uiCtrl becomes null if the controller passed in
        /// is of another type.
        /// </summary>
        public override void InitPanel(CtrlBase _ctrl)
        {
            base.InitPanel(_ctrl);
            this.uiCtrl = _ctrl as UIRankPanelCtrl;
            this.trs_main = GameExtra.GetUIObject<Transform>(this, "trs_main");
            this.img_bg = GameExtra.GetUIObject<Image>(this, "trs_main/img_bg");
            this.text_phb = GameExtra.GetUIObject<Text>(this, "trs_main/img_bg/text_phb");
            this.img_frame_top = GameExtra.GetUIObject<Image>(this, "trs_main/img_bg/img_frame_top");
            this.btn_close = GameExtra.GetUIObject<Button>(this, "trs_main/img_bg/btn_close");
            this.img_frame_mid = GameExtra.GetUIObject<Image>(this, "trs_main/img_frame_mid");
            // The three header texts and the two img_shu images are all children of img_frame_mid,
            // which is a sibling of img_bg rather than a child of it.
            this.text_rankId = GameExtra.GetUIObject<Text>(this, "trs_main/img_frame_mid/text_rankId");
            this.text_shili = GameExtra.GetUIObject<Text>(this, "trs_main/img_frame_mid/text_shili");
            this.text_zhanli = GameExtra.GetUIObject<Text>(this, "trs_main/img_frame_mid/text_zhanli");
            this.img_shu_1 = GameExtra.GetUIObject<Image>(this, "trs_main/img_frame_mid/img_shu_1");
            this.img_shu_2 = GameExtra.GetUIObject<Image>(this, "trs_main/img_frame_mid/img_shu_2");
            this.ScrollView_rank = GameExtra.GetUIObject<ScrollRect>(this, "trs_main/ScrollView_rank");
            // trs_rank is the content transform inside the scroll view's Viewport, so entries
            // placed under it scroll with ScrollView_rank.
            this.trs_rank = GameExtra.GetUIObject<Transform>(this, "trs_main/ScrollView_rank/Viewport/trs_rank");
        }
    }
}
