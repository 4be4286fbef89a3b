/*
 * Provides a debug command panel. InitLogic fills drop_name with the Enum_GMID names in
 * declaration order, so each option index equals its enum value. Both buttons are routed to
 * OnClickBtn, which tells them apart by GameObject name. Send parses the input fields as integers
 * and either unlocks a killer using val1 or passes val1 and val2 to PropManager.Add; exit closes
 * the panel through UIManager.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HotFix_Project
{
    public class UIGMPanelCtrl : CtrlBase
    {
        private UIGMPanel panel;               //UI引用

        /// <summary>
        /// End marks the number of commands and never appears in the dropdown. New commands must go
        /// before it so the fill loop picks them up and indices keep matching.
        /// </summary>
        public enum Enum_GMID
        {
            添加英雄,
            添加物品,
            End,
        }

        

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="_uiOpenApi"></param>
        public override void Init(Enum_uiOpenApi _uiOpenApi)
        {
            if (!isInit)       //第一次初始化
            {
                this.uiType = Enum_uiType.ui;
                uiOpenWith = Enum_uiSwitchType.none;
                hasMask = false;
                base.Init(_uiOpenApi);
                isInit = true;
            }
            else
            {
                if (go == null)             //仅标记了基础属性没有加载资源，就用预制体路径进行初始化
                {
                    base.Init(_uiOpenApi);
                }
            }
        }

        public override void RegisterEvent()
        {
            base.RegisterEvent();
        }

        public override void ButtonOpen()
        {
            base.ButtonOpen();
        }

        public override void ButtonClose()
        {
            base.ButtonClose();
        }

        

        public override void OnCreat(object[] objs)
        {
            base.OnCreat(objs);

            ui = go.AddComponent<UIGMPanel>();
            ui.InitPanel(this);

            panel = ui as UIGMPanel;

            ShowUI();
            SetBtnClick();
            SetTextContent();
            SetImgContent();

            InitLogic();
        }

        public override void InitLogic()
        {
            List<string> strs = new List<string>();
            // The loop runs from the first value up to End, exclusive, giving one option per
            // command.
            for (Enum_GMID i = 0; i < Enum_GMID.End; i++) {
                strs.Add(i.ToString());
            }
            panel.drop_name.AddOptions(strs);
            // Setting the value to 0 selects the first command.
            panel.drop_name.value = 0;
        }

        public override void SetImgContent()
        {
            
        }

        public override void SetBtnClick()
        {
            panel.btn_send.onClick.AddListener(() => {
                // OnClickBtn switches on the GameObject name, so these buttons must keep the names
                // btn_send and btn_exit.
                OnClickBtn(panel.btn_send.gameObject);
            });
            panel.btn_exit.onClick.AddListener(() => {
                OnClickBtn(panel.btn_exit.gameObject);
            });
        }

        public override void SetTextContent()
        {
            // Each input field needs a child named Placeholder with a Text component; Find returns
            // null if it is missing.
            panel.input_val1.transform.Find("Placeholder").GetComponent<UnityEngine.UI.Text>().text = "val1";
            panel.input_val2.transform.Find("Placeholder").GetComponent<UnityEngine.UI.Text>().text = "val2";
            panel.input_val3.transform.Find("Placeholder").GetComponent<UnityEngine.UI.Text>().text = "val3";
        }

        public void OnClickBtn(GameObject sender)
        {
            switch (sender.name)
            {
                case "btn_send":
                    // Casting the dropdown index straight to Enum_GMID depends on the option order
                    // set in InitLogic.
                    switch ((Enum_GMID)panel.drop_name.value)
                    {
                        case Enum_GMID.添加英雄:
                            // int.Parse throws FormatException if val1 is empty or not an integer.
                            KillerListController.instance.UnlockKiller(int.Parse(panel.input_val1.text));
                            break;
                        case Enum_GMID.添加物品:
                            // Both val1 and val2 must hold integers, or int.Parse throws before
                            // Add is called.
                            ManagerBase<PropManager>.instance.Add(int.Parse(panel.input_val1.text), int.Parse(panel.input_val2.text));
                            break;
                    }
                    break;
                case "btn_exit":
                    ManagerBase<UIManager>.instance.CloseUI(this);
                    break;
            }
        }
    }
}
