/*
 * Binds a form whose widgets sit under Center: a name dropdown, three value input fields, and send
 * and exit buttons. As in the login panel, the controller field is public, so other code can reach
 * it through the panel.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class UIGMPanel : UIBase
    {
        public UIGMPanelCtrl uiCtrl;
		public Text text_account;
		public Button btn_send;
		public Button btn_exit;
		public Dropdown drop_name;
		public InputField input_val1;
		public InputField input_val2;
		public InputField input_val3;

        public override void InitPanel(CtrlBase _ctrl)
        {
            base.InitPanel(_ctrl);
            uiCtrl = _ctrl as UIGMPanelCtrl;
			btn_send = GameExtra.GetUIObject<Button>(this,"Center/btn_send");
			btn_exit = GameExtra.GetUIObject<Button>(this,"Center/btn_exit");
			drop_name = GameExtra.GetUIObject<Dropdown>(this,"Center/drop_name");
			input_val1 = GameExtra.GetUIObject<InputField>(this,"Center/input_val1");
			input_val2 = GameExtra.GetUIObject<InputField>(this,"Center/input_val2");
			input_val3 = GameExtra.GetUIObject<InputField>(this,"Center/input_val3");
			
        }
    }
}
