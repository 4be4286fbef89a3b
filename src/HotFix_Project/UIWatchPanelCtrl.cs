/*
 * Drives the panel for attacking an enemy stronghold. SetInfo stores the stronghold id, and
 * ButtonOpen calls RefreshPanel to show the stronghold's config and cache the stronghold count and
 * coin cost it requires. The attack button checks those against the player, assigns friendly
 * disciples to fight or cheer by their distance to the stronghold entrance, spawns the enemy and
 * closes the panel. Closing resets the camera and shows the stronghold items again.
 */
using DG.Tweening;
using ILRuntime.Runtime;
using ILRuntime.Runtime.Enviorment;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace HotFix_Project
{
    public class UIWatchPanelCtrl : CtrlBase
    {
        private UIWatchPanel panel;
        /// <summary>
        /// Holds the stronghold config id from SetInfo; a value of 0 makes RefreshPanel do nothing.
        /// </summary>
        private int buildID;
        /// <summary>
        /// Holds the required count of captured strongholds and the coin cost, both parsed in
        /// RefreshPanel. They stay 0 until it runs with a nonzero buildID, and while they are 0
        /// both checks in the attack handler pass.
        /// </summary>
        private int zljd;
        private int zlfy;
        public Role role;

        public override void Init(Enum_uiOpenApi _uiOpenApi)
        {
            uiOpenApi = _uiOpenApi;

            // The first call sets the panel options and builds the panel; later calls rebuild it
            // only when the panel object is gone.
            if (!isInit)
            {
                uiType = Enum_uiType.ui;
                uiOpenWith = Enum_uiSwitchType.none;
                uiCloseWith = Enum_uiSwitchType.none;
                hasMask = true;
                base.Init(_uiOpenApi);
                isInit = true;
            }
            else
            {
                if (go == null)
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

        public override void OnLeave()
        {
            base.OnLeave();
        }

        //开起和关闭按钮/预留按钮事件，随每个UI确定，一般在该面板需要使用按钮时复写
        public override void ButtonOpen()
        {
            base.ButtonOpen();
            RefreshPanel();
        }

        public override void ButtonClose()
        {
            base.ButtonClose();
            ManagerBase<GameManager>.instance.ResetCamera();

            // Turns the task state off and shows the stronghold items again.
            ManagerBase<TaskManager>.instance.SetTaskState(false);
            ManagerBase<GameManager>.instance.SetActiveItemStrongholds(true);
        }

        //创建
        public override void OnCreat(object[] objs)
        {
            base.OnCreat(objs);

            ui = go.AddComponent<UIWatchPanel>();
            ui.InitPanel(this);
            panel = ui as UIWatchPanel;

            ShowUI();

            SetBtnClick();    //添加按钮事件
            SetTextContent(); //显示本地化文字内容
            SetImgContent();  //显示本地化图片内容
            InitLogic();      //调用初始化

        }

        //初始化逻辑
        public override void InitLogic()
        {
            // Scales x and y by the same showWidthScale, which keeps the panel's aspect ratio.
            panel.transform.localScale = new Vector3(GameRoot.uiroot.showWidthScale, GameRoot.uiroot.showWidthScale, 1);
        }

        public override void SetImgContent()
        {
        }

        public override void SetTextContent()
        {

        }
        //添加按钮事件
        public override void SetBtnClick()
        {
            // Listeners are added once per OnCreat. Each check below shows a tip and returns
            // before any disciple is touched.
            panel.btn_attack.onClick.AddListener(() =>
            {
                Debug.Log("+++ 点击进攻");
                if (ManagerBase<StrongholdManager>.instance.GetUnlockStrongholdCount() < zljd)
                {
                    Debug.Log("+++ 已占领据点数不够，不能进攻");
                    GameCommon.ShowTip(new object[] { 0, "据点数不够！" });
                    return;
                }
                if (ManagerBase<PropManager>.instance.GetPropCount(Enum_Prop.Coin) < zlfy)
                {
                    Debug.Log("===>zlfy: " + zlfy);
                    Debug.Log("+++ 钱不够，不能进攻" + zlfy);
                    GameCommon.ShowTip(new object[] { 0, "铜币不足！" });
                    return;
                }

                Debug.Log("根据据点规则检测对应数量弟子参战");
                // fightNumPT and fightNumJY give how many disciples in each list fight; the rest
                // cheer.
                Stronghold_Config config = ManagerBase<XmlManager>.instance.GetConfigData<Stronghold_Config>(buildID);
                int countPT = config.fightNumPT;
                int countJY = config.fightNumJY;
                List<DiscipleController> listPT = new List<DiscipleController>();
                List<DiscipleController> listJY = new List<DiscipleController>();
                {
                    Vector2 posStrongholdEntrance = StringUtils.ParsePos(config.entrancePos);

                    foreach (var item in ManagerBase<GameManager>.instance._transportAis)
                    {
                        // i holds the count and j walks from 0 up to it.
                        for (int i = item.Value.DiscipleControllers.Count, j = 0; j < i; j++)
                        {
                            DiscipleController thisController = item.Value.DiscipleControllers[j];

                            // Every collected disciple is healed to full and given its distance to
                            // the entrance, which the sort below uses.
                            thisController.m_FSM.SetFullHP();

                            // diziType 0 goes to listPT; any other value goes to listJY.
                            if (thisController.m_FSM.config.diziType == 0)
                            {
                                thisController.m_FSM.juliStrongHold = thisController.m_FSM.GetDistance(thisController.m_FSM.OwnerGo.transform.position, posStrongholdEntrance);

                                listPT.Add(thisController);
                            }
                            else
                            {
                                thisController.m_FSM.juliStrongHold = thisController.m_FSM.GetDistance(thisController.m_FSM.OwnerGo.transform.position, posStrongholdEntrance);
                                listJY.Add(thisController);
                            }

                        }
                    }
                }



                {
                    Vector2 posStrongholdEntrance = StringUtils.ParsePos(config.entrancePos);

                    // Every rank hero joins listJY, whatever its type.
                    foreach (var item in ManagerBase<GameManager>.instance._rankHeroControllers)
                    {
                        DiscipleController thisController = item.Value;

                        thisController.m_FSM.SetFullHP();
                        thisController.m_FSM.juliStrongHold = thisController.m_FSM.GetDistance(thisController.m_FSM.OwnerGo.transform.position, posStrongholdEntrance);

                        listJY.Add(thisController);

                    }
                }

                // Sorts by ascending distance, so the nearest disciples come first and take the
                // fight slots.
                listPT.Sort((DiscipleController x, DiscipleController y) => x.m_FSM.juliStrongHold.CompareTo(y.m_FSM.juliStrongHold));

                listJY.Sort((DiscipleController x, DiscipleController y) => x.m_FSM.juliStrongHold.CompareTo(y.m_FSM.juliStrongHold));

                {
                    for (int i = 0; i < listPT.Count; i++)
                    {
                        DiscipleController thisController = listPT[i];

                        ManagerBase<GameManager>.instance.PauseAction(thisController.m_FSM.camp);

                        thisController.speed = 3;

                        // With countPT 2 and sorted distances 1, 3, 4, 7 and 9, the two nearest
                        // fight and the other three cheer.
                        if (i < countPT)
                        {
                            thisController.m_FSM.enum_FightOrWork = Enum_FightOrWork.fight;
                        }
                        else
                        {
                            thisController.m_FSM.enum_FightOrWork = Enum_FightOrWork.cheer;
                        }
                        // Runs after enum_FightOrWork is set, so it sees the new role.
                        thisController.m_FSM.UpdateATKandHP();
                        Debug.Log(string.Format("PT弟子ID:<color=#ff0000>{0}</color>,atk:<color=#ff0000>{1}</color>,hp:<color=#ff0000>{2}</color>", thisController.m_FSM.config.ID, thisController.m_FSM.atkVal, thisController.m_FSM.hp));

                    }

                    for (int i = 0; i < listJY.Count; i++)
                    {
                        DiscipleController thisController = listJY[i];

                        //英雄不允許暫停
                        if (thisController.ccType != Enum_CCType.hero)
                        {
                            ManagerBase<GameManager>.instance.PauseAction(thisController.m_FSM.camp);
                        }

                        thisController.speed = 3;

                        if (i < countJY)
                        {
                            thisController.m_FSM.enum_FightOrWork = Enum_FightOrWork.fight;
                        }
                        else
                        {
                            thisController.m_FSM.enum_FightOrWork = Enum_FightOrWork.cheer;
                        }
                        // Only listJY disciples are sent to Idle here; listPT disciples keep their
                        // current state.
                        thisController.m_FSM.ChangeState(Enum_StateID.Idle);
                        thisController.m_FSM.UpdateATKandHP();
                        Debug.Log(string.Format("JY弟子ID:<color=#ff0000>{0}</color>,atk:<color=#ff0000>{1}</color>,hp:<color=#ff0000>{2}</color>", thisController.m_FSM.config.ID, thisController.m_FSM.atkVal, thisController.m_FSM.hp));
                    }
                }


                Debug.Log("创建敌方弟子:" + buildID);
                // After the assignment the steps run in this order: spawn the enemies, close this
                // panel, rebuild navigation, set the fire flag, then start the one-minute
                // protection coroutine under its enum name.
                ManagerBase<GameManager>.instance.CreateEnemy(buildID);

                ManagerBase<UIManager>.instance.CloseUI(this);

                ManagerBase<GameManager>.instance.RefreshGenerateNav();

                GameData.isFire = true;
                ManagerBase<CoroutineManager>.instance.StartCor(Enum_Coroutine.OneMinuteProtect.ToString(), ManagerBase<GameManager>.instance.OneMinuteProtect());

            });
            panel.btn_close.onClick.AddListener(() =>
            {
                ManagerBase<UIManager>.instance.CloseUI(this);
            });
            panel.btn_close_all.onClick.AddListener(() =>
            {
                ManagerBase<UIManager>.instance.CloseUI(this);
            });
        }

        public override void SetInfo(object[] objs = null, Action<object[]> callBack = null)
        {
            base.SetInfo(objs, callBack);
            // objs must not be null; an empty array leaves buildID as it was.
            if (objs.Length > 0)
            {
                buildID = (int)objs[0];

            }
        }

        private void RefreshPanel()
        {
            if (buildID == 0)
            {
                return;
            }
            Stronghold_Config config = ManagerBase<XmlManager>.instance.GetConfigData<Stronghold_Config>(buildID);
            Debug.Log("buildID: " + buildID);
            string bldimg = config.imageLv1.Split(',')[0];
            float zhanli = config.battleValue;
            Debug.Log("敌方战力计算: " + config.battleValue);
            // attackRequire holds strongholds and coins separated by a comma: "3,500" gives zljd 3
            // and zlfy 500.
            string[] needs = config.attackRequire.Split(',');
            zljd = needs[0].ToInt32();
            zlfy = needs[1].ToInt32();
            string fashu = config.enemyMagic;
            // Computes the player's power, which is shown beside the enemy's.
            long myzhanli = ManagerBase<RoleManager>.instance.role.roleOperateData.ComputeRoleZhanLi();
            panel.text_name.text = config.name;
            panel.text_describee.text = config.enemyBuildingDescribe;
            ManagerBase<SpriteManager>.instance.SetImgSprite(panel.img_building, Enum_Altas.altas_List.ToString(), config.enemyImg);
            Debug.LogFormat("altas_Building: {0},bldimg: {1}",Enum_Altas.altas_Building.ToString(), bldimg);
            panel.text_enemyzhanli.text = zhanli.ToString();
            panel.text_needcoin.text = zlfy.ToString();
            panel.text_enemyfashu.text = fashu;
            panel.text_rolezhanli.text = myzhanli.ToString();
        }
    }
}
