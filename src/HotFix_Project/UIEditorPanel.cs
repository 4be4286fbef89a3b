/*
 * Binds an editor panel's controls and routes its input to the controller. InitPanel looks up the
 * map parent with its sprite and raw image backgrounds, a temp holder, the spine holder, the
 * LeftTop buttons and building dropdown, and the RightTop import and export buttons. The drag
 * callbacks and Update pass straight through to UIEditorPanelCtrl, so the panel's behaviour lives
 * there.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace HotFix_Project
{
    public class UIEditorPanel : UIBase
    {
        private UIEditorPanelCtrl uiCtrl;
		public SpriteRenderer sr_bg_1;
		public Button btn_Astar;
		public Transform trs_spine;
		public Button btn_building;
		public Button btn_import;
		public Button btn_export;
		public Button btn_draw;
		public Transform trs_temp;
		public Transform trs_MapParent;
		public RawImage rImg_bg_1;
		public Dropdown dropDown_building;

        public override void InitPanel(CtrlBase _ctrl)
        {
            base.InitPanel(_ctrl);
            uiCtrl = _ctrl as UIEditorPanelCtrl;
			sr_bg_1 = GameExtra.GetUIObject<SpriteRenderer>(this,"trs_MapParent/sr_bg_1");
			btn_Astar = GameExtra.GetUIObject<Button>(this,"LeftTop/btn_Astar");
			trs_spine = GameExtra.GetUIObject<Transform>(this,"trs_spine");
			btn_building = GameExtra.GetUIObject<Button>(this,"LeftTop/btn_building");
			btn_import = GameExtra.GetUIObject<Button>(this,"RightTop/btn_import");
			btn_export = GameExtra.GetUIObject<Button>(this,"RightTop/btn_export");
			btn_draw = GameExtra.GetUIObject<Button>(this,"LeftTop/btn_draw");
			trs_temp = GameExtra.GetUIObject<Transform>(this,"trs_MapParent/trs_temp");
			trs_MapParent = GameExtra.GetUIObject<Transform>(this,"trs_MapParent");
			rImg_bg_1 = GameExtra.GetUIObject<RawImage>(this,"trs_MapParent/rImg_bg_1");
			dropDown_building = GameExtra.GetUIObject<Dropdown>(this,"LeftTop/dropDown_building");
			
        }
		
		/// <summary>
		/// Forwards the begin, move and end of a drag to the controller; uiCtrl must already be set
		/// by InitPanel with a UIEditorPanelCtrl, since the as-cast leaves it null for any other
		/// controller type.
		/// </summary>
		public void OnBeginDrag(PointerEventData eventData)
    	{
    	    uiCtrl.OnBeginDrag(eventData);
    	}
		
    	public void OnDrag(PointerEventData eventData)
    	{
    	    uiCtrl.OnDrag(eventData);
    	}
		
    	public void OnEndDrag(PointerEventData eventData)
    	{
    	    uiCtrl.OnEndDrag(eventData);
    	}
		
    	public void OnPointerDown(PointerEventData eventData)
    	{
    	}
		
    	public void OnPointerUp(PointerEventData eventData)
    	{
    	}
		
		/// <summary>
		/// Each call is handed on to the controller's Update.
		/// </summary>
		public void Update(){
			uiCtrl.Update();
		}
    }
}
