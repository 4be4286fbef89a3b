/*
 * Records the legendary building bought for each outpost, keyed by outpost ID; listConfig holds
 * Post_LegendBuilding_Config IDs whose efficiency AddCoinTruck adds to truck income.
 */
using System;
using System.Collections.Generic;

namespace HotFix_Project
{
    /// <summary>
    /// 记录 据点担惊题建造的传奇建筑（Key:据点ID）
    /// </summary>
    [Serializable]
    public class StrongLegendData
    {
        public Dictionary<string, StrongLegendItem> dict_strongLegend;

        public StrongLegendData()
        {
            dict_strongLegend = new Dictionary<string, StrongLegendItem>();
        }
    }

    [Serializable]
    public class StrongLegendItem
    {
        public int legendBuildID;
        public List<int> listConfig;

        public StrongLegendItem()
        {

        }

        /// <summary>
        /// Only this constructor creates listConfig; the empty one leaves it null.
        /// </summary>
        public StrongLegendItem(int _legendBuildID)
        {
            legendBuildID = _legendBuildID;
            listConfig = new List<int>();
        }
    }
}
