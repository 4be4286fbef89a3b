/*
 * Keeps item counts in a string-keyed dictionary and defines PropItem, which extends PropDataBase
 * so that changing certain item IDs has side effects. After the base class updates the count, ID
 * 1001 credits progress to the current task. ID 1002 saves the role through RoleManager and shows
 * a Gold tip for positive amounts.
 */
using ILRuntimeDemo;
using System;
using System.Collections.Generic;

namespace HotFix_Project
{
    /// <summary>
    /// 角色 道具
    /// Key:道具ID/道具Code    Value:道具数量
    /// </summary>
    [Serializable]
    public class PropData
    {
        public Dictionary<string, int> PropValueData;
        
        public PropData()
        {
            PropValueData = new Dictionary<string, int>();
        }
    }

    /// <summary>
    /// 道具Item
    /// </summary>
    [Serializable]
    public class PropItem : PropDataBase
    {
        public PropItem(int ID, string name, string iconName, int type, string quality, string text, string attrType, string effect, int count) 
            : base(ID, name, iconName, type, quality, text, attrType, effect, count)
        {
        }

        /// <summary>
        /// 加道具  加金币或武学时存档并触发相关属性
        /// </summary>
        /// <param name="num"></param>
        public override void Add(int num)
        {
            // The base update runs before any side effect below.
            base.Add(num);
            switch (ID)
            {
                case (int)Enum_Prop.Coin:
                    // Progress is credited only when a task is active and num is positive, so
                    // removals add no progress.
                    if (ManagerBase<TaskManager>.instance.GetCurrentTask() != null && num > 0)
                    {
                        ManagerBase<TaskManager>.instance.AddCurrentTaskProgress(1, num);
                    }
                    break;
                case (int)Enum_Prop.Gold:
                    // The save runs on every call for this ID whatever the sign of num; only the
                    // tip needs a positive amount.
                    ManagerBase<RoleManager>.instance.Save();
                    //增加金币时，打开弹窗 toast
                    if (num > 0)
                    {
                        GameCommon.ShowTip(new object[] { 2, "Gold" }, null);
                    }
                    break;
            }
        }

        /// <summary>
        /// 改变道具     改金币或武学时存档并触发相关属性
        /// </summary>
        /// <param name="num"></param>
        public override void Change(int num)
        {
            int oldCount = count;
            base.Change(num);
            switch (ID)
            {
                case (int)Enum_Prop.Coin:
                    {
                        // num is the new total: a rise over the old count is credited to an
                        // active task as progress.
                        bool isAdd = num > oldCount;
                        if (isAdd && ManagerBase<TaskManager>.instance.GetCurrentTask() != null && num > 0)
                        {
                            ManagerBase<TaskManager>.instance.AddCurrentTaskProgress(1, num - oldCount);
                        }
                        break;
                    }
                case (int)Enum_Prop.Gold:
                    ManagerBase<RoleManager>.instance.Save();
                    //增加金币时，打开弹窗 toast
                    if (num > 0)
                    {
                        GameCommon.ShowTip(new object[] { 2, "Gold" }, null);
                    }
                    break;
            }
        }
    }
}
