/*
 * Binds img_demo and forwards each frame's Update to its controller; InitPanel must run first,
 * since Update calls through uiCtrl.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
	public class UICaseAStar2DPanel : UIBase
	{
	    private UICaseAStar2DPanelCtrl uiCtrl;

		public Image img_demo;

		public override void InitPanel(CtrlBase _ctrl)
		{
			base.InitPanel(_ctrl);
			uiCtrl = _ctrl as UICaseAStar2DPanelCtrl;
			img_demo =  GameExtra.GetUIObject<Image>(this,"img_demo");
		}

        public void Update()
        {
            uiCtrl.Update();
        }
    }
}
