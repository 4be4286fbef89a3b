/*
 * Holds follower records keyed by ID string. Each KillerDataItem stores flags, a building ID and a
 * killerZhanLi value. ComputeRoleZhanLi walks these records but decides ownership through
 * KillerListController.
 */
using System;
using System.Collections.Generic;

namespace HotFix_Project
{
    /// <summary>
    /// 侠客数据（Key:侠客ID）
    /// </summary>
    [Serializable]
    public class KillerListData
    {
        public Dictionary<string, KillerDataItem> dictID_KillerData;

        public KillerListData()
        {
            dictID_KillerData = new Dictionary<string, KillerDataItem>();
        }
    }

    [Serializable]
    public class KillerDataItem
    {
        public int ID;
        public bool isGetatable;
        public bool isHave;
        public bool isEnter;
        public int buildingID;
        public int killerZhanLi;

        public KillerDataItem()
        {

        }

        /// <summary>
        /// Copies each argument into its matching field; the empty constructor leaves every field
        /// at its default.
        /// </summary>
        public KillerDataItem(int _id, bool _isGetatable, bool _isHave, bool _isEnter, int _buildingID, int _killerZhanLi)
        {
            ID = _id;
            isGetatable = _isGetatable;
            isHave = _isHave;
            isEnter = _isEnter;
            buildingID = _buildingID;
            killerZhanLi = _killerZhanLi;
        }
    }
}
