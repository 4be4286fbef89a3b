/*
 * List entry for one stronghold battle, shown in one of three modes chosen by state: attack, claim
 * reward, or done. Attacking closes the battle panel and sorts ordinary and elite disciples, plus
 * ranked heroes, by distance to the stronghold entrance. The closest fill the configured fight
 * slots and the rest cheer; then it spawns the enemy and starts the fight. Claiming marks the
 * battle as state 2 in the stronghold's operate data, adds the reward and raises an event for the
 * panel. The caller must set state before calling Create.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class ItemBattleUI : MonoBehaviour
    {
        private Text name;
        private Text value;

        private Button actBtn;
        private Button getBtn;

        private Image doneImg;

        //奖励名称和数量
        private Image propImg;

        private Text propDes;

        private Transform props;

        /// <summary>
        /// Set by Create; both button handlers read the stronghold, battle ID and reward from it.
        /// </summary>
        public Fuben_Config cfg;

        /// <summary>
        /// 0:进攻
        /// 1:领取
        /// 2:已完成
        /// </summary>
        public int state = 0;

        /// <summary>
        /// Binds the child widgets by path and sets their visibility from state. Only the button
        /// matching the current mode gets a listener.
        /// </summary>
        public void Create(Fuben_Config cfg)
        {
            // Drops listeners left on buttons from an earlier Create, so calling Create again does
            // not stack handlers; on the first call both buttons are still null and nothing
            // happens.
            clear();
            this.cfg = cfg;
            name = transform.Find("panel/name").GetComponent<Text>();
            name.text = cfg.enemyName;
            value = transform.Find("panel/value").GetComponent<Text>();
            value.text = String.Format("战力值：{0}", cfg.zhanli.ToString());
            actBtn = transform.Find("panel/actBtn").GetComponent<Button>();
            getBtn = transform.Find("panel/getBtn").GetComponent<Button>();
            doneImg = transform.Find("panel/doneImg").GetComponent<Image>();

            props = transform.Find("panel/props");
            propImg = transform.Find("panel/props/propImg").GetComponent<Image>();
            propDes = transform.Find("panel/props/propText").GetComponent<Text>();

            // A state outside 0 to 2 leaves every widget's visibility unchanged.
            if (state == 0)
            {
                actBtn.onClick.AddListener(ActBtn);
                actBtn.gameObject.SetActive(true);
                getBtn.gameObject.SetActive(false);
                doneImg.gameObject.SetActive(false);

                props.gameObject.SetActive(false);
                value.gameObject.SetActive(true);
            }
            else if (state == 1)
            {
                actBtn.gameObject.SetActive(false);
                doneImg.gameObject.SetActive(false);
                getBtn.gameObject.SetActive(true);
                getBtn.onClick.AddListener(GetBtn);

                props.gameObject.SetActive(true);
                value.gameObject.SetActive(false);
                // In the claim and done modes, the power text is replaced by the reward icon and a
                // label such as "name X50" for a reward of 50.
                propImg.sprite = ManagerBase<PropManager>.instance.GetPropSprite(cfg.rewardType);
                propDes.text = String.Format("{0} X{1}", ManagerBase<PropManager>.instance.GetPropName(cfg.rewardType), cfg.reward);
            }
            else if (state == 2)
            {
                actBtn.gameObject.SetActive(false);
                doneImg.gameObject.SetActive(true);
                getBtn.gameObject.SetActive(false);
                props.gameObject.SetActive(true);
                value.gameObject.SetActive(false);
                propImg.sprite = ManagerBase<PropManager>.instance.GetPropSprite(cfg.rewardType);
                propDes.text = String.Format("{0} X{1}", ManagerBase<PropManager>.instance.GetPropName(cfg.rewardType), cfg.reward);
            }
        }

        /// <summary>
        /// Records the battle as done and pays out. The entry for the stronghold must already exist
        /// in dictBulidingID_Operate, and the battle's own entry is updated only if its key is
        /// present.
        /// </summary>
        private void GetBtn()
        {
            OperateBuildingItem item = ManagerBase<RoleManager>.instance.role.roleOperateData.dictBulidingID_Operate[cfg.strongholdId.ToString()];
            if (item != null && item.buildingActDic != null && item.buildingActDic.ContainsKey(cfg.ID.ToString()))
            {
                // 2 is the same code that state uses for done.
                item.buildingActDic[cfg.ID.ToString()] = 2;
            }
            // The reward is added even when no matching battle entry was found.
            ManagerBase<PropManager>.instance.Add(cfg.rewardType, cfg.reward);

            actBtn.gameObject.SetActive(false);
            doneImg.gameObject.SetActive(true);
            getBtn.gameObject.SetActive(false);
            // Only the buttons and done mark change here; the reward display stays as it was.
            ManagerBase<EventManager>.instance.DoEvent("UIContinuousBattlePanelCtrlAddItem");

        }
        /// <summary>
        /// Starts the fight. Each fighter is brought to full HP, its distance to the stronghold
        /// entrance is stored, and it goes into the ordinary list (diziType 0) or the elite list.
        /// </summary>
        private void ActBtn()
        {
            Debug.Log("+++ 点击进攻");
            ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIContinuousBattlePanel).CloseUI();
            Debug.Log("根据据点规则检测对应数量弟子参战");
            // The stronghold's key must exist in the dictionary; the null check only returns early
            // for a stored null.
            OperateBuildingItem item = ManagerBase<RoleManager>.instance.role.roleOperateData.dictBulidingID_Operate[cfg.strongholdId.ToString()];
            if (item == null)
            {
                return;
            }
            // Records which battle is being fought at this stronghold.
            item.buildingActID = cfg.ID;
            Stronghold_Config sCfg = ManagerBase<XmlManager>.instance.GetConfigData<Stronghold_Config>(cfg.strongholdId);
            // Fight slot counts for ordinary (PT) and elite (JY) disciples; everyone beyond them
            // cheers.
            int pt = sCfg.fightNumPT;
            int jy = sCfg.fightNumJY;
            List<DiscipleController> ptGoList = new List<DiscipleController>();
            List<DiscipleController> jyGoList = new List<DiscipleController>();
            DiscipleController discipleController = null;
            // Entrance position used as the distance reference for picking fighters.
            Vector2 pos = StringUtils.ParsePos(sCfg.entrancePos);
            //准备 应战
            foreach (var transport in ManagerBase<GameManager>.instance._transportAis)
            {
                for (int i = 0, count = transport.Value.DiscipleControllers.Count; i < count; i++)
                {
                    discipleController = transport.Value.DiscipleControllers[i];
                    discipleController.m_FSM.SetFullHP();
                    if (discipleController.m_FSM.config.diziType == 0)
                    {
                        discipleController.m_FSM.juliStrongHold = discipleController.m_FSM.GetDistance(discipleController.m_FSM.OwnerGo.transform.position, pos);
                        ptGoList.Add(discipleController);
                    }
                    else
                    {
                        discipleController.m_FSM.juliStrongHold = discipleController.m_FSM.GetDistance(discipleController.m_FSM.OwnerGo.transform.position, pos);
                        jyGoList.Add(discipleController);
                    }
                }
            }
            // Ranked heroes always compete for the elite slots.
            foreach (var rankHero in ManagerBase<GameManager>.instance._rankHeroControllers)
            {
                discipleController = rankHero.Value;
                discipleController.m_FSM.SetFullHP();
                discipleController.m_FSM.juliStrongHold = discipleController.m_FSM.GetDistance(discipleController.m_FSM.OwnerGo.transform.position, pos);
                jyGoList.Add(discipleController);
            }
            //离据点近的优先
            ptGoList.Sort((x, y) => { return x.m_FSM.juliStrongHold.CompareTo(y.m_FSM.juliStrongHold); });
            // Sorting is ascending by distance, so the nearest come first. For example, with
            // fightNumJY 2 and elites at distances 5, 1 and 3, the ones at 1 and 3 fight and the
            // one at 5 cheers.
            jyGoList.Sort((x, y) => { return x.m_FSM.juliStrongHold.CompareTo(y.m_FSM.juliStrongHold); });
            for (int i = 0; i < ptGoList.Count; i++)
            {
                discipleController = ptGoList[i];
                // Pauses the action of each ordinary disciple's camp and sets its speed to 3
                // before assigning its role.
                ManagerBase<GameManager>.instance.PauseAction(discipleController.m_FSM.camp);
                discipleController.speed = 3;
                // A pt of 0 or less makes every ordinary disciple cheer.
                if (i < pt)
                {
                    discipleController.m_FSM.enum_FightOrWork = Enum_FightOrWork.fight;
                }
                else
                {
                    discipleController.m_FSM.enum_FightOrWork = Enum_FightOrWork.cheer;
                }
                discipleController.m_FSM.UpdateATKandHP();
                Debug.Log(String.Format("PT弟子ID:<color=#ff0000>{0}</color>,atk:<color=#ff0000>{1}</color>,hp:<color=#ff0000>{2}</color>", discipleController.m_FSM.config.ID, discipleController.m_FSM.atkVal, discipleController.m_FSM.hp));
            }
            for (int i = 0; i < jyGoList.Count; i++)
            {
                discipleController = jyGoList[i];
                // Heroes skip the camp pause; every other elite disciple pauses its camp, as
                // ordinary ones do.
                if (discipleController.ccType != Enum_CCType.hero)
                {
                    ManagerBase<GameManager>.instance.PauseAction(discipleController.m_FSM.camp);
                }
                discipleController.speed = 3;
                if (i < jy)
                {
                    discipleController.m_FSM.enum_FightOrWork = Enum_FightOrWork.fight;
                }
                else
                {
                    discipleController.m_FSM.enum_FightOrWork = Enum_FightOrWork.cheer;
                }
                // Only the elite list is reset to Idle before its attack and HP values are
                // recomputed.
                discipleController.m_FSM.ChangeState(Enum_StateID.Idle);
                //更新英雄战力值数据
                discipleController.m_FSM.UpdateATKandHP();
                Debug.Log(String.Format("JY弟子ID:<color=#ff0000>{0}</color>,atk:<color=#ff0000>{1}</color>,hp:<color=#ff0000>{2}</color>", discipleController.m_FSM.config.ID, discipleController.m_FSM.atkVal, discipleController.m_FSM.hp));
            }
            //创建敌人
            ManagerBase<GameManager>.instance.CreateEnemy(cfg.enemyAttr, cfg.strongholdId);
            // Runs after the enemy is created, so the regenerated navigation covers it.
            ManagerBase<GameManager>.instance.RefreshGenerateNav();
            // Sets the global fighting flag before the protection coroutine starts.
            GameData.isFire = true;
            // Keyed by the enum's name, so the coroutine can be found later under that name.
            ManagerBase<CoroutineManager>.instance.StartCor(Enum_Coroutine.OneMinuteProtect.ToString(), ManagerBase<GameManager>.instance.OneMinuteProtect());
        }

        /// <summary>
        /// Safe to call before Create, since both buttons are checked for null first.
        /// </summary>
        public void clear()
        {
            if (actBtn != null)
            {
                actBtn.onClick.RemoveAllListeners();
            }
            if (getBtn != null)
            {
                getBtn.onClick.RemoveAllListeners();
            }
        }

    }
}
