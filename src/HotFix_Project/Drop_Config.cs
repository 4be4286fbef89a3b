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
        var entries = this.itemId.Split(';');
        listItemID = new List<ItemRewardClass>();

        int totalWeight = 0;
        int itemWeight = 0;
        for (int i = 0; i < entries.Length; i++)
        {
            var fields = entries[i].Split(',');
            itemWeight = int.Parse(fields[1]);
            totalWeight += itemWeight;
            listItemID.Add(new ItemRewardClass(fields[0], itemWeight, fields[2], fields[3], totalWeight));
        }
    }

    public void WeightRandom()
    {
        var weight = 0;

        for (int i = 0; i < listItemID.Count; i++)
        {
            listItemID[i].isShow = false;
            weight += listItemID[i].itemWeight;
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
        public int itemWeight;
        public int limitDown;
        public int limitUp;
        public int weight;
        public bool isShow;
        public int count;

        public ItemRewardClass(string _id,int _itemWeight,string _limitDown,string _limitUp,int _weight)
        {
            this.id = int.Parse(_id);
            this.itemWeight = _itemWeight;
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
