/*
 * Runs login and registration against accounts kept in RoleManager's local data, switching between
 * a login view and a register view. OnCreat wires the buttons before InitLogic, so InitLogic can
 * fill in the last saved credentials and, off PC, fire the login click. Off PC with no saved name,
 * it creates a random account and enters the game directly. Every successful path stores the role
 * as current, records the last credentials, runs UpdateLocalData to sync managers, fill killer
 * entries and save, then loads the Flow_main scene.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class UILoginPanelCtrl : CtrlBase
    {
        #region override
        private UILoginPanel panel;
        /// <summary>
        /// The login screen has no mask. Setup runs once, and later calls rebuild only when go is
        /// gone.
        /// </summary>
        public override void Init(Enum_uiOpenApi _uiOpenApi)
        {
            if (!isInit)
            {
                //这里做初始化
                this.uiType = Enum_uiType.ui;
                this.uiOpenWith = Enum_uiSwitchType.none;
                this.hasMask = false;

                base.Init(_uiOpenApi);
                this.isInit = true;
            }
            else
            {
                if (this.go == null)
                {
                    base.Init(_uiOpenApi);
                }
            }
        }

        public override void RegisterEvent()
        {
            base.RegisterEvent();
        }
        public override void OnEnter()
        {
            base.OnEnter();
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
            this.ui = go.AddComponent<UILoginPanel>();
            ui.InitPanel(this);

            this.panel = this.ui as UILoginPanel;
            // Only PC calls ShowUI here; other platforms go straight on to log in or create an
            // account in InitLogic.
            if (GameRoot.uiroot.platForm == "PC")
            {
                this.ShowUI();
            }
            // Buttons must be wired before InitLogic, because it may invoke the login click.
            this.SetBtnClick();
            this.SetTextContent();
            this.SetImgContent();
            InitLogic();
        }
        public override void InitLogic()
        {
            this.ShowPanel(0);

            ManagerBase<UIManager>.instance.OpenForeverUI(ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIMouseEffectPanel));


            string userName = ManagerBase<RoleManager>.instance.localData.lastUserName;
            string passWord = ManagerBase<RoleManager>.instance.localData.lastPassWord;
            // With no saved name, PC just shows the empty login form, while other platforms create
            // an account.
            if (string.IsNullOrEmpty(userName) || userName == "")
            {
                //账号为空 ，如果是手机端，直接进入游戏，默认随机生成一个账号密码，密码为123456
                if (GameRoot.uiroot.platForm != "PC")
                {
                    // The int overload of Random.Range excludes its upper bound, so names are
                    // digit strings from 0 to 99999998.
                    userName = UnityEngine.Random.Range(0, 99999999).ToString();
                    passWord = "123456";
                    // A fresh Role starts with new, empty data for every part.
                    Role newRole = new Role(userName, passWord, new RoleRes(), new RoleOperateData(), new TaskData(), new KillerListData(), new ILRuntimeDemo.GuideData(), new ShopBoxData(), new PropData(), new ItemLegendMonoData(), new StrongLegendData());
                    ManagerBase<RoleManager>.instance.localData.dictRole.Add(userName, newRole);
                    ManagerBase<RoleManager>.instance.localData.lastUserName = userName;
                    ManagerBase<RoleManager>.instance.localData.lastPassWord = passWord;
                    ManagerBase<RoleManager>.instance.role = newRole;
                    this.UpdateLocalData();
                    ManagerBase<SceneLoadManager>.instance.LoadNextScene(Enum_scene.Flow_main);
                }
            }
            else 
            {
                //默认填写上账号密码
                panel.input_userNameLogin.text = userName;
                panel.input_passWordLogin.text = passWord;
                // Auto-login goes through the same click handler, so it follows the same checks as
                // a manual login.
                if (GameRoot.uiroot.platForm != "PC")
                {
                    //自动登录
                    this.panel.btn_login.onClick.Invoke();
                }
            }
        }
        #endregion

        #region public method
        public override void SetImgContent() { }
        public override void SetBtnClick()
        {
            //清除用户名
            this.panel.btn_clearUserName.onClick.AddListener(() =>
            {
                this.panel.input_userNameLogin.text = "";
            });
            // Login: an empty name stops here; a known name with a matching password enters the
            // game; a wrong password only logs; an unknown name switches to the register view.
            this.panel.btn_login.onClick.AddListener(() =>
            {
                string userName = this.panel.input_userNameLogin.text;
                string passWord = this.panel.input_passWordLogin.text;
                if (string.IsNullOrEmpty(userName) || userName == "")
                {
                    //账号为空
                    Debug.Log("账号不能为空");
                    return;
                }
                if (ManagerBase<RoleManager>.instance.localData.dictRole.ContainsKey(userName))
                {
                    if (ManagerBase<RoleManager>.instance.localData.dictRole[userName].passWord == passWord)
                    {
                        //登陆成功
                        Debug.Log("登录成功");
                        ManagerBase<RoleManager>.instance.localData.lastUserName = userName;
                        ManagerBase<RoleManager>.instance.localData.lastPassWord = passWord;
                        Role role = ManagerBase<RoleManager>.instance.localData.dictRole[userName];
                        // Accounts with no guide data, or with the initial guide unfinished, are
                        // replaced by a fresh Role under the same name and password, so their
                        // stored progress is dropped.
                        if (role.guideData == null || !role.guideData.IsDoneInitGuide())
                        {
                            //如果旧数据是在guide初始化以前生成的，那么需要更新下数据
                            role = new Role(userName, passWord, new RoleRes(), new RoleOperateData(), new TaskData(), new KillerListData(), new ILRuntimeDemo.GuideData(), new ShopBoxData(), new PropData(), new ItemLegendMonoData(), new StrongLegendData());
                            ManagerBase<RoleManager>.instance.localData.dictRole[userName] = role;
                            ManagerBase<RoleManager>.instance.role = role;
                            this.UpdateLocalData();
                            ManagerBase<SceneLoadManager>.instance.LoadNextScene(Enum_scene.Flow_main);
                            return;
                        }
                        // Otherwise the stored role is used as it is.
                        ManagerBase<RoleManager>.instance.role = role;
                        this.UpdateLocalData();
                        ManagerBase<SceneLoadManager>.instance.LoadNextScene(Enum_scene.Flow_main);
                    }
                    else
                    {
                        //密码不对
                        Debug.Log("密码错误");
                    }
                }
                else
                {
                    //没有这个账户
                    Debug.Log("没有此账号");
                    //没有这个账户 ，跳转到注册
                    ShowPanel(1);
                }
            });

            //快速注册
            this.panel.btn_quickRegister.onClick.AddListener(() =>
            {
                ShowPanel(1);//跳转到注册界面
            });

            //返回登录界面
            this.panel.btn_back.onClick.AddListener(() =>
            {
                ShowPanel(0);//跳转回登录界面
            });

            //点击切换密码显示
            this.panel.btn_passWordState.onClick.AddListener(() =>
            {
                Debug.Log("切换密码显示");
                // Toggles only the register password field between hidden and plain text;
                // ForceLabelUpdate redraws the text in the new mode.
                if (panel.input_passWordRegister.contentType == InputField.ContentType.Password)
                {
                    panel.input_passWordRegister.contentType = InputField.ContentType.Standard;
                }
                else
                {
                    panel.input_passWordRegister.contentType = InputField.ContentType.Password;
                }
                panel.input_passWordRegister.ForceLabelUpdate();
            });

            //注册
            this.panel.btn_register.onClick.AddListener(() =>
            {
                string userName = this.panel.input_userNameRegister.text;
                string passWord = this.panel.input_passWordRegister.text;
                // Both fields are required here, unlike login, which checks only the name.
                if (string.IsNullOrEmpty(userName) || userName == "" || string.IsNullOrEmpty(passWord) || passWord == "")
                {
                    //账号密码为空
                    Debug.Log("账号密码不能为空");
                    return;
                }
                // An existing name is refused, so registering never overwrites an account.
                if (ManagerBase<RoleManager>.instance.localData.dictRole.ContainsKey(userName))
                {
                    //有这个账户
                    Debug.Log("已经有此账号了");
                    return;
                }
                Debug.Log("+++ 注册新账号");
                Role newRole = new Role(userName, passWord, new RoleRes(), new RoleOperateData(), new TaskData(), new KillerListData(), new ILRuntimeDemo.GuideData(), new ShopBoxData(), new PropData(), new ItemLegendMonoData(), new StrongLegendData());
                ManagerBase<RoleManager>.instance.localData.dictRole.Add(userName, newRole);
                ManagerBase<RoleManager>.instance.localData.lastUserName = userName;
                ManagerBase<RoleManager>.instance.localData.lastPassWord = passWord;
                ManagerBase<RoleManager>.instance.role = newRole;
                this.UpdateLocalData();
                ManagerBase<SceneLoadManager>.instance.LoadNextScene(Enum_scene.Flow_main);

            });

        }
        /// <summary>
        /// Syncs stronghold and task data, adds missing killer entries, then saves. It also
        /// subscribes a save to GameCtrl.OnApplicationExit, adding one handler per call.
        /// </summary>
        public void UpdateLocalData()
        {
            ManagerBase<StrongholdManager>.instance.UpdateRoleData();
            ManagerBase<TaskManager>.instance.UpdateTaskData();
            this.UpdateKillerListData();
            ManagerBase<RoleManager>.instance.Save();
            // 应用程序退出事件  如果退出则保存数据
            GameCtrl.OnApplicationExit += () =>
            {
                ManagerBase<RoleManager>.instance.Save();
            };
        }
	    #endregion

        #region private method
        public void UpdateKillerListData()
        {
            // Looks up the account by lastUserName, so callers must set that first; every caller
            // in this class does.
            var role=ManagerBase<RoleManager>.instance.localData.dictRole[ManagerBase<RoleManager>.instance.localData.lastUserName];
            // 如果 KillerListData == null ;  创建并初始化
            if (role.killerListData == null)
            {
                role.killerListData = new KillerListData();
            }
            List<RankList_Config> itemConfigList =
                ManagerBase<XmlManager>.instance.GetConfigList<RankList_Config>().Cast<RankList_Config>().ToList();
            var dictKillerData = role.killerListData.dictID_KillerData;
            foreach (var item in itemConfigList)
            {
                int key = item.ID;
                // Keys are the config ID as a string, and existing entries are kept. For example,
                // IDs 1, 2 and 3 with only "1" stored adds "2" and "3", each with false flags and
                // zero values.
                if (!dictKillerData.ContainsKey(key.ToString()))
                    {
                        KillerDataItem killerDataItem=new KillerDataItem(key,false,false,false,0,0);
                        dictKillerData.Add(key.ToString(), killerDataItem);
                    }
            }
        }

        public override void SetTextContent()
        {
            this.panel.btn_back.gameObject.AddComponent<CollideCheck2D>();//加入碰撞配置，
            this.panel.btn_login.gameObject.AddComponent<CollideCheck2D>();//加入碰撞配置，
            // Collects every CollideCheck2D under trs, including the two just added, and logs
            // their names.
            List<CollideCheck2D> btns = GameExtra.GetComponentListInChildren<CollideCheck2D>(this.trs, true);
            for (int i = 0; i < btns.Count; i++)
            {
                Debug.Log("CollideCheck2D:" + btns[i].name);
            }
        }

        /// <summary>
        /// 0 shows login and hides register, 1 does the reverse, and any other index changes
        /// nothing.
        /// </summary>
        private void ShowPanel(int panelIndex)
        {
            switch (panelIndex)
            {
                //登录显示 
                case 0:
                    this.panel.trs_loginPanel.gameObject.SetActive(true);
                    this.panel.trs_registerPanel.gameObject.SetActive(false);
                    break;
                //注册界面显示
                case 1:
                    this.panel.trs_loginPanel.gameObject.SetActive(false);
                    this.panel.trs_registerPanel.gameObject.SetActive(true);
                    break;
            }
        }

        #endregion
    }
}
