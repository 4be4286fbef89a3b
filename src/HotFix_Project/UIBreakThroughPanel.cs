/*
 * Binds the break-through panel: InitPanel stores the controller through UIBase, keeps a typed
 * copy, then fetches text_musicName and rImg_BG under Center and the three difficulty buttons
 * under Bottom by path.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
	public class UIBreakThroughPanel : UIBase
	{
	    private UIBreakThroughPanelCtrl uiCtrl;

		public Text text_musicName;
		public RawImage rImg_BG;
		public Button btn_difficulty_1;
		public Button btn_difficulty_4;
		public Button btn_difficulty_9;

		public override void InitPanel(CtrlBase _ctrl)
		{
			base.InitPanel(_ctrl);
			uiCtrl = _ctrl as UIBreakThroughPanelCtrl;
			text_musicName =  GameExtra.GetUIObject<Text>(this,"Center/text_musicName");
			rImg_BG =  GameExtra.GetUIObject<RawImage>(this,"Center/rImg_BG");
			btn_difficulty_1 =  GameExtra.GetUIObject<Button>(this,"Bottom/btn_difficulty_1");
			btn_difficulty_4 =  GameExtra.GetUIObject<Button>(this,"Bottom/btn_difficulty_4");
			btn_difficulty_9 =  GameExtra.GetUIObject<Button>(this,"Bottom/btn_difficulty_9");
		}
	}
}
