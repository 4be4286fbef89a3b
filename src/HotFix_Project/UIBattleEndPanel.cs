/*
 * Binds the battle-end panel: after UIBase stores the controller, InitPanel finds trs_rect, its
 * children trs_0 and trs_1, the two win images under trs_0 and the fail image under trs_1 by path.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
	public class UIBattleEndPanel : UIBase
	{
	    private UIBattleEndPanelCtrl uiCtrl;

		public RawImage rImg_win_0;
		public RawImage rImg_win_1;
		public Transform trs_rect;
		public Transform trs_0;
		public Transform trs_1;
		public RawImage rImg_fail;

		public override void InitPanel(CtrlBase _ctrl)
		{
			base.InitPanel(_ctrl);
			uiCtrl = _ctrl as UIBattleEndPanelCtrl;
			rImg_win_0 =  GameExtra.GetUIObject<RawImage>(this,"trs_rect/trs_0/rImg_win_0");
			rImg_win_1 =  GameExtra.GetUIObject<RawImage>(this,"trs_rect/trs_0/rImg_win_1");
			trs_rect =  GameExtra.GetUIObject<Transform>(this,"trs_rect");
			trs_0 =  GameExtra.GetUIObject<Transform>(this,"trs_rect/trs_0");
			trs_1 =  GameExtra.GetUIObject<Transform>(this,"trs_rect/trs_1");
			rImg_fail =  GameExtra.GetUIObject<RawImage>(this,"trs_rect/trs_1/rImg_fail");
		}
	}
}
