/*
 * Shop purchase records keyed by string, each holding a date string and an adNum count; the
 * constructor starts with an empty dictionary.
 */
using System;
using System.Collections.Generic;

namespace HotFix_Project
{
    /// <summary>
    /// 商店 购买商品 次数/时间
    /// </summary>
    [System.Serializable]
    public class ShopBoxData
    {
        public Dictionary<string, ShopBoxItem> dict_shopBox;

        public ShopBoxData()
        {
            dict_shopBox = new Dictionary<string, ShopBoxItem>();
        }
    }

    [System.Serializable]
    public class ShopBoxItem
    {
        public string date;
        public int adNum;

        public ShopBoxItem()
        {

        }
    }
}
