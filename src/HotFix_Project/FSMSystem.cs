/*
 * Drives one Unity character. It keeps a map of state objects and, on each Update, calls the
 * current state's Action and then its Check. It also holds the character's combat numbers, which
 * InitConfig and the Calculate methods derive from config tables, the player's building power and
 * owned rank-list characters. Target searches and the end-of-battle flow read and rewrite the
 * collections held by GameManager: _transportAis, _rankHeroControllers and
 * _deathDiscipleControllers. Animation, skin, pooled-effect and health-bar calls all go through
 * characterController.skeletonAnimation and OwnerGo. characterController must be assigned before
 * InitConfig or any animation, effect or search call, and states must be registered with AddState
 * before ChangeState can reach them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;

namespace HotFix_Project
{
    /// <summary>
    /// One instance per character. States are swapped by id. The remaining members give those
    /// states stats, searches, animation, effects and battle-end handling.
    /// </summary>
    public class FSMSystem
    {        
        public float juliStrongHold = 0.3f;

        /// <summary>
        /// Selects the mode of the character. InitConfig sets fight for enemies and work for
        /// everyone else. CheckAtkRange and CheckWarnRange only return characters in fight mode,
        /// and each skin method only acts in its matching mode.
        /// </summary>
        public Enum_FightOrWork enum_FightOrWork = Enum_FightOrWork.fight;
       
        /// <summary>
        /// Registered states keyed by id. AddState refuses a duplicate id, and ChangeState does
        /// nothing for an id that is not in this map.
        /// </summary>
        public Dictionary<Enum_StateID, FSMState> m_StateMap = new Dictionary<Enum_StateID, FSMState>();


        public Enum_CCType enum_CCType;

        //移动目标点
        public Vector2 v2Aim;
        /// <summary>
        /// Current target. When it is non-null, ATKEffect tweens attack effects toward its position
        /// and times their recycling by the distance to it.
        /// </summary>
        public DiscipleController ccAim;

        //角色属性
        public Attribute_Config config = null;
        /// <summary>
        /// For disciples, InitConfig copies this from strongID. DelayBattleEnd uses it as the key
        /// into _transportAis when re-adding revived disciples, and also as the building id it
        /// passes to GameManager, StrongholdManager and the role's building dictionary.
        /// </summary>
        public int camp = 0;
        /// <summary>
        /// Decides which side's lists the searches walk and which branch of the stat, victory and
        /// battle-end code runs. Non-disciple characters get false in InitConfig.
        /// </summary>
        public bool isEnemy = true;
        public bool isHero = false;
        public int bornBuild;

        //角色动作group
        public string defaultAnimStr
        {
            // Write-only. It only switches the looping track-0 animation while the character is in
            // the Idle state, has a skeleton, and is not already playing that name. Empty or "0"
            // values are ignored. Any exception thrown by SetAnimation is caught and logged in
            // red, so the previous animation keeps playing.
            set
            {
                if (CurrentStateID == Enum_StateID.Idle)
                {
                    if (characterController.skeletonAnimation != null && characterController.skeletonAnimation.AnimationName != value)
                    {
                        if (string.IsNullOrEmpty(value) || value == "0")
                        {
                            return;
                        }
                        try
                        {
                            characterController.skeletonAnimation.state.SetAnimation(0, value, true);
                        }
                        catch (Exception)
                        {
                            Debuger.Log(this, Color.red, "无此动作:{0}", value);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// These four defaults stand only until InitConfig. It picks defaultAnim from the post
        /// table (or Stand), and picks the other three at random from comma lists in the attribute
        /// config.
        /// </summary>
        public Enum_anim defaultAnim = Enum_anim.Stand;
        public Enum_anim atkAnim = Enum_anim.none;
        public Enum_anim victoryAnim = Enum_anim.WuHui;
        public Enum_anim deathAnim = Enum_anim.Pose;

        //基础属性
        public int hp = 100;
        public Enum_AttackType atkType = 0;
        public float atkRange = 100f;
        public int atkVal = 20;
        public float atkSpeed = 1f;

        public float patrolSpeed = 100f;
        public float moveSpeed = 100f;
        public float patrolRange = 100f;
        public float warnRange = 100f;

        public GameDynamicPlayer characterController;
        public bool isIncludeEnd = false;//是否包含搜索的最后一个节点

        //默认方向
        public Vector3 defaultDirection;

        private int crtBldID = 0;
        private Enum_OperateType selectedType = 0;
        private OperateBuildingItem crtBldData = null;

        /// <summary>
        /// Set by SetDamage on every hit that leaves hp at or below zero, so a later hit on a dead
        /// character overwrites it.
        /// </summary>
        public DiscipleController killMeCC;

        /// <summary>
        /// OwnerGo is get-only and is assigned only here. The effect, distance and health-bar
        /// methods depend on the GameObject passed in.
        /// </summary>
        public FSMSystem(GameObject ownerGo)
        {
            OwnerGo = ownerGo;          
        }

        /// <summary>
        /// Reads characterController, so it must be assigned first. Order matters inside: isEnemy
        /// and config are set before CalculateHP, CalculateAtk and CalculateSpeed, because those
        /// branch on both. Moving the stat lines earlier would compute them with the default
        /// isEnemy of true.
        /// </summary>
        public void InitConfig(Attribute_Config _config)
        {            
            config = _config;

            if (characterController is DiscipleController)
            {
                // Disciple id 0 and heroes face forward with the Stand animation. Other disciples
                // read a post row, which supplies a random pose from its comma-separated action
                // list and a Y rotation applied both to defaultDirection and to the transform.
                if ((characterController as DiscipleController).discipleID == 0 || (characterController as DiscipleController).ccType == Enum_CCType.hero)
                {
                    defaultAnim = Enum_anim.Stand;
                    defaultDirection = new Vector3(0, 0, 0);
                    characterController.transform.rotation = Quaternion.Euler(0, 0, 0);
                }
                else
                {
                    Post_Config post_Config = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>((characterController as DiscipleController).discipleID);
                    // Enum.Parse throws if the chosen text is not an Enum_anim name, so every
                    // entry in post_Config.action must match an enum member exactly.
                    defaultAnim = (Enum_anim)Enum.Parse(typeof(Enum_anim), GetRandomStr(post_Config.action));
                    defaultDirection = new Vector3(0, post_Config.RotationY, 0);
                    characterController.transform.rotation = Quaternion.Euler(0, post_Config.RotationY, 0);
                }
                // camp and isEnemy are copied only from DiscipleController. Any other controller
                // keeps camp at 0.
                camp = (characterController as DiscipleController).strongID;
                isEnemy = (characterController as DiscipleController).isEnemy;
            }
            else
            {
                isEnemy = false;
            }
            // Each of these three picks one name at random from a comma list, so a list such as
            // "Pose,Jifei" gives each character its own death animation.
            atkAnim = (Enum_anim)Enum.Parse(typeof(Enum_anim), GetRandomStr(config.atkAnim));
            victoryAnim = (Enum_anim)Enum.Parse(typeof(Enum_anim), GetRandomStr(config.victoryAnim));
            deathAnim = (Enum_anim)Enum.Parse(typeof(Enum_anim), GetRandomStr(config.deathAnim));

            moveSpeed = config.moveSpeed;
            patrolSpeed = config.patrolSpeed;

            // Called here with no bonus. UpdateATKandHP later recomputes this value with the
            // post-table bonus for non-enemies.
            hp = CalculateHP();

            atkType = (Enum_AttackType)Enum.Parse(typeof(Enum_AttackType), config.atkType);
            atkType = Enum_AttackType.near;

            atkRange = config.atkRange;

            atkVal = CalculateAtk();
            // With a bonus of 0, CalculateSpeed returns config.atkSpeed unchanged on both
            // branches.
            atkSpeed = CalculateSpeed(0);

           


            patrolRange = config.patrolRange;
            warnRange = config.warnRange;

            // Enemies start ready to fight. Own characters start in work mode until the battle
            // code switches them.
            if (isEnemy)
            {
                enum_FightOrWork = Enum_FightOrWork.fight;
            }
            else
            {
                enum_FightOrWork = Enum_FightOrWork.work;//空闲状态
            }
        }

        /// <summary>
        /// Recomputes attack, HP and attack speed with the single bonus described by the disciple's
        /// post row. For non-enemies it casts characterController to DiscipleController without a
        /// check, so it expects a disciple there. Enemies always get zero bonuses.
        /// </summary>
        public void UpdateATKandHP()
        {           
            int addAtk = 0;
            int addConstitution = 0;
            int addSpeed = 0;
            if (!isEnemy)
            {
                int discipleId = (characterController as DiscipleController).discipleID;
                Post_Config tempPostConfig = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(discipleId);
                if (tempPostConfig != null)
                {
                    // addAttr is read as "key,value" and only the first pair counts. For example
                    // "atkSpeed,20%" strips the percent sign and gives addSpeed 20. A key other
                    // than the three cases leaves all bonuses at 0.
                    string[] addAttrArray = tempPostConfig.addAttr.Split(',');
                    switch (addAttrArray[0])
                    {
                        case "atk":
                            addAtk = int.Parse(addAttrArray[1]);
                            break;
                        case "constitution":
                            addConstitution = int.Parse(addAttrArray[1]);
                            break;
                        case "atkSpeed":
                            addSpeed = int.Parse(addAttrArray[1].Replace("%",""));
                            break;
                    }
                }                
            }
            atkVal = CalculateAtk(addAtk);
            // hp is reset to the full bonused value rather than kept as a fraction, so calling
            // this in mid-fight also heals.
            hp = CalculateHP(addConstitution);
            atkSpeed = CalculateSpeed(addSpeed);
            Debuger.Log(this, Color.yellow, string.Format("攻击力:{0},血量:{1},攻速:{2}", atkVal, hp, atkSpeed));
        }
        /// <summary>
        /// Enemies always use config.atkSpeed. Others scale it by a percentage. For example 1.5
        /// with addSpeed 20 gives 1.5 * (1 + 0.2) = 1.8. The 100.0f keeps the division in floating
        /// point, where 20 / 100 in integers would be 0.
        /// </summary>
        public float CalculateSpeed(int addSpeed)
        {
            //敌方
            if (isEnemy == true)
            {
                return config.atkSpeed;
            }
            return config.atkSpeed * (1 + addSpeed / 100.0f);
        }
        /// <summary>
        /// Enemies and non-disciple characters use the flat config value. Disciples scale their
        /// table attack by building power and by the owned rank-list bonus.
        /// </summary>
        public int CalculateAtk(int addAtk = 0)
        {
            //敌方，或非弟子的角色
            if (isEnemy == true || !(characterController is DiscipleController))
            {
                return config.atkVal;
            }
            Attribute_Config attribute_Config = null;
            //英雄
            if ((characterController as DiscipleController).ccType == Enum_CCType.hero)
            {                
                attribute_Config = ManagerBase<XmlManager>.instance.GetConfigData<Attribute_Config>(
                        ManagerBase<XmlManager>.instance.GetConfigData<RankList_Config>((characterController as DiscipleController).discipleID).attrId
                    );
            }
            else
            {
                attribute_Config = ManagerBase<XmlManager>.instance.GetConfigData<Attribute_Config>((characterController as DiscipleController).attID);            
            }
            if (attribute_Config != null)
            {
                int totalPower = ManagerBase<RoleManager>.instance.role.roleOperateData.buildingsZhanLiSum;
                float powerCo = ManagerBase<XmlManager>.instance.GetConfigData<Const_Config>(3).value;//战力加成系数
                // The formula is (atk + addAtk) * (power + 1000) * (1 + bonus) * coefficient,
                // truncated toward zero. For example atk 10, power 500, bonus 0.2 and coefficient
                // 0.01 gives 10 * 1500 * 1.2 * 0.01 = 180. The +1000 keeps the result non-zero
                // when building power is 0.
                return (int)((float)(attribute_Config.atk + addAtk) 
                    * (float)(totalPower + 1000)         
                    * (1 + GetAtkJCAll())                       
                    * powerCo);                               
            }
            return ManagerBase<RoleManager>.instance.role.roleOperateData.GetDiziHp();
        }
        /// <summary>
        /// Mirrors CalculateAtk, but uses constitution, the HP bonus from GetHPJCAll and
        /// Const_Config row 5 as its coefficient. Enemies and non-disciples get config.hp. When no
        /// attribute row is found, the role's disciple HP is used instead.
        /// </summary>
        public int CalculateHP(int addHp = 0)
        {
            //敌方，或非弟子的角色
            if (isEnemy == true || !(characterController is DiscipleController))
            {
                return config.hp;
            }
            Attribute_Config attribute_Config = null;
            //英雄
            if ((characterController as DiscipleController).ccType == Enum_CCType.hero)
            {
                attribute_Config = ManagerBase<XmlManager>.instance.GetConfigData<Attribute_Config>(
                        ManagerBase<XmlManager>.instance.GetConfigData<RankList_Config>((characterController as DiscipleController).discipleID).attrId
                    );
            }
            else
            {
                attribute_Config = ManagerBase<XmlManager>.instance.GetConfigData<Attribute_Config>((characterController as DiscipleController).attID);            
            }
            if (attribute_Config != null)
            {
                int totalPower = ManagerBase<RoleManager>.instance.role.roleOperateData.buildingsZhanLiSum;
                float powerCo = ManagerBase<XmlManager>.instance.GetConfigData<Const_Config>(5).value;//战力加成系数                
                // For example constitution 20 with addHp 5, power 1000, bonus 0.1 and coefficient
                // 0.02 gives 25 * 2000 * 1.1 * 0.02 = 1100.
                return (int)((float)(attribute_Config.constitution + addHp)
                    * (float)(totalPower + 1000)
                    * (1 + GetHPJCAll())
                    * powerCo);
            }
            return ManagerBase<RoleManager>.instance.role.roleOperateData.GetDiziHp();
        }

        //获取ATK的加成
        private float GetAtkJCAll()
        {
            // Sums attack bonuses from every rank-list character the player owns. It returns 0
            // when the killer dictionary is empty or no owned entry lists type "2".
            float jiacheng = 0;

            Dictionary<string, KillerDataItem>.ValueCollection values = ManagerBase<RoleManager>.instance.role.killerListData.dictID_KillerData.Values;

            if (values.Count > 0)
            {
                foreach (var value in values)
                {
                    int ID = value.ID;
                    if (KillerListController.instance.IsHaveKiller(ID) == true)
                    {
                        RankList_Config confData = ManagerBase<XmlManager>.instance.GetConfigData<RankList_Config>(ID);
                        int atk = confData.atk;
                        int hp = confData.hp;
                        string type = confData.addRatioType;
                        string num = confData.addRatio;

                        // addRatioType and addRatio are parallel comma lists, and rows whose
                        // counts differ are logged and skipped. The attack value is read from the
                        // fixed index 1, whatever position "2" holds in the type list. For example
                        // types "1,2,3" with ratios "0.1,0.2,0.3" add 0.2 here.
                        string[] types = type.Split(',');
                        string[] nums = num.Split(',');
                        //攻击力和血量加成情况处理
                        if (types.Length == nums.Length)
                        {
                            if (types.ToList().Contains("2"))
                            {
                                jiacheng += float.Parse(nums[1]);
                            }
                        }
                        else
                        {
                            Debug.LogError("+++ RankList配置表的侠客加成系数类型，和侠客加成系数有问题，类型和数值个数不对");
                        }
                    }
                }
            }
            return jiacheng;
        }

        private float GetHPJCAll()
        {
            // Same walk as GetAtkJCAll, but it matches type "3". The HP bonus of every owned
            // character is summed and added to 1 in CalculateHP.
            float jiacheng = 0;

            Dictionary<string, KillerDataItem>.ValueCollection values = ManagerBase<RoleManager>.instance.role.killerListData.dictID_KillerData.Values;

            if (values.Count > 0)
            {
                foreach (var value in values)
                {
                    int ID = value.ID;
                    if (KillerListController.instance.IsHaveKiller(ID) == true)
                    {
                        RankList_Config confData = ManagerBase<XmlManager>.instance.GetConfigData<RankList_Config>(ID);
                        int atk = confData.atk;
                        int hp = confData.hp;
                        string type = confData.addRatioType;
                        string num = confData.addRatio;

                        string[] types = type.Split(',');
                        // The HP bonus always comes from index 2 of addRatio. With "1,2,3" and
                        // "0.1,0.2,0.3" this adds 0.3.
                        string[] nums = num.Split(',');
                        //攻击力和血量加成情况处理
                        if (types.Length == nums.Length)
                        {
                            if (types.ToList().Contains("3"))
                            {
                                jiacheng += float.Parse(nums[2]);
                            }
                        }
                        else
                        {
                            Debug.LogError("+++ RankList配置表的侠客加成系数类型，和侠客加成系数有问题，类型和数值个数不对");
                        }
                    }
                }
            }
            return jiacheng;
        }

        /// <summary>
        /// Picks one entry from a comma-separated list with equal chance. The int overload of
        /// Random.Range excludes its upper bound, so the index runs from 0 to Length - 1. A value
        /// with no comma comes back unchanged.
        /// </summary>
        private string GetRandomStr(string _str)
        {
            string[] strArr = _str.Split(',');
            int index = UnityEngine.Random.Range(0, strArr.Length);
            return strArr[index];
        }

        /// <summary>
        /// 设置满血
        /// </summary>
        public void SetFullHP()
        {
            // Passes no constitution bonus, so this gives the unbonused maximum rather than the
            // value set by UpdateATKandHP.
            hp = CalculateHP();
        }

        /// <summary>
        /// Uses the enum member name as the animation name. Skipping the call when that name is
        /// already playing keeps repeated calls, for example every frame from a state, from
        /// restarting the animation. If SetAnimation throws, the error is logged and Stand is
        /// played with the same loop flag.
        /// </summary>
        public void PlayAnim(Enum_anim _anim, bool _loop = true)
        {
            if (characterController.skeletonAnimation.AnimationName != _anim.ToString())
            {               
                try
                {
                    characterController.skeletonAnimation.state.SetAnimation(0, _anim.ToString(), _loop);
                }
                catch
                {
                    Debug.LogError(characterController.transform.name + ":动作没有智能播放默认:" + _anim.ToString());
                    characterController.skeletonAnimation.state.SetAnimation(0, Enum_anim.Stand.ToString(), _loop);
                }
            }
        }

        /// <summary>
        /// String version of the overload above, with the same skip-if-playing rule and fallback to
        /// Stand. It lets callers pass names that are not Enum_anim members.
        /// </summary>
        public void PlayAnim(string _anim, bool _loop = true)
        {
            if (characterController.skeletonAnimation.AnimationName != _anim.ToString())
            {               
                try
                {
                    characterController.skeletonAnimation.state.SetAnimation(0, _anim.ToString(), _loop);
                }
                catch
                {
                    Debug.LogError(characterController.transform.name + ":动作没有智能播放默认:" + _anim.ToString());
                    characterController.skeletonAnimation.state.SetAnimation(0, Enum_anim.Stand.ToString(), _loop);
                }
            }
        }

        /// <summary>
        /// Only swaps the skin in work mode, when a config exists and the skin differs. Setting
        /// initialSkinName alone does not change the visible skin, so Initialize(true) rebuilds the
        /// skeleton with it. Exceptions are swallowed. The health bar is hidden on every call,
        /// whatever the mode.
        /// </summary>
        public void ChangeNormalSkin()
        {
            if (enum_FightOrWork == Enum_FightOrWork.work)
            {
                if (config != null && characterController.skeletonAnimation.initialSkinName != config.skinNormal)
                {
                    try
                    {
                        characterController.skeletonAnimation.initialSkinName = config.skinNormal;
                        characterController.skeletonAnimation.Initialize(true);
                    }
                    catch
                    {
                    }
                }
            }
            CloseBloodUI();
        }

        /// <summary>
        /// Fight-mode counterpart of ChangeNormalSkin, using skinFight. It leaves the health bar
        /// alone.
        /// </summary>
        public void ChangeFightSkin()
        {
            if (enum_FightOrWork == Enum_FightOrWork.fight)
            {
                if (config != null && characterController.skeletonAnimation.initialSkinName != config.skinFight)
                {
                    try
                    {
                        characterController.skeletonAnimation.initialSkinName = config.skinFight;
                        characterController.skeletonAnimation.Initialize(true);
                    }
                    catch
                    {
                    }
                }
            }
        }
        /// <summary>
        /// 检查是否在范围内
        /// </summary>
        /// <param name="_v3Aim"></param>
        /// <returns></returns>
        public bool CheckInAtkRange(Vector3 _v3Aim)
        {
            // Distance is measured in the XY plane only, and a point exactly at atkRange counts as
            // in range.
            if (GetDistance(OwnerGo.transform.position, _v3Aim) <= atkRange)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns the first fighting opponent found within atkRange, not the nearest, in the
        /// enumeration order of _transportAis and its lists. Enemies search each TransportAI's
        /// disciples and then the rank heroes. Own characters search only EnemyControllers. Returns
        /// null when nothing is close enough.
        /// </summary>
        public DiscipleController CheckAtkRange()
        {
            DiscipleController tempcc = null;
            foreach (KeyValuePair<int, TransportAI> transportAIPair in ManagerBase<GameManager>.instance._transportAis)
            {
                if (isEnemy)
                {
                    //遍历己方
                    int count = transportAIPair.Value.DiscipleControllers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        tempcc = transportAIPair.Value.DiscipleControllers[i];
                        if (tempcc.m_FSM.enum_FightOrWork == Enum_FightOrWork.fight)
                        {
                            if (atkRange >= GetDistance(characterController.transform.position, tempcc.transform.position))
                            {
                                return tempcc;
                            }
                        }
                    }
                }
                else
                {
                    //遍历敌方
                    int count = transportAIPair.Value.EnemyControllers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        tempcc = transportAIPair.Value.EnemyControllers[i];
                        if (tempcc.m_FSM.enum_FightOrWork == Enum_FightOrWork.fight)
                        {
                            if (atkRange >= GetDistance(characterController.transform.position, tempcc.transform.position))
                            {
                                return tempcc;
                            }
                        }
                    }
                }
            }
            //遍历英雄
            if (isEnemy)
            {
                foreach (KeyValuePair<int, DiscipleController> transportAIPair in ManagerBase<GameManager>.instance._rankHeroControllers)
                {
                    DiscipleController discipleController = transportAIPair.Value;
                    if (discipleController.m_FSM.enum_FightOrWork == Enum_FightOrWork.fight)
                    {
                        if (atkRange >= GetDistance(characterController.transform.position, discipleController.transform.position))
                        {
                            return discipleController;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Same search as CheckAtkRange with warnRange as the limit. This lets a state notice a
        /// target before it is close enough to attack.
        /// </summary>
        public DiscipleController CheckWarnRange()
        {
            DiscipleController tempcc = null;
            foreach (KeyValuePair<int, TransportAI> transportAIPair in ManagerBase<GameManager>.instance._transportAis)
            {
                if (isEnemy)
                {
                    //遍历己方
                    int count = transportAIPair.Value.DiscipleControllers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        tempcc = transportAIPair.Value.DiscipleControllers[i];
                        if (tempcc.m_FSM.enum_FightOrWork == Enum_FightOrWork.fight)
                        {
                            if (warnRange >= GetDistance(characterController.transform.position, tempcc.transform.position))
                            {
                                return tempcc;
                            }
                        }
                    }
                }
                else
                {
                    //遍历敌方
                    int count = transportAIPair.Value.EnemyControllers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        tempcc = transportAIPair.Value.EnemyControllers[i];
                        if (tempcc.m_FSM.enum_FightOrWork == Enum_FightOrWork.fight)
                        {
                            if (warnRange >= GetDistance(characterController.transform.position, tempcc.transform.position))
                            {
                                return tempcc;
                            }
                        }
                    }
                }
            }

            //遍历英雄
            if (isEnemy)
            {
                foreach (KeyValuePair<int, DiscipleController> transportAIPair in ManagerBase<GameManager>.instance._rankHeroControllers)
                {
                    DiscipleController discipleController = transportAIPair.Value;
                    if (discipleController.m_FSM.enum_FightOrWork == Enum_FightOrWork.fight)
                    {
                        if (warnRange >= GetDistance(characterController.transform.position, discipleController.transform.position))
                        {
                            return discipleController;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// True when another character on the same side, in the Attack state, stands within 0.3
        /// units of this one. The self check compares against the cast controller, so for a
        /// non-disciple controller the cast is null and no list entry is skipped.
        /// </summary>
        public bool CheckRangeHaveFriend()
        {
            if (isEnemy)
            {
                DiscipleController tempcc = null;
                foreach (KeyValuePair<int, TransportAI> transportAIPair in ManagerBase<GameManager>.instance._transportAis)
                {
                    //遍历敌方
                    int count = transportAIPair.Value.EnemyControllers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        tempcc = transportAIPair.Value.EnemyControllers[i];
                        if (tempcc != (characterController as DiscipleController))
                        {
                            if (tempcc.m_FSM.CurrentStateID == Enum_StateID.Attack)
                            {
                                if (GetDistance(OwnerGo.transform.position, tempcc.transform.position) <= 0.3f)
                                {
                                    return true;
                                }
                            }
                        }

                    }
                }
            }
            else
            {
                DiscipleController tempcc = null;
                foreach (KeyValuePair<int, TransportAI> transportAIPair in ManagerBase<GameManager>.instance._transportAis)
                {
                    //遍历己方
                    int count = transportAIPair.Value.DiscipleControllers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        tempcc = transportAIPair.Value.DiscipleControllers[i];
                        if (tempcc != (characterController as DiscipleController))
                        {
                            if (tempcc.m_FSM.CurrentStateID == Enum_StateID.Attack)
                            {
                                if (GetDistance(OwnerGo.transform.position, tempcc.transform.position) <= 0.3f)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 获取指定范围内坐标
        /// </summary>
        /// <param name="_v3B">中心</param>
        /// <returns></returns>
        public Vector3 GetRangePos(Vector3 _v3A, Vector3 _v3B)
        {
            // Returns a walkable point 1 unit from _v3B, in the direction of _v3A, turned by a
            // random whole number of degrees from -30 to 29. After 10 failed tries it gives up and
            // returns _v3B itself. Z is always 0.
            int tries = 0;
            bool searching = true;
            float x = 0, y = 0;
            //随机找角度只要找到方向就行
            float tempAngle = GetAngle(_v3B, _v3A);
            float _centerY = 0;
            //半径
            float _radius = 1;

            Vector3 tempV3 = new Vector3();
            while (searching)
            {
                float _centerX = _v3B.x;
                _centerY = _v3B.y;

                // GetAngle measures clockwise from +Y, which is why X uses Sin and Y uses Cos. For
                // example, with _v3A directly right of _v3B the angle is 90 and, before the random
                // turn, the point lands at (_v3B.x + 1, _v3B.y).
                float angle = GetAngle(_v3B, _v3A);

                angle = angle + UnityEngine.Random.Range(-30, 30);

                x = _centerX + _radius * Mathf.Sin(angle * 3.14f / 180);

                y = _centerY + _radius * Mathf.Cos(angle * 3.14f / 180);
                tempV3 = new Vector3(x, y, 0);

                //检查该点：如果有障碍，或过渡点，则无需前进
                if (AstarPath.active.GetNearest(tempV3).node.Walkable)
                {
                    searching = false;
                    return tempV3;
                }
                tries++;
                if (tries >= 10)
                {
                    searching = false;
                    return _v3B;
                }
            }
            return tempV3;
        }

        /// <summary> 
        /// 计算屏幕上两点间的角度 
        /// </summary> 
        /// <param name="a">第1坐标</param> 
        /// <param name="b">第2坐标</param> 
        /// <returns>两坐标间的夹角</returns> 
        float GetAngle(Vector3 a, Vector3 b)
        {
            // Returns the bearing of b seen from a, in degrees clockwise from +Y, in the range
            // (-180, 180]. The t offsets move the arctangent, which only covers -90 to 90, into
            // the right half-plane. For example a difference of (1, -1) gives atan(-1) = -45, plus
            // 180 = 135. A difference of (0, 2) falls through every branch and gives 0.
            b.x -= a.x;
            b.y -= a.y;

            //中间量，用于调整角度值
            float t = 0;

            //两个X，Y都为0时，夹角为0
            if (b.x == 0 && b.y == 0)
            {
                return 0;
            }
            //X为正，Y为正时
            else if (b.x > 0 && b.y > 0)
            {
                t = 0;
            }
            //X为正，Y为0时
            else if (b.x > 0 && b.y == 0)
            {
                return 90;
            }
            //X为正，Y为负时
            else if (b.x > 0 && b.y < 0)
            {
                t = 180;
            }
            //X为0，Y为负时
            else if (b.x == 0 && b.y < 0)
            {
                return 180;
            }
            //X为负，Y为负时
            else if (b.x < 0 && b.y < 0)
            {
                t = -180;
            }
            //X为负，Y为0时
            else if (b.x < 0 && b.y == 0)
            {
                return -90;
            }
            //X为负，Y为正时
            else if (b.x < 0 && b.y > 0)
            {
                t = 0;
            }
            return Mathf.Atan(b.x / b.y) * Mathf.Rad2Deg + t;
        }

        /// <summary>
        /// Planar distance that ignores Z, so depth offsets never affect range checks.
        /// </summary>
        public float GetDistance(Vector3 _v3A, Vector3 _v3B)
        {
            return Mathf.Sqrt((_v3A.x - _v3B.x) * (_v3A.x - _v3B.x) + (_v3A.y - _v3B.y) * (_v3A.y - _v3B.y));
        }
        //变身特效数组
        public void ChangeFightEffect()
        {
            // changeFightEffectInfoArr holds 10 floats per effect: local position xyz, Euler
            // angles xyz, scale xyz, then lifetime. Effect i reads indexes i*10 to i*10+9, so the
            // second effect uses 10 to 19. The effects are children of OwnerGo and follow the
            // character.
            if (config.changeFightEffectArr != null)
            {
                for (int i = 0; i < config.changeFightEffectArr.Length; i++)
                {
                    GameObject effectGo = ManagerBase<PoolManager>.instance.GetGo(config.changeFightEffectArr[i]);
                    effectGo.name = config.changeFightEffectArr[i];
                    effectGo.transform.SetParent(OwnerGo.transform);
                    effectGo.transform.localPosition = new Vector3(config.changeFightEffectInfoArr[i * 10], config.changeFightEffectInfoArr[i * 10 + 1], config.changeFightEffectInfoArr[i * 10 + 2]);
                    effectGo.transform.localEulerAngles = new Vector3(config.changeFightEffectInfoArr[i * 10 + 3], config.changeFightEffectInfoArr[i * 10 + 4], config.changeFightEffectInfoArr[i * 10 + 5]);
                    effectGo.transform.localScale = new Vector3(config.changeFightEffectInfoArr[i * 10 + 6], config.changeFightEffectInfoArr[i * 10 + 7], config.changeFightEffectInfoArr[i * 10 + 8]);
                    effectGo.SetActive(true);
                    // Uses the character's own sorting order, where the attack, hit and death
                    // effects use one higher and draw in front.
                    GameExtra.SetChildrenRendererOrder(effectGo.transform, characterController.skeletonAnimation.GetComponent<MeshRenderer>().sortingOrder);
                    //特效持续时间
                    if (config.changeFightEffectInfoArr[i * 10 + 9] > 0)
                    {
                        ManagerBase<PoolManager>.instance.CollectObject(effectGo, config.changeFightEffectInfoArr[i * 10 + 9]);
                    }
                }
            }
        }

        //攻击特效数组
        public void ATKEffect()
        {
            // Uses the same 10-float layout, but the effects are parented to GameRoot so they do
            // not move with the attacker. They start at the attacker's local position plus the
            // offset.
            if (config.attackEffectArr != null)
            {
                //攻击方特效
                for (int i = 0; i < config.attackEffectArr.Length; i++)
                {
                    GameObject effectGo = ManagerBase<PoolManager>.instance.GetGo(config.attackEffectArr[i]);
                    effectGo.name = config.attackEffectArr[i];
                    effectGo.transform.SetParent(GameRoot.GameRootGo.transform);
                    effectGo.transform.localPosition = OwnerGo.transform.localPosition + new Vector3(config.attackEffectInfoArr[i * 10], config.attackEffectInfoArr[i * 10 + 1], config.attackEffectInfoArr[i * 10 + 2]);
                    effectGo.transform.localEulerAngles = new Vector3(config.attackEffectInfoArr[i * 10 + 3], config.attackEffectInfoArr[i * 10 + 4], config.attackEffectInfoArr[i * 10 + 5]);
                    effectGo.transform.localScale = new Vector3(config.attackEffectInfoArr[i * 10 + 6], config.attackEffectInfoArr[i * 10 + 7], config.attackEffectInfoArr[i * 10 + 8]);
                    effectGo.SetActive(true);
                    GameExtra.SetChildrenRendererOrder(effectGo.transform, characterController.skeletonAnimation.GetComponent<MeshRenderer>().sortingOrder + 1);
                    //特效持续时间
                    if (config.attackEffectInfoArr[i * 10 + 9] > 0)
                    {
                        float more_duration=0;
                        //目标不为空
                        if(ccAim != null)
                        {
                            //设置了延申距离，这个就不管
                            if (config.atkDelayTime>=0)
                            {
                                more_duration = config.atkDelayTime- config.atkAfterTime;

                            }
                            else
                            {
                                more_duration = GetDistance(OwnerGo.transform.position, ccAim.transform.position) / config.bulletSpeed;

                            }
                            // Flies the effect to a point 0.5 above the target's local position
                            // over the same duration used for recycling, so it returns to the pool
                            // as it arrives.
                            effectGo.transform.DOLocalMove(ccAim.transform.localPosition + new Vector3(0, 0.5f, 0), more_duration);  
                        }

                        ManagerBase<PoolManager>.instance.CollectObject(effectGo, more_duration);
                    }
                }
            }
        }
        //打击特效数组
        public void HitEffect()
        {
            // Any exception while spawning hit effects is caught and logged, so one bad config row
            // cannot interrupt the caller's attack handling.
            try
            {
                if (config.hitEffectArr != null)
                {
                    for (int i = 0; i < config.hitEffectArr.Length; i++)
                    {
                        GameObject effectGo = ManagerBase<PoolManager>.instance.GetGo(config.hitEffectArr[i]);
                        effectGo.name = config.hitEffectArr[i];
                        effectGo.transform.SetParent(OwnerGo.transform);
                        // An X value of -999 requests a random spot on the body: X from -0.15 to
                        // 0.15 and Y from 0.75 to 1.05, both inclusive for floats, with Z at 0
                        // from the two-argument constructor.
                        if (config.hitEffectInfoArr[i * 10] == -999)
                        {
                            float rndX = UnityEngine.Random.Range(-0.15f, 0.15f);
                            float rndY = UnityEngine.Random.Range(0.75f, 1.05f);
                            effectGo.transform.localPosition = new Vector3(rndX, rndY);
                        }
                        else
                        {
                            effectGo.transform.localPosition = new Vector3(config.hitEffectInfoArr[i * 10], config.hitEffectInfoArr[i * 10 + 1], config.hitEffectInfoArr[i * 10 + 2]);
                        }
                        effectGo.transform.localEulerAngles = new Vector3(config.hitEffectInfoArr[i * 10 + 3], config.hitEffectInfoArr[i * 10 + 4], config.hitEffectInfoArr[i * 10 + 5]);
                        effectGo.transform.localScale = new Vector3(config.hitEffectInfoArr[i * 10 + 6], config.hitEffectInfoArr[i * 10 + 7], config.hitEffectInfoArr[i * 10 + 8]);
                        effectGo.SetActive(true);
                        GameExtra.SetChildrenRendererOrder(effectGo.transform, characterController.skeletonAnimation.GetComponent<MeshRenderer>().sortingOrder + 1);
                        //特效持续时间
                        if (config.hitEffectInfoArr[i * 10 + 9] > 0)
                        {
                            ManagerBase<PoolManager>.instance.CollectObject(effectGo, config.hitEffectInfoArr[i * 10 + 9]);
                        }
                    }
                }
            }
            catch
            {
                UnityEngine.Debug.Log("HitEffect有异常待查");
            }
        }
        //死亡特效数组
        public void DeathEffect()
        {
            if (config.deathEffectArr != null)
            {
                for (int i = 0; i < config.deathEffectArr.Length; i++)
                {
                    GameObject effectGo = ManagerBase<PoolManager>.instance.GetGo(config.deathEffectArr[i]);
                    effectGo.name = config.deathEffectArr[i];
                    effectGo.transform.SetParent(OwnerGo.transform);

                    // The Jifei death animation gets its effects shifted 2 units along local X.
                    // The other fields come straight from the 10-float layout.
                    if (deathAnim == Enum_anim.Jifei)
                    {
                        effectGo.transform.localPosition = new Vector3(config.deathEffectInfoArr[i * 10] + 2, config.deathEffectInfoArr[i * 10 + 1], config.deathEffectInfoArr[i * 10 + 2]);
                    }
                    else
                    {
                        effectGo.transform.localPosition = new Vector3(config.deathEffectInfoArr[i * 10], config.deathEffectInfoArr[i * 10 + 1], config.deathEffectInfoArr[i * 10 + 2]);
                    }
                    effectGo.transform.localEulerAngles = new Vector3(config.deathEffectInfoArr[i * 10 + 3], config.deathEffectInfoArr[i * 10 + 4], config.deathEffectInfoArr[i * 10 + 5]);
                    effectGo.transform.localScale = new Vector3(config.deathEffectInfoArr[i * 10 + 6], config.deathEffectInfoArr[i * 10 + 7], config.deathEffectInfoArr[i * 10 + 8]);
                    effectGo.SetActive(true);
                    GameExtra.SetChildrenRendererOrder(effectGo.transform, characterController.skeletonAnimation.GetComponent<MeshRenderer>().sortingOrder + 1);
                    //特效持续时间
                    if (config.deathEffectInfoArr[i * 10 + 9] > 0)
                    {
                        ManagerBase<PoolManager>.instance.CollectObject(effectGo, config.deathEffectInfoArr[i * 10 + 9]);
                    }
                }
            }
        }
        /// <summary>
        /// 告诉队友，我胜利了
        /// </summary>
        public void NoticeTeamVictory()
        {
            // Called on one character. It only ends the battle once the opposing check passes. For
            // an enemy that means no TransportAI has any enemies left. For an own character it
            // means no disciple or hero is still in fight mode. Both outcomes start DelayBattleEnd
            // under the key "battleEnd".
            if (isEnemy == true)
            {
                foreach (KeyValuePair<int, TransportAI> transportAIPair in ManagerBase<GameManager>.instance._transportAis)
                {
                    if (transportAIPair.Value.EnemyControllers.Count > 0)
                    {
                        return;
                    }
                }

                foreach (KeyValuePair<int, TransportAI> transportAIPair in ManagerBase<GameManager>.instance._transportAis)
                {
                    int count = transportAIPair.Value.DiscipleControllers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        // Every own disciple and hero is moved to Victory, so each of them must
                        // have a Victory state registered, otherwise ChangeState logs an error.
                        transportAIPair.Value.DiscipleControllers[i].m_FSM.ChangeState(Enum_StateID.Victory);
                    }
                }
                foreach (var discipleController in ManagerBase<GameManager>.instance._rankHeroControllers)
                {
                    discipleController.Value.m_FSM.ChangeState(Enum_StateID.Victory);
                }

                ManagerBase<CoroutineManager>.instance.StartCor("battleEnd", DelayBattleEnd());
            }
            else
            {
                foreach (KeyValuePair<int, TransportAI> transportAIPair in ManagerBase<GameManager>.instance._transportAis)
                {
                    int count = transportAIPair.Value.DiscipleControllers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        if (transportAIPair.Value.DiscipleControllers[i].m_FSM.enum_FightOrWork == Enum_FightOrWork.fight)
                        {
                            return;
                        }
                    }
                }
                foreach (var discipleController in ManagerBase<GameManager>.instance._rankHeroControllers)
                {
                    if (discipleController.Value.m_FSM.enum_FightOrWork == Enum_FightOrWork.fight)
                    {
                        return;
                    }
                }
                //战斗结束
                foreach (KeyValuePair<int, TransportAI> transportAIPair in ManagerBase<GameManager>.instance._transportAis)
                {
                    //遍历敌方
                    for (int i = transportAIPair.Value.EnemyControllers.Count - 1; i >= 0; i--)
                    {
                        // Remaining enemies are frozen in place by disabling movement rather than
                        // removed. DelayBattleEnd destroys them after the defeat panel.
                        transportAIPair.Value.EnemyControllers[i].m_FSM.characterController.aiLerp.canMove = false;
                    }
                }
                ManagerBase<CoroutineManager>.instance.StartCor("battleEnd", DelayBattleEnd());
            }
        }
        /// <summary>
        /// Runs as a coroutine. isEnemy is that of the character that started it, and it picks the
        /// victory or fail panel. The panel stays open for 2 seconds of scaled time and is then
        /// closed before the world is rebuilt.
        /// </summary>
        System.Collections.IEnumerator DelayBattleEnd()
        {
            if (isEnemy == true)
            {
                ManagerBase<UIManager>.instance.ForwardUI(ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIBattleEndPanel), new object[] { Enum_BattleEnd.victory }, null, true);
            }
            else
            {
                ManagerBase<UIManager>.instance.ForwardUI(ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIBattleEndPanel), new object[] { Enum_BattleEnd.fail }, null, true);
            }

            yield return new WaitForSeconds(2f);

            ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIBattleEndPanel).CloseUI();
            if (isEnemy == true)
            {
                DiscipleController discipleController = null;

                // On victory the captured building's camp drives navigation regeneration, the
                // loading bar, decorations and the mask before the dead are revived.
                ManagerBase<GameManager>.instance.GenerateNav(camp);

                Debug.Log("====>camp: " + camp);
                ManagerBase<CirculationLoadingGreenBarManager>.instance.StartGameLockLoadingGreen_bar(camp);

                ManagerBase<GameManager>.instance.CreateInitDecoration(camp);
                ManagerBase<GameManager>.instance.CreateMask();

                // Revives every dead own character at its birth point. Heroes go back into
                // _rankHeroControllers by discipleID, and Dictionary.Add throws if that id is
                // already present. Other disciples go into the TransportAI of their own camp.
                for (int i = 0; i < ManagerBase<GameManager>.instance._deathDiscipleControllers.Count; i++)
                {
                    discipleController = ManagerBase<GameManager>.instance._deathDiscipleControllers[i];
                    discipleController.transform.position = discipleController.birthPoint;
                    ManagerBase<GameManager>.instance._gameDynamicPlayer.Add(discipleController);
                    if (discipleController.ccType == Enum_CCType.hero)
                    {
                        ManagerBase<GameManager>.instance._rankHeroControllers.Add(discipleController.discipleID, discipleController);
                    }
                    else
                    {
                        ManagerBase<GameManager>.instance._transportAis[discipleController.m_FSM.camp].DiscipleControllers.Add(discipleController);
                    }
                    discipleController.alpha = 1;
                    discipleController.m_FSM.OwnerGo.transform.localEulerAngles = discipleController.m_FSM.defaultDirection;
                }

                //我方状态修改
                foreach (KeyValuePair<int, TransportAI> transportAIPair in ManagerBase<GameManager>.instance._transportAis)
                {
                    int count = transportAIPair.Value.DiscipleControllers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        discipleController = transportAIPair.Value.DiscipleControllers[i];
                        // Restores full HP and work mode, re-enables movement, then moves to Idle
                        // with a walking animation.
                        discipleController.m_FSM.hp = discipleController.m_FSM.CalculateHP();
                        discipleController.m_FSM.enum_FightOrWork = Enum_FightOrWork.work;
                        discipleController.m_FSM.characterController.aiLerp.canMove = true;
                        discipleController.m_FSM.ChangeState(Enum_StateID.Idle);
                        discipleController.m_FSM.PlayAnim(Enum_anim.Walk);
                    }
                }
                //侠客
                foreach (KeyValuePair<int, DiscipleController> transportAIPair in ManagerBase<GameManager>.instance._rankHeroControllers)
                {
                    discipleController = transportAIPair.Value;
                    discipleController.m_FSM.hp = discipleController.m_FSM.CalculateHP();
                    discipleController.m_FSM.enum_FightOrWork = Enum_FightOrWork.work;
                    // The mode is set to work before ChangeNormalSkin, because that method only
                    // swaps the skin in work mode. Calling it earlier would leave heroes in fight
                    // skin.
                    discipleController.m_FSM.ChangeNormalSkin();
                    discipleController.m_FSM.characterController.aiLerp.canMove = true;
                    discipleController.m_FSM.ChangeState(Enum_StateID.Patrol);
                    discipleController.m_FSM.PlayAnim(Enum_anim.Walk);
                }

                // Waits one frame before resuming the AI so the state and animation changes above
                // take effect first. ContinueAction is called once per disciple, so a camp with
                // several disciples receives the call several times.
                yield return new WaitForEndOfFrame();

                //AI状态修改（这儿将进行页面加载来进行延时操作，防止直接进行行走动画过快导致画面不友好）
                foreach (KeyValuePair<int, TransportAI> transportAIPair in ManagerBase<GameManager>.instance._transportAis)
                {
                    int count = transportAIPair.Value.DiscipleControllers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        discipleController = transportAIPair.Value.DiscipleControllers[i];
                        ManagerBase<GameManager>.instance.ContinueAction(discipleController.m_FSM.camp);
                    }
                }

                GameData.isFire = false;
                // Building type 0 unlocks the stronghold for this camp and charges coins. Type 1
                // records the building's action in buildingActDic and advances task 15 by one. Any
                // other value does nothing.
                int buildingAtkType = ManagerBase<StrongholdManager>.instance.GetBuildingAtkType(camp);
                switch (buildingAtkType)
                {
                    //占领升级点
                    case 0:
                        ManagerBase<StrongholdManager>.instance.UnlockStronghold(camp);
                        ManagerBase<GameManager>.instance.CreatStrongholdRadialFill(camp);
                        GameCommon.ConsumptionCoin(camp);
                        ManagerBase<CirculationLoadingGreenBarManager>.instance.StartGameLockLoadingGreen_bar(camp);
                        break;
                    //宝箱处理
                    case 1:
                        // The indexer throws if the camp has no entry, so the null check only
                        // covers a stored null. The Add below also throws if this buildingActID
                        // was already recorded.
                        OperateBuildingItem tempOperateBuildingItem = ManagerBase<RoleManager>.instance.role.roleOperateData.dictBulidingID_Operate[camp.ToString()];
                        if (tempOperateBuildingItem != null)
                        {
                            if (tempOperateBuildingItem.buildingActDic == null)
                            {
                                tempOperateBuildingItem.buildingActDic = new Dictionary<string, int>();
                            }
                            tempOperateBuildingItem.buildingActDic.Add(tempOperateBuildingItem.buildingActID.ToString(), 1);
                            ManagerBase<TaskManager>.instance.AddCurrentTaskProgress(15, 1);
                        }
                        break;
                    default:
                        break;
                }

                // The dead list is cleared only after revival, because both loops above read it.
                ManagerBase<GameManager>.instance._deathDiscipleControllers.Clear();


                ManagerBase<GuideManager>.instance.Enter();
            }
            else
            {
                DiscipleController discipleController = null;
                //除去敌方
                foreach (KeyValuePair<int, TransportAI> transportAIPair in ManagerBase<GameManager>.instance._transportAis)
                {
                    //遍历敌方
                    for (int i = transportAIPair.Value.EnemyControllers.Count - 1; i >= 0; i--)
                    {
                        discipleController = transportAIPair.Value.EnemyControllers[i];
                        ManagerBase<GameManager>.instance._gameDynamicPlayer.Remove(discipleController);          
                        
                        BloodFollow bloodFollow= discipleController.m_FSM.OwnerGo.GetComponent<BloodFollow>();
                        if(bloodFollow != null)
                        {
                            GameObject.Destroy(bloodFollow.bloodUI.transform.parent.gameObject);
                        }
                        
                        GameObject.Destroy(discipleController.m_FSM.OwnerGo,0);
                        discipleController.m_FSM = null;
                    }
                    transportAIPair.Value.EnemyControllers.Clear();
                }

                //我方状态修改
                for (int i = 0; i < ManagerBase<GameManager>.instance._deathDiscipleControllers.Count; i++)
                {
                    discipleController = ManagerBase<GameManager>.instance._deathDiscipleControllers[i];
                    ManagerBase<GameManager>.instance._gameDynamicPlayer.Add(discipleController);
                    if (discipleController.ccType == Enum_CCType.hero)
                    {
                        ManagerBase<GameManager>.instance._rankHeroControllers.Add(discipleController.discipleID, discipleController);
                    }
                    else
                    {
                        ManagerBase<GameManager>.instance._transportAis[discipleController.m_FSM.camp].DiscipleControllers.Add(discipleController);
                    }
                    discipleController.alpha = 1;
                    discipleController.m_FSM.OwnerGo.transform.localEulerAngles = discipleController.m_FSM.defaultDirection;
                }


                //我方状态修改
                foreach (KeyValuePair<int, TransportAI> transportAIPair in ManagerBase<GameManager>.instance._transportAis)
                {
                    int count = transportAIPair.Value.DiscipleControllers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        discipleController = transportAIPair.Value.DiscipleControllers[i];
                        discipleController.m_FSM.hp = discipleController.m_FSM.CalculateHP();
                        discipleController.transform.position = discipleController.birthPoint;
                        discipleController.m_FSM.enum_FightOrWork = Enum_FightOrWork.work;
                        discipleController.m_FSM.characterController.aiLerp.canMove = true;
                        discipleController.m_FSM.ChangeState(Enum_StateID.Idle);
                    }
                }
                //侠客
                foreach (KeyValuePair<int, DiscipleController> transportAIPair in ManagerBase<GameManager>.instance._rankHeroControllers)
                {
                    discipleController = transportAIPair.Value;
                    discipleController.m_FSM.hp = discipleController.m_FSM.CalculateHP();
                    discipleController.transform.position = discipleController.birthPoint;
                    discipleController.m_FSM.enum_FightOrWork = Enum_FightOrWork.work;
                    discipleController.m_FSM.ChangeNormalSkin();
                    discipleController.m_FSM.characterController.aiLerp.canMove = true;
                    discipleController.m_FSM.ChangeState(Enum_StateID.Patrol);
                    discipleController.m_FSM.PlayAnim(Enum_anim.Walk);
                }

                yield return new WaitForEndOfFrame();

                //AI状态修改（这儿将进行页面加载来进行延时操作，防止直接进行行走动画过快导致画面不友好）
                foreach (KeyValuePair<int, TransportAI> transportAIPair in ManagerBase<GameManager>.instance._transportAis)
                {
                    int count = transportAIPair.Value.DiscipleControllers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        discipleController = transportAIPair.Value.DiscipleControllers[i];
                        ManagerBase<GameManager>.instance.ContinueAction(discipleController.m_FSM.camp);
                    }
                }
                ManagerBase<GameManager>.instance._deathDiscipleControllers.Clear();
                GameData.isFire = false;
            }
            // Stops the coroutine registered under "battleEnd", so a later NoticeTeamVictory can
            // start a new one with the same key.
            ManagerBase<CoroutineManager>.instance.StopCor("battleEnd");
        }
        /// <summary>
        /// Subtracts damage and clamps hp at 0. The first hit only attaches BloodFollow and does
        /// not set the bar value. Later hits show the bar while the character is alive and set it
        /// to hp / CalculateHP(), so 150 of 300 shows 0.5. The bar is not hidden at 0.
        /// </summary>
        public void SetDamage(int _damage, DiscipleController _damageMeCC)
        {
            hp -= _damage;
            if (hp <= 0)
            {
                hp = 0;
                killMeCC = _damageMeCC;
            }
            if (OwnerGo != null)
            {
                BloodFollow bloodFollow = OwnerGo.GetComponent<BloodFollow>();
                if (bloodFollow == null)
                {
                    bloodFollow = OwnerGo.AddComponent<BloodFollow>();
                    bloodFollow.isEnemy = isEnemy;
                    bloodFollow.fsmSystem = this;
                }
                else
                {
                    if (bloodFollow.bloodUI != null)
                    {
                        if (hp > 0)
                        {
                            bloodFollow.bloodUI.gameObject.SetActive(true);
                        }
                        bloodFollow.bloodUI.value = (float)hp / (float)CalculateHP();
                    }
                }
            }

        }
        /// <summary>
        /// Creates BloodFollow on first use. Otherwise it refreshes the bar ratio against the
        /// current maximum and shows it.
        /// </summary>
        public void OpenBloodUI()
        {
            if (OwnerGo != null)
            {
                BloodFollow bloodFollow = OwnerGo.GetComponent<BloodFollow>();
                if (bloodFollow == null)
                {
                    bloodFollow = OwnerGo.AddComponent<BloodFollow>();
                    bloodFollow.isEnemy = isEnemy;
                    bloodFollow.fsmSystem = this;
                }
                else if (bloodFollow.bloodUI != null)
                {
                    bloodFollow.bloodUI.value = (float)hp / (float)CalculateHP();
                    bloodFollow.bloodUI.gameObject.SetActive(true);
                }
            }
        }
        /// <summary>
        /// Only hides an existing bar. It never creates BloodFollow, so calling it on an undamaged
        /// character does nothing.
        /// </summary>
        public void CloseBloodUI()
        {
            if (OwnerGo != null)
            {
                BloodFollow bloodFollow = OwnerGo.GetComponent<BloodFollow>();
                if (bloodFollow != null && bloodFollow.bloodUI != null)
                {
                    bloodFollow.bloodUI.gameObject.SetActive(false);
                }
            }
        }
        /// <summary>
        /// return 0,不能翻转，-1,左往右，1，右往左
        /// </summary>
        /// <param name="_v3A">自己坐标</param>
        /// <param name="_v3B">目标坐标</param>
        /// <returns></returns>
        public int CheckDirection(Vector3 _v3A, Vector3 _v3B)
        {
            // Compares X only and faces the character toward the target. The sprite faces left at
            // rotation 0, so a target to the right needs -180 on Y. When the X values are equal
            // the rotation is left unchanged.
            if (_v3A.x < _v3B.x)
            {
                SetDirectionRight();
                return -1;
            }
            else if (_v3A.x > _v3B.x)
            {
                SetDirectionLeft();
                return 1;
            }
            return 0;
        }
        /// <summary>
        /// 向左
        /// </summary>
        void SetDirectionLeft()
        {
            characterController.transform.localEulerAngles = new Vector3(0, 0, 0);
        }
        /// <summary>
        /// 向右
        /// </summary>
        void SetDirectionRight()
        {
            characterController.transform.localEulerAngles = new Vector3(0, -180, 0);
        }

        /// <summary>
        /// 拥有者
        /// </summary>
        public GameObject OwnerGo { get; }
        /// <summary>
        /// 当前状态编号
        /// </summary>
        public Enum_StateID CurrentStateID { get; private set; }
        /// <summary>
        /// 当前状态
        /// </summary>
        public FSMState CurrentState { get; private set; }
        /// <summary>
        /// 添加状态
        /// </summary>
        /// <param name="id">Enum的状态值</param>
        /// <param name="state">状态对象</param>
        public void AddState(Enum_StateID id, FSMState state)
        {
            // The first state ever added becomes current and its OnEnter runs at once, before the
            // duplicate check. Later additions only register, and a repeated id is logged and
            // ignored.
            if (CurrentState == null)
            {
                CurrentStateID = id;
                CurrentState = state;
                CurrentState.OnEnter();
            }
            if (m_StateMap.ContainsKey(id))
            {
                Debug.LogErrorFormat("状态ID:{0}已经存在，不能重复添加！", id);
                return;
            }
            m_StateMap.Add(id, state);
        }

        /// <summary>
        /// 移除状态
        /// </summary>
        /// <param name="id">要从字典中移除的状态</param>
        public void RemoveState(Enum_StateID id)
        {
            // Only removes the registration. If the removed state is current it stays in
            // CurrentState and keeps running in Update until the next ChangeState.
            if (!m_StateMap.ContainsKey(id))
            {
                Debug.LogWarningFormat("状态ID:{0}不存在，不需要移除", id);
                return;
            }
            m_StateMap.Remove(id);
        }

        /// <summary>
        /// 状态变迁
        /// </summary>
        /// <param name="id">要转换到的目标状态</param>
        public void ChangeState(Enum_StateID id)
        {
            // Changing to the current id does nothing, so OnEnter is not re-run. An unregistered
            // id is logged and the current state is kept.
            if (id == CurrentStateID)
            {
                return;
            }
            if (!m_StateMap.ContainsKey(id))
            {
                Debug.LogErrorFormat("状态ID:{0}不存在！", id);
                return;
            }
            //先执行离开状态
            if (CurrentState != null)
            {
                // The old state's OnExit runs before CurrentState is replaced, so it still sees
                // itself as current. OnEnter of the new state runs after the switch.
                CurrentState.OnExit();
            }
            CurrentStateID = id;
            CurrentState = m_StateMap[id];
            CurrentState.OnEnter();
        }

        /// <summary>
        /// Meant to be called once per frame by the owner. Action runs before Check, so if Check
        /// moves to another state, that state's Action first runs on the next call.
        /// </summary>
        public void Update()
        {
            if (CurrentState != null)
            {
                CurrentState.Action();
                CurrentState.Check();
            }
        }
    }
}
