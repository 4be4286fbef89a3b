/*
 * Holds one drop row and, in AfterInit, parses its itemId text into reward entries that carry
 * cumulative weights. WeightRandom then marks at most one entry as shown by drawing an index below
 * the total weight. Each entry's Suiji rolls its own count between its limits. AfterInit must run
 * before WeightRandom, because the list is built there.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

namespace HotFix_Project{
public class Drop_Config : IConfig ,IConfigAfterInit
{
    public int ID;
    public string name;
    public string itemId;
    public List<ItemRewardClass> listItemID;

    public int Key
    {
        get { return ID;}
    }

    public void AfterInit()
    {
        // Entries are separated by ';' and each has the form "id,weight,min,max". For example,
        // "5,10,1,3;6,30,2,2" gives cumulative weights 10 and 40.
        var str = this.itemId.Split(';');
        listItemID = new List<ItemRewardClass>();

        int num = 0;
        int perfect = 0;
        for (int i = 0; i < str.Length; i++)
        {
            var strs = str[i].Split(',');
            perfect = int.Parse(strs[1]);
            num += perfect;
            var ic = new ItemRewardClass(strs[0], perfect, strs[2], strs[3], num);
            listItemID.Add(ic);
        }
    }

    public void WeightRandom()
    {
        var weight = 0;

        for (int i = 0; i < listItemID.Count; i++)
        {
            listItemID[i].isShow = false;
            weight += listItemID[i].perfect;
        }

        // Random.Range with ints excludes the upper bound. With cumulative weights 10 and 40, an
        // index of 0 to 9 picks the first entry and 10 to 39 picks the second.
        var index = UnityEngine.Random.Range(0, weight);

        for (int i = 0; i < listItemID.Count; i++)
        {
            if (index < listItemID[i].weight)
            {
                listItemID[i].isShow = true;
                break;
            }
        }
    }

    public class ItemRewardClass
    {
        public int id;
        public int perfect;
        public int limitDown;
        public int limitUp;
        public int weight;
        public bool isShow;
        public int count;

        public ItemRewardClass(string _id,int _perfect,string _limitDown,string _limitUp,int _weight)
        {
            this.id = int.Parse(_id);
            this.perfect = _perfect;
            this.limitDown = int.Parse(_limitDown);
            this.limitUp = int.Parse(_limitUp);
            this.weight = _weight;
        }

        public void Suiji()
        {
            // The int overload excludes its upper bound, so adding 1 makes limitUp reachable:
            // limits 1 and 3 give 1, 2 or 3.
            count = UnityEngine.Random.Range(limitDown, limitUp + 1);
        }
    }

}
}
