/*
 * Holds one building's saved state: a level for each post type, legend tiers, the XiaKe flag and
 * the capacity and combat power derived from them. Most Add methods just add their argument to one
 * counter, with no bounds check. ComputeBuildingCapacityAndZhanLi turns the counters into totals:
 * for each post type listed in the building's Stronghold_Config it looks up a Post_Config keyed by
 * buildingid * 10000 + postType + that post's level and sums efficiency and zhanli. It then adds
 * the legend bonuses stored on the current role and applies a 1.2 capacity multiplier when
 * buildingXiaKe is set. The totals are written back to the fields as well as returned.
 */
using System;
using System.Collections.Generic;
using ILRuntime.Runtime;

namespace HotFix_Project
{
    public class OperateBuildingItem
    {
        public int buildingid; //建筑ID
        public int buildingLegId;   //建筑定制
        public bool buildingUnlock; //是否解锁
        public string buildingName; //名字
        public int buildingActType; //造成的伤害类型
        public int buildingActID;//造成的伤害id
        public int buildingActCount;//伤害加成百分比
        /// <summary>
        /// TaskDataItem counts the entries of this map for requireType 15 tasks; both constructors
        /// start it empty.
        /// </summary>
        public Dictionary<string, int> buildingActDic;
        /// <summary>
        /// Rewritten by ComputeBuildingCapacityAndZhanLi on every call, so a value assigned
        /// directly lasts only until the next recompute.
        /// </summary>
        public int buildingCapacity; //总产量-本建筑
        
        /// <summary>
        /// Level added to the config key when the building's post list contains the DiZi post type.
        /// </summary>
        public int buildingDiZi;    //建筑地字号
        /// <summary>
        /// Rewritten on every recompute together with buildingCapacity.
        /// </summary>
        public int buildingZhanLi;  //建筑总战力
        /// <summary>
        /// Level used in the config key for the FangZi post type; requireType 6 tasks count
        /// buildings whose level is at least their threshold.
        /// </summary>
        public int buildingLv;      //建筑等级

        public int buildingLegendOne;       //建筑各传说等级1出口
        public int buildingLegendTwo;       //建筑各传说等级2出口   
        public int buildingLegendThree;     //建筑各传说等级3出口  
        public int buildingLegendFour;      //建筑各传说等级4出口 
        public int buildingLegendFive;      //建筑各传说等级5出口
        public int buildingLegendSix;       //建筑各传说等级6出口
        public int buildingLegendSeven;     //建筑各传说等级7出口
        public int buildingLegendEight;      //建筑各传说等级8出口 
        public int buildingLegendNight;      //建筑各传说等级9出口

        public int buildingLegendTenAddOne;      //建筑增加10级增加传说等级1出口
        public int buildingLegendTenAddTwo;      //建筑增加10级增加传说等级2出口
        public int buildingLegendTenAddThree;      //建筑增加10级增加传说等级3出口

        /// <summary>
        /// Level used in the config key for the YunHuo post type; requireType 5 tasks compare it
        /// with their threshold.
        /// </summary>
        public int buildingYunHuo;  //建筑运货员地字号
        /// <summary>
        /// Level used in the config key for the Truck post type; requireType 4 tasks compare it
        /// with their threshold.
        /// </summary>
        public int buildingTruck;   //建筑卡车司机地字号
        /// <summary>
        /// When true, the computed capacity is multiplied by 1.2 and truncated; combat power is
        /// left unchanged.
        /// </summary>
        public bool buildingXiaKe;  //建筑侠客地字号

        /// <summary>
        /// These eight post levels are added to the config key in ComputeBuildingCapacityAndZhanLi,
        /// and CirculationLoadingGreenBarManager reads the same fields to find a post with a
        /// transport time.
        /// </summary>
        public int buildingLuHuo;   //建筑炉火 出口类
        public int buildingYaoCai;  //建筑药材 出口类
        public int buildingJiuGang; //建筑酒缸 .出口2类
        public int buildingGuWu;    //建筑古物 出口2类
        public int buildingLuoGu;   //建筑骆驼 出口3类
        public int buildingWuQiJia; //建筑武器架 出口3类
        public int buildingKuangShi;//建筑矿石 出口4类
        public int buildingTieZhan; //建筑铁砧 出口4类

        public int XiaKeID ;//侠客ID

        /// <summary>
        /// A call with no arguments picks this constructor, because C# prefers the overload that
        /// needs no default arguments. It leaves the numbers at 0, the bools false and buildingName
        /// null, so it does not apply the other constructor's defaults of 1000 for buildingid and
        /// buildingLegId and an empty name.
        /// </summary>
        public OperateBuildingItem()
        {
            buildingActDic = new Dictionary<string, int>();
        }
        /// <summary>
        /// Copies each argument to its field. XiaKeID, buildingActType, buildingActID and
        /// buildingActCount are not parameters and stay 0.
        /// </summary>
        public OperateBuildingItem(
            int _buildingid = 1000,
            int _buildingLegId = 1000,      //建筑定制
            bool _buildingUnlock = false,   //是否解锁
            string _buildingName = "",
            int _buildingCapacity = 0,      //建筑产量加成

            int _buildingDiZi  = 0,
            int _buildingZhanLi = 0,
            int _buildingLv = 0,

         
            int _buildingYunHuo = 0,
            int _buildingTruck = 0,
            bool _buildingXiaKe = false,

            int _buildingLuHuo = 0,
            int _buildingYaoCai = 0,
            int _buildingJiuGang = 0,
            int _buildingGuWu = 0,
            int _buildingLuoGu = 0,
            int _buildingWuQiJia = 0,
            int _buildingKuangShi = 0,
            int _buildingTieZhan = 0,

            int _buildingLegendOne = 0,             //建筑各传说等级1出口 
            int _buildingLegendTwo = 0,             //建筑各传说等级2出口   
            int _buildingLegendThree = 0,           //建筑各传说等级3出口  
            int _buildingLegendFour = 0,            //建筑各传说等级4出口 
            int _buildingLegendFive = 0,            //建筑各传说等级5出口
            int _buildingLegendSix = 0,             //建筑各传说等级6出口
            int _buildingLegendSeven = 0,             //建筑各传说等级7出口
            int _buildingLegendEight = 0,             //建筑各传说等级8出口
            int _buildingLegendNight = 0,             //建筑各传说等级9出口

            int _buildingLegendTenAddOne = 0,         //建筑增加10级增加传说等级1出口
            int _buildingLegendTenAddTwo = 0,         //建筑增加10级增加传说等级2出口
            int _buildingLegendTenAddThree = 0        //建筑增加10级增加传说等级3出口


            )
        {
            this.buildingid = _buildingid;
            this.buildingLegId = _buildingLegId;
            this.buildingUnlock = _buildingUnlock;
            this.buildingName = _buildingName;
            this.buildingCapacity = _buildingCapacity;      //建筑产量加成
            this.buildingDiZi = _buildingDiZi;
            this.buildingZhanLi = _buildingZhanLi;
            this.buildingLv = _buildingLv;

            this.buildingYunHuo = _buildingYunHuo;
            this.buildingTruck = _buildingTruck;
            this.buildingXiaKe = _buildingXiaKe;
            this.buildingLuHuo = _buildingLuHuo;
            this.buildingYaoCai = _buildingYaoCai;
            this.buildingJiuGang = _buildingJiuGang;
            this.buildingGuWu = _buildingGuWu;
            this.buildingLuoGu = _buildingLuoGu;
            this.buildingWuQiJia = _buildingWuQiJia;
            this.buildingKuangShi = _buildingKuangShi;
            this.buildingTieZhan = _buildingTieZhan;

            this.buildingLegendOne = _buildingLegendOne;
            this.buildingLegendTwo = _buildingLegendTwo;
            this.buildingLegendThree = _buildingLegendThree;
            this.buildingLegendFour = _buildingLegendFour;
            this.buildingLegendFive = _buildingLegendFive;
            this.buildingLegendSix = _buildingLegendSix;
            this.buildingActDic = new Dictionary<string, int>();
            this.buildingLegendSeven = _buildingLegendSeven;
            this.buildingLegendEight = _buildingLegendEight;
            this.buildingLegendNight = _buildingLegendNight;
            this.buildingLegendTenAddOne = _buildingLegendTenAddOne;
            this.buildingLegendTenAddTwo = _buildingLegendTenAddTwo;
            this.buildingLegendTenAddThree = _buildingLegendTenAddThree;
        }
        /// <summary>
        /// Like the other amount-based Add methods, this adds the argument unchecked, so a negative
        /// amount lowers the level.
        /// </summary>
        public void AddDizi(int dizi)
        {
            buildingDiZi += dizi;
        }
        public void AddZhanLi(int zhanli)
        {
            buildingZhanLi += zhanli;
        }
        public void AddYunHuo(int yunhuo)
        {
            buildingYunHuo += yunhuo;
        }
        /// <summary>
        /// Raises the level by exactly one, unlike the other Add methods that take an amount.
        /// </summary>
        public void AddLv()
        {
            buildingLv += 1;
        }

        public void AddLegendOne(int one)
        {
            buildingLegendOne += one;
        }
        public void AddLegendTwo(int two)
        {
            buildingLegendTwo += two;
        }

        public void AddLegendThree(int three)
        {
            buildingLegendThree += three;
        }

        public void AddLegendFour(int four)
        {
            buildingLegendFour += four;
        }

        public void AddLegendFive(int five)
        {
            buildingLegendFive += five;
        }
        public void AddLegendSix(int six)
        {
            buildingLegendSix += six;
        }
        public void AddLegendSeven(int seven)
        {
            buildingLegendSeven += seven;
        }
        public void AddLegendEight(int eight)
        {
            buildingLegendEight += eight;
        }
        public void AddLegendNight(int night)
        {
            buildingLegendNight += night;
        }
        public void AddLegendTenAddOne(int tenAddOne)
        {
            buildingLegendTenAddOne += tenAddOne;
        }
        public void AddLegendTenAddTwo(int tenAddTwo)
        {
            buildingLegendTenAddTwo += tenAddTwo;
        }
        public void AddLegendTenAddThree(int tenAddThree)
        {
            buildingLegendTenAddThree += tenAddThree;
        }

        public void AddTruck(int truck)
        {
            buildingTruck += truck;
        }
        public void AddLuHuo(int luhuo)
        {
            buildingLuHuo += luhuo;
        }
        public void AddYaoCai(int yaocai)
        {
            buildingYaoCai += yaocai;
        }
        public void AddJiuGang(int jiugang)
        {
            buildingJiuGang += jiugang;
        }
        public void AddGuWu(int guwu)
        {
            buildingGuWu += guwu;
        }
        public void AddLuoGu(int luogu)
        {
            buildingLuoGu += luogu;
        }
        public void AddWuQiJia(int wuqijia)
        {
            buildingWuQiJia += wuqijia;
        }
        public void AddKuangShi(int kuangshi)
        {
            buildingKuangShi += kuangshi;
        }
        public void AddTieZhan(int tiezhan)
        {
            buildingTieZhan += tiezhan;
        }

        /// <summary>
        /// Recomputes buildingCapacity and buildingZhanLi from the stored levels; the results are
        /// kept only in those fields, and efficiency is not read.
        /// </summary>
        public void AddCapacity(int efficiency)
        {
            this.ComputeBuildingCapacityAndZhanLi(out _, out _);
        }

        public void ComputeBuildingCapacityAndZhanLi(out int capacity, out int zhanLi)
        {
            capacity = 0;
            zhanLi = 0;
            // buildingid is the Stronghold_Config key; its postType is a comma list of post type
            // numbers, and its order sets the order of the lookups below.
            var buildData = ManagerBase<XmlManager>.instance.GetConfigData<Stronghold_Config>(buildingid);
            //假设字符串数组存储了建筑的一系列属性，使用逗号作为分隔符
            string[] postTypes = buildData.postType.Split(',');
            //重置总产量
            buildingCapacity = 0;
            // Both totals restart from zero on every call, so repeated calls don't accumulate.
            buildingZhanLi = 0;

            for (int i = 0; i < postTypes.Length; i++)
            {
                // Each part of the list must convert to an integer.
                int postType = postTypes[i].ToInt32();//购买的职位下标
                // Base key before the branch adds the matching level: buildingid 12, postType 300
                // and a current level of 4 give 120000 + 300 + 4 = 120304.
                int postTypeid = buildingid * 10000 + postType;
                if (postType == (int)Enum_OperateType.DiZi)
                {
                    postTypeid += buildingDiZi;
                    //找到下一级的职位信息
                    var nextPost = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(postTypeid);
                    // When no Post_Config exists for that key, this post adds nothing, and the
                    // same holds in every branch below.
                    if (nextPost != null)
                    {
                        buildingCapacity += nextPost.efficiency;
                        buildingZhanLi += nextPost.zhanli;
                    }
                        
                }
                else if (postType == (int)Enum_OperateType.Truck)
                {
                    postTypeid += buildingTruck;
                    //找到下一级的职位信息
                    var nextPost = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(postTypeid);
                    if (nextPost != null)
                    {
                        buildingCapacity += nextPost.efficiency;
                        buildingZhanLi += nextPost.zhanli;
                    }
                }
                else if (postType == (int)Enum_OperateType.YunHuo)
                {
                    postTypeid += buildingYunHuo;
                    //找到下一级的职位信息
                    var nextPost = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(postTypeid);
                    if (nextPost != null)
                    {
                        buildingCapacity += nextPost.efficiency;
                        buildingZhanLi += nextPost.zhanli;
                    }
                }
                else if (postType == (int)Enum_OperateType.FangZi)
                {
                    postTypeid += buildingLv;
                    //找到下一级的职位信息
                    var nextPost = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(postTypeid);
                    if (nextPost != null)
                    {
                        buildingCapacity += nextPost.efficiency;
                        buildingZhanLi += nextPost.zhanli;
                    }
                }
                else if (postType == (int)Enum_OperateType.XiaKe)
                {
                }
                else if (postType == (int)Enum_OperateType.LuHuo)
                {
                    postTypeid += buildingLuHuo;
                    //找到下一级的职位信息
                    var nextPost = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(postTypeid);
                    if (nextPost != null)
                    {
                        buildingCapacity += nextPost.efficiency;
                        buildingZhanLi += nextPost.zhanli;
                    }
                }
                else if (postType == (int)Enum_OperateType.YaoCai)
                {
                    postTypeid += buildingYaoCai;
                    //找到下一级的职位信息
                    var nextPost = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(postTypeid);
                    if (nextPost != null)
                    {
                        buildingCapacity += nextPost.efficiency;
                        buildingZhanLi += nextPost.zhanli;
                    }
                }
                else if (postType == (int)Enum_OperateType.JiuGang)
                {
                    postTypeid += buildingJiuGang;
                    //找到下一级的职位信息
                    var nextPost = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(postTypeid);
                    if (nextPost != null)
                    {
                        buildingCapacity += nextPost.efficiency;
                        buildingZhanLi += nextPost.zhanli;
                    }
                }
                else if (postType == (int)Enum_OperateType.GuWu)
                {
                    postTypeid += buildingGuWu;
                    //找到下一级的职位信息
                    var nextPost = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(postTypeid);
                    if (nextPost != null)
                    {
                        buildingCapacity += nextPost.efficiency;
                        buildingZhanLi += nextPost.zhanli;
                    }
                }
                else if (postType == (int)Enum_OperateType.LuoGu)
                {
                    postTypeid += buildingLuoGu;
                    //找到下一级的职位信息
                    var nextPost = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(postTypeid);
                    if (nextPost != null)
                    {
                        buildingCapacity += nextPost.efficiency;
                        buildingZhanLi += nextPost.zhanli;
                    }
                }
                else if (postType == (int)Enum_OperateType.WuQiJia)
                {
                    postTypeid += buildingWuQiJia;
                    //找到下一级的职位信息
                    var nextPost = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(postTypeid);
                    if (nextPost != null)
                    {
                        buildingCapacity += nextPost.efficiency;
                        buildingZhanLi += nextPost.zhanli;
                    }
                }
                else if (postType == (int)Enum_OperateType.TieZhan)
                {
                    postTypeid += buildingTieZhan;
                    //找到下一级的职位信息
                    var nextPost = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(postTypeid);
                    if (nextPost != null)
                    {
                        buildingCapacity += nextPost.efficiency;
                        buildingZhanLi += nextPost.zhanli;
                    }
                }
                else if (postType == (int)Enum_OperateType.KuangShi)
                {
                    postTypeid += buildingKuangShi;
                    //找到下一级的职位信息
                    var nextPost = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(postTypeid);
                    if (nextPost != null)
                    {
                        buildingCapacity += nextPost.efficiency;
                        buildingZhanLi += nextPost.zhanli;
                    }
                }
            }
            
            // Reads the role stored in local data under the last user name; if that key is absent,
            // the Dictionary indexer throws KeyNotFoundException.
            Role role = ManagerBase<RoleManager>.instance.localData.dictRole[ManagerBase<RoleManager>.instance.localData.lastUserName];
            //传说队长加成
            if (role.strongLegendData.dict_strongLegend.ContainsKey(buildingid.ToString()))
            {
                List<int> dataList = role.strongLegendData.dict_strongLegend[buildingid.ToString()].listConfig;
                Post_LegendBuilding_Config legendPost_config = null;
                for (int i = 0; i < dataList.Count; i++)
                {
                    // Each config id in listConfig adds its efficiency and zhanli on top of the
                    // post totals.
                    legendPost_config = ManagerBase<XmlManager>.instance.GetConfigData<Post_LegendBuilding_Config>(dataList[i]);
                    buildingCapacity += legendPost_config.efficiency;
                    buildingZhanLi += legendPost_config.zhanli;
                }
            }

            if (buildingXiaKe == true)
            {
                // Applied after every sum, legend bonuses included, and the cast truncates: 55
                // becomes 66, while 57 gives 68.4 and becomes 68.
                buildingCapacity = (int)(buildingCapacity*1.2);
            }

            capacity = buildingCapacity;
            zhanLi = buildingZhanLi;
        }

    }
}
