/*
 * Binds the reward panel's scroll view, its grid content, the full-screen root and the confirm
 * button, and keeps the controller as UIRewardGetPanelCtrl.
 */
namespace HotFix_Project
{
    using UnityEngine;
    using UnityEngine.UI;

    public class UIRewardGetPanel : UIBase
    {
        private UIRewardGetPanelCtrl uiCtrl;
        public ScrollRect ScrollView_reward;
        public Transform trs_grid;
        public Transform trs_full;
        public Button btn_confirm;

        public override void InitPanel(CtrlBase _ctrl)
        {
            base.InitPanel(_ctrl);
            this.uiCtrl = _ctrl as UIRewardGetPanelCtrl;
            this.ScrollView_reward = GameExtra.GetUIObject<ScrollRect>(this, "trs_full/Center/ScrollView_reward");
            // trs_grid is the Viewport content of ScrollView_reward, so children added to it
            // scroll with that view.
            this.trs_grid = GameExtra.GetUIObject<Transform>(this, "trs_full/Center/ScrollView_reward/Viewport/trs_grid");
            this.trs_full = GameExtra.GetUIObject<Transform>(this, "trs_full");
            this.btn_confirm = GameExtra.GetUIObject<Button>(this, "trs_full/Center/btn_confirm");
        }
    }
}
