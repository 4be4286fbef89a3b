/*
 * Binds the task panel's title widgets, two close buttons and a scroll view whose content is a
 * RectTransform. It also keeps the controller as UITaskPanelCtrl.
 */
namespace HotFix_Project
{
    using UnityEngine;
    using UnityEngine.UI;

    public class UITaskPanel : UIBase
    {
        private UITaskPanelCtrl uiCtrl;
        public Image img_taskbg;
        public Image img_titlebg;
        public Text text_title;
        public Button btn_close;
        public Button btn_close1;
        public ScrollRect scrollView_task;
        public RectTransform Content;

        public override void InitPanel(CtrlBase _ctrl)
        {
            base.InitPanel(_ctrl);
            this.uiCtrl = _ctrl as UITaskPanelCtrl;
            this.img_taskbg = GameExtra.GetUIObject<Image>(this, "Top/img_taskbg");
            this.img_titlebg = GameExtra.GetUIObject<Image>(this, "Top/img_titlebg");
            this.text_title = GameExtra.GetUIObject<Text>(this, "Top/img_titlebg/text_title");
            this.btn_close = GameExtra.GetUIObject<Button>(this, "Top/btn_close");
            // btn_close and btn_close1 are separate buttons, both direct children of Top.
            this.btn_close1 = GameExtra.GetUIObject<Button>(this, "Top/btn_close1");
            this.scrollView_task = GameExtra.GetUIObject<ScrollRect>(this, "Top/scrollView_task");
            // Content is fetched as a RectTransform from the scroll view's Viewport.
            this.Content = GameExtra.GetUIObject<RectTransform>(this, "Top/scrollView_task/Viewport/Content");
        }
    }
}
