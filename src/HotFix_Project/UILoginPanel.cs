/*
 * Binds a screen with two sub-panels over one background: trs_loginPanel with user name and
 * password fields, a clear-name button, and login and quick register buttons, and
 * trs_registerPanel with its own name and password fields, a password state button, a register
 * button and a back button. Each widget is found by path after base setup, and the controller is
 * kept in a public field.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
	public class UILoginPanel : UIBase
    {
        public UILoginPanelCtrl uiCtrl;
		public Button btn_back;
		public RawImage rImg_bg;
		public Transform trs_loginPanel;
		public InputField input_userNameLogin;
		public Button btn_clearUserName;
		public InputField input_passWordLogin;
		public Button btn_login;
		public Button btn_quickRegister;
		public Transform trs_registerPanel;
		public InputField input_userNameRegister;
		public InputField input_passWordRegister;
		public Button btn_passWordState;
		public Button btn_register;

        public override void InitPanel(CtrlBase _ctrl)
        {
            base.InitPanel(_ctrl);
            uiCtrl = _ctrl as UILoginPanelCtrl;
			btn_back = GameExtra.GetUIObject<Button>(this,"trs_registerPanel/btn_back");
			rImg_bg = GameExtra.GetUIObject<RawImage>(this,"rImg_bg");
			trs_loginPanel = GameExtra.GetUIObject<Transform>(this,"trs_loginPanel");
			input_userNameLogin = GameExtra.GetUIObject<InputField>(this,"trs_loginPanel/input_userNameLogin");
			// The clear button and btn_passWordState are children of their input fields, so their
			// paths run through those fields.
			btn_clearUserName = GameExtra.GetUIObject<Button>(this,"trs_loginPanel/input_userNameLogin/btn_clearUserName");
			input_passWordLogin = GameExtra.GetUIObject<InputField>(this,"trs_loginPanel/input_passWordLogin");
			btn_login = GameExtra.GetUIObject<Button>(this,"trs_loginPanel/btn_login");
			btn_quickRegister = GameExtra.GetUIObject<Button>(this,"trs_loginPanel/btn_quickRegister");
			trs_registerPanel = GameExtra.GetUIObject<Transform>(this,"trs_registerPanel");
			input_userNameRegister = GameExtra.GetUIObject<InputField>(this,"trs_registerPanel/input_userNameRegister");
			input_passWordRegister = GameExtra.GetUIObject<InputField>(this,"trs_registerPanel/input_passWordRegister");
			btn_passWordState = GameExtra.GetUIObject<Button>(this,"trs_registerPanel/input_passWordRegister/btn_passWordState");
			btn_register = GameExtra.GetUIObject<Button>(this,"trs_registerPanel/btn_register");
			
        }
    }
}
