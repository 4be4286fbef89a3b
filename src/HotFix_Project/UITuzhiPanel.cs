/*
 * Binds the tuzhi panel's widgets to public fields when it is initialised, and keeps the
 * controller as UITuzhiPanelCtrl. Apart from trs_main and img_bg themselves, every widget is a
 * direct child of trs_main/img_bg. That includes the close button, the info texts and their
 * background images, and the zhanli icon and text. The fields are public so that other code can
 * fill them in once InitPanel has run.
 */
namespace HotFix_Project
{
    using UnityEngine;
    using UnityEngine.UI;

    public class UITuzhiPanel : UIBase
    {
        private UITuzhiPanelCtrl uiCtrl;
        public Transform trs_main;
        public Image img_bg;
        public Image img_frame_top;
        public Text text_phb;
        public Button btn_close;
        public Image img_stronginfo;
        public Text text_strinfo;
        public Image img_strongbg;
        public Image img_stronghold;
        public Text text_bottominfo;
        public Image img_bottominfo;
        public Image img_jieshaobg;
        public Image img_line;
        public Image img_strongbigbg;
        public Text text_jieshao;
        public Image img_txtinfobg;
        public Text text_txtinfo;
        public Image img_zhanli;
        public Text text_zhanliinfo;

        /// <summary>
        /// The base InitPanel runs first, and uiCtrl becomes null if the controller passed in is
        /// not a UITuzhiPanelCtrl.
        /// </summary>
        public override void InitPanel(CtrlBase _ctrl)
        {
            base.InitPanel(_ctrl);
            this.uiCtrl = _ctrl as UITuzhiPanelCtrl;
            this.trs_main = GameExtra.GetUIObject<Transform>(this, "trs_main");
            // img_bg is the parent of every widget bound after it, so renaming or moving it in the
            // hierarchy changes every path below.
            this.img_bg = GameExtra.GetUIObject<Image>(this, "trs_main/img_bg");
            this.img_frame_top = GameExtra.GetUIObject<Image>(this, "trs_main/img_bg/img_frame_top");
            this.text_phb = GameExtra.GetUIObject<Text>(this, "trs_main/img_bg/text_phb");
            this.btn_close = GameExtra.GetUIObject<Button>(this, "trs_main/img_bg/btn_close");
            // The image and text pairs that follow are siblings rather than parent and child. For
            // example, text_strinfo is not nested under img_stronginfo.
            this.img_stronginfo = GameExtra.GetUIObject<Image>(this, "trs_main/img_bg/img_stronginfo");
            this.text_strinfo = GameExtra.GetUIObject<Text>(this, "trs_main/img_bg/text_strinfo");
            this.img_strongbg = GameExtra.GetUIObject<Image>(this, "trs_main/img_bg/img_strongbg");
            this.img_stronghold = GameExtra.GetUIObject<Image>(this, "trs_main/img_bg/img_stronghold");
            this.text_bottominfo = GameExtra.GetUIObject<Text>(this, "trs_main/img_bg/text_bottominfo");
            this.img_bottominfo = GameExtra.GetUIObject<Image>(this, "trs_main/img_bg/img_bottominfo");
            this.img_jieshaobg = GameExtra.GetUIObject<Image>(this, "trs_main/img_bg/img_jieshaobg");
            this.img_line = GameExtra.GetUIObject<Image>(this, "trs_main/img_bg/img_line");
            this.img_strongbigbg = GameExtra.GetUIObject<Image>(this, "trs_main/img_bg/img_strongbigbg");
            this.text_jieshao = GameExtra.GetUIObject<Text>(this, "trs_main/img_bg/text_jieshao");
            this.img_txtinfobg = GameExtra.GetUIObject<Image>(this, "trs_main/img_bg/img_txtinfobg");
            this.text_txtinfo = GameExtra.GetUIObject<Text>(this, "trs_main/img_bg/text_txtinfo");
            this.img_zhanli = GameExtra.GetUIObject<Image>(this, "trs_main/img_bg/img_zhanli");
            this.text_zhanliinfo = GameExtra.GetUIObject<Text>(this, "trs_main/img_bg/text_zhanliinfo");
        }
    }
}
