/*
 * Binds the widgets of the offline reward panel to public fields when the panel is initialised. It
 * also keeps the controller it was given, typed as UIOfflineRewardPanelCtrl.
 */
namespace HotFix_Project
{
    using UnityEngine.UI;
    using UnityEngine;

    public class UIOfflineRewardPanel : UIBase
    {
        private UIOfflineRewardPanelCtrl uiCtrl;
        public Image fill;
        public Button closeBtn;
        public Button doneBtn;
        public Button btn_close1;
        public Text moneyText;
        public Text sliderText;
        public Text maxTime;

        /// <summary>
        /// The as-cast leaves uiCtrl null if the controller is of a different type. The paths
        /// "slider/fill" and "slider/sliderText" reach one level deeper than the other widgets.
        /// </summary>
        public override void InitPanel(CtrlBase _ctrl)
        {
            base.InitPanel(_ctrl);
            this.uiCtrl = _ctrl as UIOfflineRewardPanelCtrl;
            this.fill = GameExtra.GetUIObject<Image>(this, "slider/fill");
            this.closeBtn = GameExtra.GetUIObject<Button>(this, "closeBtn");
            this.doneBtn = GameExtra.GetUIObject<Button>(this, "doneBtn");
            this.btn_close1 = GameExtra.GetUIObject<Button>(this, "btn_close1");
            this.moneyText = GameExtra.GetUIObject<Text>(this, "moneyText");
            this.sliderText = GameExtra.GetUIObject<Text>(this, "slider/sliderText");
            this.maxTime = GameExtra.GetUIObject<Text>(this, "maxTime");
        }
    }
}
