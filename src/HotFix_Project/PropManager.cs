/*
 * Builds a lazy table of PropItem objects, one per item config, the first time ItemsDic is read.
 * Each item's count comes from the role's saved prop values, or 0 if none is saved, and its icon
 * comes from the item atlas when present. The table is built once, so role data and sprites must
 * be loaded before the first access. The enum overloads cast to the int ID and forward. Every
 * per-ID method ignores unknown IDs or returns a default: 0, an empty string or null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HotFix_Project
{
    public class PropManager : ManagerBase<PropManager>
    {
        /// <summary>
        /// Null until the first read of ItemsDic builds it.
        /// </summary>
        private Dictionary<int, PropItem> itemsDic;
        public override void Init()
        {
            base.Init();
        }

        public Dictionary<int, PropItem> ItemsDic
        {
            get
            {

                if (itemsDic == null)
                {
                    itemsDic = new Dictionary<int, PropItem>();

                    // A missing atlas leaves spriteDic null, and every item then has no sprite.
                    Dictionary<string, Sprite> spriteDic = SpriteManager.instance.GetSprites(Enum_Altas.altas_Item.ToString());
                    List<IConfig> itemConfigs = XmlManager.instance.GetConfigList<Items_Config>();
                    for (int i = 0; i < itemConfigs.Count; i++)
                    {
                        Items_Config item = itemConfigs[i] as Items_Config;
                        PropItem newItem;
                        if (RoleManager.instance.role.propData.PropValueData != null)
                        {
                            // Saved counts are keyed by the ID as a string. Config ID 1001 looks
                            // up the key "1001".
                            if (RoleManager.instance.role.propData.PropValueData.ContainsKey(item.ID.ToString()))
                            {
                                newItem = new PropItem(item.ID, item.name, item.iconName
                                    , item.type, item.quality, item.text, item.attrType, item.effect, RoleManager.instance.role.propData.PropValueData[item.ID.ToString()]);
                            }else
                            {
                                newItem = new PropItem(item.ID, item.name, item.iconName
                                , item.type, item.quality, item.text, item.attrType, item.effect,0);
                            }
                        
                        }else
                        {
                            newItem = new PropItem(item.ID, item.name, item.iconName
                                , item.type, item.quality, item.text, item.attrType, item.effect, 0);
                        }
                    

                        if (spriteDic != null && spriteDic.ContainsKey(newItem.iconName))
                        {
                            newItem.sprite = spriteDic[newItem.iconName];
                        }
                        // If two configs share an ID, the first one is kept.
                        if (!itemsDic.ContainsKey(item.ID))
                        {
                            itemsDic.Add(item.ID, newItem);
                        }
                    }
                }
                return itemsDic;
            }
        }


        public void Add(Enum_Prop prop, int num)
        {
            // The enum's numeric value must equal the item config ID for the lookup to find
            // anything.
            Add((int)prop, num);
        }
        public void Cut(Enum_Prop prop, int num)
        {
            Cut((int)prop, num);
        }
        public void Change(Enum_Prop prop, int num)
        {
            Change((int)prop, num);
        }
        public int GetPropCount(Enum_Prop prop)
        {
            return GetPropCount((int)prop);
        }
        public Sprite GetPropSprite(Enum_Prop prop)
        {
            return GetPropSprite((int)prop);
        }
        public void AddCountChangedEvent(Enum_Prop propID, Action<int> changed)
        {
            AddCountChangedEvent((int)propID, changed);
        }
        public void RemoveCountChangedEvent(Enum_Prop propID, Action<int> changed)
        {
            RemoveCountChangedEvent((int)propID, changed);
        }
        public void ClearCountChangedEvent(Enum_Prop propID)
        {
            ClearCountChangedEvent((int)propID);
        }

        #region 道具个数改变事件

        /// <summary>
        ///添加道具个数改变事件
        /// </summary>
        public void AddCountChangedEvent(int propID, Action<int> changed)
        {
            if (ItemsDic.ContainsKey(propID))
            {
                ItemsDic[propID].AddPropChangedEvent(changed);
            }
        }

        /// <summary>
        /// 移除道具个数改变事件
        /// </summary>
        public void RemoveCountChangedEvent(int propID, Action<int> changed)
        {
            if (ItemsDic.ContainsKey(propID))
            {
                ItemsDic[propID].RemovePropChangedEvent(changed);
            }
        }

        /// <summary>
        /// 获取道具图标
        /// </summary>
        public Sprite GetPropSprite(int propID)
        {
            if (ItemsDic.ContainsKey(propID))
            {
                return ItemsDic[propID].sprite;
            }
            return null;
        }

        /// <summary>
        /// 清除道具个数改变事件
        /// </summary>
        public void ClearCountChangedEvent(int propID)
        {
            if (ItemsDic.ContainsKey(propID))
            {
                ItemsDic[propID].ClearChangedEvent();
            }
        }
        #endregion

        #region 增加、减少、改变 道具个数
        /// <summary>
        /// 改变道具个数
        /// </summary>
        /// <param name="propID">道具编号</param>
        /// <param name="num">负数为消耗，正数为增加</param>
        public void Change(int propID, int num)
        {
            if (ItemsDic.ContainsKey(propID))
            {
                ItemsDic[propID].Change(num);
            }
        }

        /// <summary>
        /// 增加道具
        /// </summary>
        public void Add(int propID, int num)
        {
            if (ItemsDic.ContainsKey(propID))
            {
                ItemsDic[propID].Add(num);
            }
        }

        /// <summary>
        /// 减少道具
        /// </summary>
        public void Cut(int propID, int num)
        {
            if (ItemsDic.ContainsKey(propID))
            {
                ItemsDic[propID].Cut(num);
            }
        }
        #endregion

        /// <summary>
        /// 根据指定数量增加所有道具的数量
        /// </summary>
        public void AddAllProp(int num)
        {
            foreach (var item in ItemsDic)
            {
                // Writes the count field directly instead of going through PropItem.Add.
                item.Value.count += num;
            }
        }

        #region PropItem实现了IDatabase接口,拥有的功能

        /// <summary>
        /// 获取道具的所有信息
        /// </summary>
        public ILRuntimeDemo.PropDataBase GetPropInfo(int propID)
        {
            if (ItemsDic.ContainsKey(propID))
            {
                // The PropItem itself is returned through its PropDataBase type.
                return ItemsDic[propID];
            }
            return null;
        }

        /// <summary>
        /// 获取某种道具的数量
        /// </summary>
        public int GetPropCount(int propID)
        {
            if (ItemsDic.ContainsKey(propID))
            {
                return ItemsDic[propID].GetCount();
            }
            return 0;
        }

        /// <summary>
        /// 获取道具名字
        /// </summary>
        public string GetPropName(int propID)
        {
            if (ItemsDic.ContainsKey(propID))
            {
                return ItemsDic[propID].name;
            }
            return "";
        }

        /// <summary>
        /// 获取道具类型
        /// </summary>
        public int GetPropType(int propID)
        {
            if (ItemsDic.ContainsKey(propID))
            {
                return ItemsDic[propID].type;
            }
            return 0;
        }
        #endregion
        /// <summary>
        /// 获取所有道具的信息，以字符串形式存储，格式为 道具编号:道具名字:道具个数_
        /// </summary>
        public string GetAllPropInfo()
        {
            string strAll = "";
            foreach (var item in ItemsDic)
            {
                // With items 1 "A" count 3 and 2 "B" count 0, the result is "1:A:3_2:B:0_" with a
                // trailing underscore. An empty table gives "". Entries come in dictionary
                // enumeration order.
                strAll += item.Key + ":" + item.Value.name + ":" + item.Value.count + "_";
            }

            return strAll;
        }
    }
}
