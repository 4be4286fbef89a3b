/*
 * Holds a role's operating state and turns it into power and coin rewards. Outpost records are
 * keyed by building ID string, and changes to roleDiZi and power are raised through events.
 * ComputeRoleZhanLi combines roleDiZi, owned followers and summed building power into roleZhanLi
 * and refreshes the disciple stats. Each coin method builds a Post_Config ID from the building ID,
 * grants coins through PropManager and returns the amount.
 */
using ILRuntime.Runtime;
using ILRuntimeDemo;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace HotFix_Project
{
    /// <summary>
    /// 角色经营数据
    /// </summary>
	public class RoleOperateData
    {
        public int roleDiZi;
        public int buildingsZhanLiSum;
        /// <summary>
        /// Cached by ComputeRoleZhanLi; AddDiZi does not refresh it, only AddBuildingsZhanLi or a
        /// direct call does.
        /// </summary>
        public int roleZhanLi;
        /// <summary>
        /// diziNormalHp and diziNormalAtk are overwritten with truncated values by
        /// ComputeRoleZhanLi and returned unchanged by GetDiziHp and GetDiziAtk.
        /// </summary>
        public int diziNormalHp;
        public int diziNormalAtk;

        /// <summary>
        /// 地图驻守蒙版
        /// </summary>
        public Dictionary<int, double> expansionEnemyMaskDictionary;

        /// <summary>
        /// Every lookup in this class converts the int building ID with ToString before using it as
        /// a key.
        /// </summary>
        public Dictionary<string, OperateBuildingItem> dictBulidingID_Operate;//Key：“250363”

        public RoleOperateData()
        {
            dictBulidingID_Operate = new Dictionary<string, OperateBuildingItem>();
            expansionEnemyMaskDictionary = new Dictionary<int, double>();
        }

        public bool GetBuildingUnlock(int bldID)
        {
            // Indexes directly, so an ID without a record throws KeyNotFoundException.
            return dictBulidingID_Operate[bldID.ToString()].buildingUnlock;
        }

        public int GetDiziHp()
        {
            return diziNormalHp;
        }

        public int GetDiziAtk()
        {
            return diziNormalAtk;
        }

        /// <summary>
        /// 设置地图驻守蒙版
        /// </summary>
        public void SetExpansionEnemyMask(int id, float scale)
        {
            if (expansionEnemyMaskDictionary == null)
                return;
            // The float scale is widened to double; a repeated ID keeps only the latest value.
            if (!expansionEnemyMaskDictionary.ContainsKey(id))
                expansionEnemyMaskDictionary.Add(id, scale);
            else
                expansionEnemyMaskDictionary[id] = scale;
        }

        /// <summary>
        /// 获取地图驻守蒙版，没有时返回0
        /// </summary>
        public float GetExpansionEnemyMask(int id)
        {
            if (expansionEnemyMaskDictionary == null)
                return 0f;
            // Returns 0 both for a missing map and a missing ID, so an unset mask looks the same
            // as a stored zero.
            if (!expansionEnemyMaskDictionary.ContainsKey(id))
                return 0f;
            return (float)expansionEnemyMaskDictionary[id];
        }

        public delegate void DiZiChanded(int dizi);
        public event DiZiChanded OnDiZiChanged;
        public void AddDiZi(int count)
        {
            // Handlers receive the new total, not the delta; a negative count lowers roleDiZi with
            // no floor.
            this.roleDiZi += count;
            if (null != OnDiZiChanged)
                OnDiZiChanged.Invoke(this.roleDiZi);
        }

        public delegate void ZhanLiChanded(int zhanli);
        public event ZhanLiChanded OnZhanLiChanged;
        public void AddBuildingsZhanLi(int zhanli)
        {
            // Power is recomputed before the event fires, so handlers see the updated roleZhanLi.
            this.buildingsZhanLiSum += zhanli;
            ComputeRoleZhanLi();
            if (null != OnZhanLiChanged)
                OnZhanLiChanged.Invoke(this.roleZhanLi);
        }

        /// <summary>
        /// 功能（绿点）：打开与关闭情报 后台算绿点出多少钱
        /// </summary>
        public int AddGreenBarCoin(int id)
        {
            //从存储器中读取 据点经营数据
            OperateBuildingItem item = ManagerBase<StrongholdManager>.instance.GetBuildingDataByID(id);
            // _cap is the building capacity after its coefficients; the transport time below
            // multiplies it.
            item.ComputeBuildingCapacityAndZhanLi(out int _cap, out int _zhanli);//带有系数运算后的值

            Stronghold_Config scfg = ManagerBase<XmlManager>.instance.GetConfigData<Stronghold_Config>(id);
            // postType comes from the Stronghold_Config of the same ID; each entry selects which
            // level field of the outpost record supplies that post's level.
            int[] postType = scfg.postType.Split(',').Select(s => int.Parse(s)).ToArray();//8200,7200,
            int[] postLv = scfg.postLv.Split(',').Select(s => int.Parse(s)).ToArray();//8210,7220,

            float tTime = 0;
            for (int i = 0; i < postType.Length; i++)
            {
                // lv stays -1 for a type outside the chain below, and that post is skipped.
                int lv = -1;
                //获取运货的 概况岗位（ 伙房 药材）
                if (postType[i] == (int)Enum_OperateType.LuHuo)
                {
                    lv = item.buildingLuHuo;
                }
                else if (postType[i] == (int)Enum_OperateType.YaoCai)
                {
                    lv = item.buildingYaoCai;
                }
                else if (postType[i] == (int)Enum_OperateType.JiuGang)
                {
                    lv = item.buildingJiuGang;
                }
                else if (postType[i] == (int)Enum_OperateType.GuWu)
                {
                    lv = item.buildingGuWu;
                }
                else if (postType[i] == (int)Enum_OperateType.LuoGu)
                {
                    lv = item.buildingLuoGu;
                }
                else if (postType[i] == (int)Enum_OperateType.WuQiJia)
                {
                    lv = item.buildingWuQiJia;
                }
                else if (postType[i] == (int)Enum_OperateType.TieZhan)
                {
                    lv = item.buildingTieZhan;
                }
                else if (postType[i] == (int)Enum_OperateType.KuangShi)
                {
                    lv = item.buildingKuangShi;
                }
                if (lv >= 0)
                {
                        // The post config ID is id*10000 + type + level: outpost 12, type 8200 and
                        // buildingWuQiJia 3 give 128203.
                        Post_Config cfg = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(id * 10000 + postType[i] + lv);
                        // Each post with a positive transportTime overwrites tTime, so the last
                        // such post in postType order wins rather than a sum.
                        if (cfg.transportTime > 0)
                        {
                            tTime = cfg.transportTime;
                    }
                }
            }
            // Floors tTime/60 times capacity: tTime 300 and _cap 40 give 200 coins; with no
            // matching post tTime stays 0 and nothing is earned.
            int coin = Mathf.FloorToInt(tTime / 60 * _cap);//放大效率

            // Coins are granted here as well as returned, so adding the returned value again would
            // pay twice.
            ManagerBase<PropManager>.instance.Add(Enum_Prop.Coin, coin);

            return coin;
        }

        /// <summary>
        /// 功能：小推车，运货回来的 钱结算，和 上线 收集超出容量的 钱结算算法
        /// </summary>
        /// <param name="_buildingID">据点_岗位的id</param>
        /// <param name="_time">敌人多久回来 的时间：秒</param>
        public int AddCoinMoveGoods(int _buildingID, float _time)
        {
            // Reads the record from RoleManager's current role rather than this instance; a
            // missing record logs an error and pays nothing.
            if(!ManagerBase<RoleManager>.instance.role.roleOperateData.dictBulidingID_Operate.TryGetValue(_buildingID.ToString(),out OperateBuildingItem opBldItem))
            {
                Debug.LogError("=====》本地存档没有_buildingID： " + _buildingID);
                return 0;
            }

            // The post ID uses the 3000 slot plus the buildingYunHuo level: building 12 at level 2
            // gives 123002.
            int jingXiId = _buildingID * 10000 + (int)Enum_OperateType.YunHuo + opBldItem.buildingYunHuo;//岗位 Id
            Post_Config poscfg = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(jingXiId);//配置表的 经营 产能

            int efficiency = poscfg.efficiency;
            Debug.Log("=======>poscfg.efficiency: "+ poscfg.efficiency);

            // _time is in seconds; the product is divided by 60 and truncated: efficiency 120
            // over 90 seconds yields 180 coins.
            int coin = (int)(efficiency * _time / 60);

            Debug.LogFormat("===> 货物岗位产能{0},运货的时间{1},运货获得的钱{2}", efficiency, _time, coin);
            ManagerBase<PropManager>.instance.Add(Enum_Prop.Coin, coin);

            Debug.LogFormat("=====》运货获得的钱!{0}", efficiency);
            return coin;
        }

        /// <summary>
        /// 战力计算
        /// </summary>
        public int ComputeRoleZhanLi()
        {
            // roleDiZi comes from RoleManager's current role, while buildingsZhanLiSum is read
            // from this instance.
            float roleDizi = ManagerBase<RoleManager>.instance.role.roleOperateData.roleDiZi;//玩家弟子人数

            float diziNormalHp = 0;//弟子生命值  
            float diziNormalAtk = 0;//弟子攻击力

            float diziNormalTiZhi = ManagerBase<XmlManager>.instance.GetConfigData<Const_Config>(3).value;
            float diziNormalTiZhiRatio = ManagerBase<XmlManager>.instance.GetConfigData<Const_Config>(5).value;
            float diziNormalWuLi = ManagerBase<XmlManager>.instance.GetConfigData<Const_Config>(4).value;
            float diziNormalWuLiRatio = ManagerBase<XmlManager>.instance.GetConfigData<Const_Config>(2).value;
            float add2XiShu = 1;
            float add3XiShu = 1;
            float add4XiShu = 1;
            float zhanLiXiShu = ManagerBase<XmlManager>.instance.GetConfigData<Const_Config>(6).value;
            float killerZhanLiSum = 0;//∑侠客武力*侠客体质

            // Only followers that KillerListController reports as owned contribute; the record's
            // isHave flag is not consulted.
            Dictionary<string, KillerDataItem>.ValueCollection killers = ManagerBase<RoleManager>.instance.role.killerListData.dictID_KillerData.Values;
            if (killers.Count > 0)
            {
                foreach (KillerDataItem item in killers)
                {
                    int killerId = item.ID;
                    if (KillerListController.instance.IsHaveKiller(killerId))
                    {
                        Debug.Log("+++ 拥有杀手： " + killerId);
                        RankList_Config cfg = ManagerBase<XmlManager>.instance.GetConfigData<RankList_Config>(killerId);
                        float killerCell = cfg.atk * cfg.hp;
                        killerZhanLiSum += killerCell;

                        string type = cfg.addRatioType;
                        string ratio = cfg.addRatio;
                        string[] typeParts = type.Split(',');
                        string[] ratioParts = ratio.Split(',');
                        // Both config lists need the same number of comma entries; otherwise an
                        // error is logged and the follower's atk*hp still counts, but it adds no
                        // coefficient. A repeated type makes Dictionary.Add throw.
                        if (typeParts.Length == ratioParts.Length)
                        {
                            Dictionary<int, float> ratioByType = new Dictionary<int, float>();
                            for (int i = 0; i < typeParts.Length; i++)
                            {
                                ratioByType.Add(typeParts[i].ToInt32(), Convert.ToSingle(ratioParts[i]));
                            }
                            // Keys are checked in order 1, 2, 4 and only the first present is
                            // applied, so a follower listing both 1 and 2 raises only add3XiShu.
                            if (ratioByType.ContainsKey(1))
                            {
                                float addRatio_1 = ratioByType[1];

                                add3XiShu += addRatio_1;
                            }
                            else if (ratioByType.ContainsKey(2))
                            {
                                float addRatio_2 = ratioByType[2];

                                add2XiShu += addRatio_2;
                            }
                            else if (ratioByType.ContainsKey(4))
                            {
                                float addRatio_4 = ratioByType[4];

                                add4XiShu += addRatio_4;
                            }
                        }
                        else
                        {
                            Debug.LogError("+++ RankList配置表的侠客加成系数类型，和侠客加成系数有问题，类型和数值个数不对");
                        }
                    }
                }
            }

            // Both stats scale with (buildingsZhanLiSum + 1000), so zero building power still
            // gives a factor of 1000; with coefficients starting at 1, (1 + coefficient) is 2 when
            // no follower adds a bonus.
            diziNormalAtk = diziNormalWuLiRatio * (buildingsZhanLiSum + 1000) * (1 + add3XiShu) * diziNormalTiZhi;
            diziNormalHp = diziNormalWuLi * (buildingsZhanLiSum + 1000) * (1 + add2XiShu) * diziNormalTiZhiRatio;
            this.diziNormalHp = (int)diziNormalHp;
            this.diziNormalAtk = (int)diziNormalAtk;

            // Example: roleDiZi 10 with diziNormalWuLi 2 and diziNormalWuLiRatio 3 gives 60, a
            // follower sum of 50 adds 10, and building power 500 gives 70 * 1500 = 105000 before
            // add4XiShu and the power coefficient.
            double sum = ((roleDizi * diziNormalWuLi * diziNormalWuLiRatio) + (killerZhanLiSum * 0.2)) * (buildingsZhanLiSum + 1000) * add4XiShu * zhanLiXiShu;
            Debug.LogFormat("Container_弟子人数{0}， 弟子体质{1}， 弟子武力{2}， ∑侠客武力*体质={3}， ∑据点战力={4}， 侠客战力加成系数{5}， 战斗力系数{6}， 玩家战力{7},  弟子血量={8}， 弟子攻击力={9}"
                , roleDizi, diziNormalWuLi, diziNormalWuLiRatio, killerZhanLiSum, buildingsZhanLiSum, add4XiShu, zhanLiXiShu, sum, diziNormalHp, diziNormalAtk);
            this.roleZhanLi = (int)sum;
            return this.roleZhanLi;
        }

        /// <summary>
        /// 小推车功能：运货回来，如果有科技等加成的话
        /// </summary>
        /// <param name="_buildingID"></param>
        /// <param name="_time"></param>
        /// <returns></returns>
        public int AddCoinTruck(int _buildingID, float _time)
        {
            Role role = ManagerBase<RoleManager>.instance.role;

            // As in AddCoinMoveGoods, a missing record logs an error and returns 0 without
            // granting coins.
            if (!role.roleOperateData.dictBulidingID_Operate.TryGetValue(_buildingID.ToString(), out OperateBuildingItem opBldItem))
            {
                Debug.LogError("+++ 本地存档没有buildingID：  " + _buildingID);
                return 0;
            }
            // This post ID uses the 4000 slot plus buildingLv: building 12 at level 5 gives
            // 124005.
            int jingXiId = _buildingID * 10000 + (int)Enum_OperateType.FangZi + opBldItem.buildingLv;//岗位 Id
            Post_Config poscfg = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(jingXiId);//配置表的 经营 产能

            int efficiency = poscfg.efficiency;
            Debuger.Log(this, Color.magenta, "AddCoinTruck"+ efficiency);

            //加  据点的凌空岛的 科技配置（特定经营道具）
            if (role.strongLegendData.dict_strongLegend.ContainsKey(_buildingID.ToString()))
            {
                // Each listed legend config adds its efficiency: 100 plus entries of 20 and 30
                // makes 150.
                List<int> legendConfigIds = role.strongLegendData.dict_strongLegend[_buildingID.ToString()].listConfig;
                Post_LegendBuilding_Config legendPos = null;
                for (int i = 0; i < legendConfigIds.Count; i++)
                {
                    legendPos = ManagerBase<XmlManager>.instance.GetConfigData<Post_LegendBuilding_Config>(legendConfigIds[i]);
                    efficiency += legendPos.efficiency;
                }
            }
            // The same truncating per-60 formula: efficiency 150 over 120 gives 300 coins, granted
            // and returned.
            int coin = (int)(efficiency * _time / 60);

            Debug.LogFormat("+++ 建筑岗位产能{0}， 轻功等级{1}， 运货的时间{2}， 运货获得的钱{3}",
                efficiency, "不管", _time, coin);
            ManagerBase<PropManager>.instance.Add(Enum_Prop.Coin, coin);
            return coin;
        }
    }
}
