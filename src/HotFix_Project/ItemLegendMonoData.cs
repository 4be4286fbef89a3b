/*
 * Maps a string key to the list of ItemLegendMono entries stored under it; the constructor starts
 * the map empty.
 */
using ILRuntimeDemo;
using System;
using System.Collections.Generic;

namespace HotFix_Project
{
    /// <summary>
    /// 传奇物品数据管理（key：Counter_容器地址；Value: 物品GameObj MonoVehicleData）
    /// </summary>
    [Serializable]
    public class ItemLegendMonoData
    {
        public Dictionary<string, List<ItemLegendMono>> dict_itemMono;

        public ItemLegendMonoData()
        {
            dict_itemMono = new Dictionary<string, List<ItemLegendMono>>();
        }
    }
}
