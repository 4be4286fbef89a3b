/*
 * Binds the watch panel's widgets to public fields when it is initialised, and keeps the
 * controller as UIWatchPanelCtrl. Every widget is looked up by its own name directly under the
 * panel root, except text_attack, which is the label inside btn_attack. The panel has two close
 * buttons, btn_close and btn_close_all.
 */
namespace HotFix_Project
{
    using UnityEngine.UI;

    public class UIWatchPanel : UIBase
    {
        private UIWatchPanelCtrl uiCtrl;
        public Image img_watchbg;
        public Button btn_close;
        public Image img_titleframe;
        public Image img_buildingbg;
        public Image img_detailsbg;
        public Text text_name;
        public Image img_building;
        public Text text_describee;
        public Text text_enemyzhanli;
        public Text text_needcoin;
        public Text text_enemyfashu;
        public Button btn_attack;
        public Image img_zhanli;
        public Text text_rolezhanli;
        public Text text_attack;
        public Button btn_close_all;

        /// <summary>
        /// The base panel is initialised before the lookups, and uiCtrl becomes null if the
        /// controller passed in is of another type.
        /// </summary>
        public override void InitPanel(CtrlBase _ctrl)
        {
            base.InitPanel(_ctrl);
            this.uiCtrl = _ctrl as UIWatchPanelCtrl;
            this.img_watchbg = GameExtra.GetUIObject<Image>(this, "img_watchbg");
            this.img_titleframe = GameExtra.GetUIObject<Image>(this, "img_titleframe");
            this.img_buildingbg = GameExtra.GetUIObject<Image>(this, "img_buildingbg");
            this.img_detailsbg = GameExtra.GetUIObject<Image>(this, "img_detailsbg");
            this.text_name = GameExtra.GetUIObject<Text>(this, "text_name");
            this.img_building = GameExtra.GetUIObject<Image>(this, "img_building");
            // The child name "text_describee" is spelled with a double e and has to match the
            // hierarchy exactly.
            this.text_describee = GameExtra.GetUIObject<Text>(this, "text_describee");
            this.text_enemyzhanli = GameExtra.GetUIObject<Text>(this, "text_enemyzhanli");
            this.text_needcoin = GameExtra.GetUIObject<Text>(this, "text_needcoin");
            this.text_enemyfashu = GameExtra.GetUIObject<Text>(this, "text_enemyfashu");
            this.img_zhanli = GameExtra.GetUIObject<Image>(this, "img_zhanli");
            this.text_rolezhanli = GameExtra.GetUIObject<Text>(this, "text_rolezhanli");
            this.btn_close = GameExtra.GetUIObject<Button>(this, "btn_close");
            this.btn_attack = GameExtra.GetUIObject<Button>(this, "btn_attack");
            // This is the only nested lookup in the panel: the text is a child of btn_attack, not
            // of the root.
            this.text_attack = GameExtra.GetUIObject<Text>(this, "btn_attack/text_attack");
            // btn_close_all is a separate button from btn_close, and both are direct children of
            // the root.
            this.btn_close_all = GameExtra.GetUIObject<Button>(this, "btn_close_all");
        }
    }
}
