/*
 * Bundles one account's saved state: credentials, resources, operating data, tasks, guide
 * progress, followers, shop counters, item counts, legendary items and outpost legendary
 * buildings. Other code reaches it through ManagerBase<RoleManager>.instance.role, as
 * RoleOperateData does for power and coin income.
 */
using ILRuntimeDemo;
using System;

namespace HotFix_Project
{
    /// <summary>
    /// 角色
    /// </summary>
    [Serializable]
    public class Role
    {
        //账户
        public string userName;
        //密码
        public string passWord;

        //资源类
        public RoleRes roleRes;

        //存储 角色的一些运营数据
        public RoleOperateData roleOperateData;

        //任务数据
        public TaskData taskData;

        //新手数据
        public GuideData guideData;

        //侠客的数据
        public KillerListData killerListData;

        //商店 购买商品的次数数据
        public ShopBoxData shopBoxData;

        //道具 数量缓存
        public PropData propData;

        //道具 持有的MonoId 传奇物品管理数据
        public ItemLegendMonoData ItemLegend;

        //据点 直接购买的数据
        public StrongLegendData strongLegendData;

        /// <summary>
        /// Leaves every sub-object null, so they must be filled before use.
        /// </summary>
        public Role()
        {

        }

        /// <summary>
        /// Stores the given references as they are, with no null checks, so each part must be built
        /// before the call.
        /// </summary>
        public Role(string _userName, string _passWord, RoleRes _roleRes, RoleOperateData _roleOperateData,
            TaskData _taskData, KillerListData _killerListData, GuideData _guideData, ShopBoxData _shopBoxData,
            PropData _propData, ItemLegendMonoData _itemLegend, StrongLegendData _strongLegendData)
        {
            userName = _userName;
            passWord = _passWord;
            roleRes = _roleRes;
            roleOperateData = _roleOperateData;
            taskData = _taskData;
            killerListData = _killerListData;
            guideData = _guideData;
            shopBoxData = _shopBoxData;
            propData = _propData;
            ItemLegend = _itemLegend;
            strongLegendData = _strongLegendData;
        }
    }
}
