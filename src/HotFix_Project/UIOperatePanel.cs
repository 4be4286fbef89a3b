/*
 * Binds the operate panel's widgets to public fields during InitPanel. Almost every widget sits
 * under the "Bottom" container: buttons, their nested cost images and texts, description texts,
 * and item and legend containers. The btn_testAddCoin button is the only one looked up at the
 * panel root. The fields are public so that other code can read the widgets once InitPanel has
 * run. The controller is kept as UIOperatePanelCtrl.
 */
namespace HotFix_Project
{
    using UnityEngine;
    using UnityEngine.UI;

    public class UIOperatePanel : UIBase
    {
        private UIOperatePanelCtrl uiCtrl;
        public Image img_frame;
        public Transform trs_legends;
        public Text text_write;
        public Image img_a;
        public Image img_return;
        public Button btn_return;
        public Button btn_zhaoMu;
        public Image img_zhaoMuMaxLv;
        public Text text_zhaomu;
        public Image img_zhaomu;
        public Text text_zhaomuCoin;
        public Image img_describeIcon;
        public Text text_buildingName;
        public Text text_buildingCoin;
        public Text text_buildingDiZi;
        public Text text_buildingZhanLi;
        public Text text_describeGrade;
        public Text text_describeType;
        public Text text_describeDetail;
        public Text text_describeCoin;
        public Text text_describeZhanLi;
        public Transform trs_items;
        public RectTransform Bottom;
        public Button btn_prevBld;
        public Button btn_nextBld;
        public Button btn_testAddCoin;
        public Image img_progress;
        public Button btn_Legend;
        public Button btn_legend;
        public Button btn_select;
        public Image img_jinghuacoin;
        public Text text_jinhuaCoin;
        public Text text_legend;
        public Image img_legendCoin;
        public Text text_legendCoin;
        public Transform trs_strongLegend;

        /// <summary>
        /// coin and zhanli are bound at the end of InitPanel; the zhanli field maps to a child
        /// whose name differs from the field name.
        /// </summary>
        public Image coin;
        public Image zhanli;

        /// <summary>
        /// The base InitPanel runs before any lookup, and uiCtrl becomes null if the controller is
        /// not a UIOperatePanelCtrl. Several fields are assigned more than once, so the order of
        /// the statements decides which object each field ends up holding.
        /// </summary>
        public override void InitPanel(CtrlBase _ctrl)
        {
            base.InitPanel(_ctrl);
            this.uiCtrl = _ctrl as UIOperatePanelCtrl;

            // These first bindings of img_legendCoin and text_legendCoin, taken under btn_select,
            // are overwritten further down by lookups under btn_legend. As a result the fields end
            // up referring to the children of btn_legend.
            this.img_legendCoin = GameExtra.GetUIObject<Image>(this, "Bottom/btn_select/img_legendCoin");
            this.text_legendCoin = GameExtra.GetUIObject<Text>(this, "Bottom/btn_select/text_legendCoin");

            // btn_legend and btn_Legend are separate fields bound to paths that differ only in
            // letter case. The jinghua and jinhua coin widgets below are children of btn_Legend,
            // the one with the capital L.
            this.btn_legend = GameExtra.GetUIObject<Button>(this, "Bottom/btn_legend");
            this.trs_strongLegend = GameExtra.GetUIObject<Transform>(this, "Bottom/trs_strongLegend");
            this.trs_legends = GameExtra.GetUIObject<Transform>(this, "Bottom/trs_legends");
            this.img_frame = GameExtra.GetUIObject<Image>(this, "Bottom/img_frame");
            // The same path as trs_strongLegend above is looked up again here, so the field keeps
            // the result of this second call.
            this.trs_strongLegend = GameExtra.GetUIObject<Transform>(this, "Bottom/trs_strongLegend");
            this.btn_Legend = GameExtra.GetUIObject<Button>(this, "Bottom/btn_Legend");
            this.btn_select = GameExtra.GetUIObject<Button>(this, "Bottom/btn_select");
            this.text_legend = GameExtra.GetUIObject<Text>(this, "Bottom/btn_Legend/text_legend");
            this.img_jinghuacoin = GameExtra.GetUIObject<Image>(this, "Bottom/btn_Legend/img_jinghuacoin");
            this.text_jinhuaCoin = GameExtra.GetUIObject<Text>(this, "Bottom/btn_Legend/text_jinhuaCoin");
            // This is the final assignment of both legend coin fields, replacing the btn_select
            // lookups made at the top of the method.
            this.img_legendCoin = GameExtra.GetUIObject<Image>(this, "Bottom/btn_legend/img_legendCoin");
            this.text_legendCoin = GameExtra.GetUIObject<Text>(this, "Bottom/btn_legend/text_legendCoin");

            this.text_write = GameExtra.GetUIObject<Text>(this, "Bottom/text_write");
            this.img_a = GameExtra.GetUIObject<Image>(this, "Bottom/img_a");
            this.img_return = GameExtra.GetUIObject<Image>(this, "Bottom/img_return");
            this.btn_return = GameExtra.GetUIObject<Button>(this, "Bottom/btn_return");
            // The zhaoMu button's label, icon and coin text are its children, while
            // img_zhaoMuMaxLv is a sibling under Bottom.
            this.btn_zhaoMu = GameExtra.GetUIObject<Button>(this, "Bottom/btn_zhaoMu");
            this.img_zhaoMuMaxLv = GameExtra.GetUIObject<Image>(this, "Bottom/img_zhaoMuMaxLv");
            this.text_zhaomu = GameExtra.GetUIObject<Text>(this, "Bottom/btn_zhaoMu/text_zhaomu");
            this.img_zhaomu = GameExtra.GetUIObject<Image>(this, "Bottom/btn_zhaoMu/img_zhaomu");
            this.text_zhaomuCoin = GameExtra.GetUIObject<Text>(this, "Bottom/btn_zhaoMu/text_zhaomuCoin");
            this.img_describeIcon = GameExtra.GetUIObject<Image>(this, "Bottom/img_describeIcon");
            this.text_buildingName = GameExtra.GetUIObject<Text>(this, "Bottom/text_buildingName");
            this.text_buildingCoin = GameExtra.GetUIObject<Text>(this, "Bottom/text_buildingCoin");
            this.text_buildingDiZi = GameExtra.GetUIObject<Text>(this, "Bottom/text_buildingDiZi");
            this.text_buildingZhanLi = GameExtra.GetUIObject<Text>(this, "Bottom/text_buildingZhanLi");
            this.text_describeGrade = GameExtra.GetUIObject<Text>(this, "Bottom/text_describeGrade");
            this.text_describeType = GameExtra.GetUIObject<Text>(this, "Bottom/text_describeType");
            this.text_describeDetail = GameExtra.GetUIObject<Text>(this, "Bottom/text_describeDetail");
            this.text_describeCoin = GameExtra.GetUIObject<Text>(this, "Bottom/text_describeCoin");
            this.text_describeZhanLi = GameExtra.GetUIObject<Text>(this, "Bottom/text_describeZhanLi");
            this.trs_items = GameExtra.GetUIObject<Transform>(this, "Bottom/trs_items");
            // Bottom is requested as a RectTransform rather than a plain Transform, so it exposes
            // the rect layout properties.
            this.Bottom = GameExtra.GetUIObject<RectTransform>(this, "Bottom");
            this.btn_prevBld = GameExtra.GetUIObject<Button>(this, "Bottom/btn_prevBld");
            this.btn_nextBld = GameExtra.GetUIObject<Button>(this, "Bottom/btn_nextBld");
            this.img_progress = GameExtra.GetUIObject<Image>(this, "Bottom/img_progress");

            // This lookup uses no "Bottom/" prefix, so the button is expected directly under the
            // panel root.
            this.btn_testAddCoin = GameExtra.GetUIObject<Button>(this, "btn_testAddCoin");
            this.coin = GameExtra.GetUIObject<Image>(this, "Bottom/coin");
            // The child name must match "zhanli (2)" exactly, including the space and the
            // parenthesised suffix.
            this.zhanli = GameExtra.GetUIObject<Image>(this, "Bottom/zhanli (2)");
        }
    }
}
