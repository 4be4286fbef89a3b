/*
 * Binds the widgets of a continuous battle panel: title and progress labels, a slider fill image,
 * its backdrop, two close buttons and a done button. Each is found by path after base setup and
 * the controller cast.
 */
using UnityEngine;
using UnityEngine.UI;


namespace HotFix_Project
{
    public class UIContinuousBattlePanel : UIBase
    {
        private UIContinuousBattlePanelCtrl uiCtrl;
        public Text title;
        public Text progress;
        public Transform content;
        public Image slider;
        public Image bg2;
        public Button closeBtn;
        public Button closeBtn_2;
        public Button doneBtn;
        public override void InitPanel(CtrlBase _ctrl)
        {
            base.InitPanel(_ctrl);
            uiCtrl = _ctrl as UIContinuousBattlePanelCtrl;
            title = GameExtra.GetUIObject<Text>(this, "title/Text");
            progress= GameExtra.GetUIObject<Text>(this, "bg2/Text");
            slider = GameExtra.GetUIObject<Image>(this, "slider/img");
            bg2= GameExtra.GetUIObject<Image>(this, "bg2");
            closeBtn = GameExtra.GetUIObject<Button>(this, "closeBtn");
            closeBtn_2= GameExtra.GetUIObject<Button>(this, "closeBtn_2");
            doneBtn = GameExtra.GetUIObject<Button>(this, "doneBtn");
            // The content holder is fetched with Transform.Find rather than GetUIObject, so it is
            // null if group/viewport/content is absent.
            content = transform.Find("group/viewport/content");
        }
    }
}
