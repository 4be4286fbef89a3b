/*
 * Controls the settings panel: it attaches UISettingPanel to the created panel object and wires
 * the close button to close the panel through UIManager. OnCreat runs the setup steps in order,
 * ending with InitLogic. InitLogic calls SetAudioListener and then replaces every close-button
 * listener with a single one. Init sets the panel type and mask once, and later reruns base.Init
 * only while go is null.
 */
using UnityEngine;
using System;
using DG.Tweening;
using LitJson;

namespace HotFix_Project
{
	//!!!通过此工具生成，再编写
    public class UISettingPanelCtrl : CtrlBase {
		UISettingPanel panel;// 界面脚本
        private AudioSource _source;

		private Transform transform { get; set; }
		private GameObject gameObject { get; set; }
		//初始化UI数据
		public override void Init(Enum_uiOpenApi _uiOpenApi)
		{
			//在这里添加此界面的打开方式：特殊模式or位置树模式
			uiOpenApi = _uiOpenApi;
			if (!isInit)
			{
				uiType = Enum_uiType.ui; //界面的类型
				uiOpenWith = Enum_uiSwitchType.none;  //打开模式 //types = UIOpenWithTypes.Third_Type;
				uiCloseWith = Enum_uiSwitchType.none; //关闭模式
				hasMask = true;						//是否有蒙板
				base.Init(_uiOpenApi);
				isInit = true;
			}
			else
			{
				if(go==null)
				{
					base.Init(_uiOpenApi);
				}
			}
		}

		//注册事件
		public override void RegisterEvent(){ base.RegisterEvent();}
		
		//查看界面
		public override void OnEnter() { base.OnEnter();}

		//离开界面(未激活)
		public override void OnLeave(){ base.OnLeave(); }

		//界面打开的按钮
		public override void ButtonOpen() { base.ButtonOpen();}
        
		//界面关闭的按钮
		public override void ButtonClose() { base.ButtonClose(); }

		//UI创建完成
		public override void OnCreat(params object[] objs)
		{
			base.OnCreat(objs);

			ui = go.AddComponent<UISettingPanel>(); //挂载脚本
			ui.InitPanel(this); //界面脚本使用 控制脚本
			panel = ui as UISettingPanel;
			
			ShowUI();  //界面弹出的方式
			SetBtnClick(); // 设置按钮点击  
			SetTextContent(); //设置文本内容  
			SetImgContent(); //设置图片内容
            InitLogic();//逻辑方法
		}

		//初始化逻辑
		public override void InitLogic() {
               this.SetAudioListener();
          
               // Removes the listener SetBtnClick added earlier in OnCreat, leaving one close
               // handler.
               panel.btn_close.onClick.RemoveAllListeners();
               panel.btn_close.onClick.AddListener(delegate
               {
                ManagerBase<UIManager>.instance.CloseUI(this);
               });
        }

        //设置图片内容
        public override void SetImgContent() { }

		 ///设置文本内容
		public override void SetTextContent() { }

		//设置按钮
		public override void SetBtnClick() {

            // Runs before InitLogic, whose RemoveAllListeners discards this listener.
            panel.btn_close.onClick.AddListener(delegate
            {
                ManagerBase<UIManager>.instance.CloseUI(this);
            });
        }

		
        //设置打开界面传输信息
        public override void SetInfo(object[] objs = null, Action<object[]> callBack = null)
		{
			base.SetInfo(objs, callBack);
           
        }

        public void SetAudioListener() {
            Debug.Log("5555555555555555555555555555555555555555");
        }

        public void MigrationAudioManagerClass()
        {
        }
    }
}
