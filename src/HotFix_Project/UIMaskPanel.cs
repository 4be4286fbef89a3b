/*
 * Binds the img_mask image, found by path under the panel, once base setup has run.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class UIMaskPanel : UIBase
    {
        private UIMaskPanelCtrl uiCtrl;

		public Image img_mask;

        public override void InitPanel(CtrlBase _ctrl)
        {
            base.InitPanel(_ctrl);

			img_mask = GameExtra.GetUIObject<Image>(this,"img_mask");
			
        }
    }
}
