/*
 * Holds one legend-building row. In AfterInit it splits legType, legpostLv and legpostImg on
 * commas into string arrays.
 */
using UnityEngine;
using LitJson;

namespace HotFix_Project{
public class LegendBuilding_Config : IConfig ,IConfigAfterInit
{
    public int ID;
    public string name;
    public string sceneTex;
    public string img;
    public string frameImg;
    public int item1_Id;
    public int item1_Num;
    public int item2_Id;
    public int item2_Num;
    public int cost;
    public string detailImg;
    public string detailText;
    public string detail;
    public string legType;
    public string legpostLv;
    public string legpostImg;
    public float yAxisOffset;
    public float xAxisOffset;
    public string paper;
    public string wood;
    public int maxLegLv;

    /// <summary>
    /// Filled only by AfterInit and null before it runs.
    /// </summary>
    public string[] arr_legType;
    public string[] arr_legpostLv;
    public string[] arr_legpostImg;

    public int Key
    {
        get { return ID;}
    }

    public void AfterInit()
    {
        // Each column is split on its own. For example, "a,b,c" gives three items, and an empty
        // column gives one empty string.
        arr_legType = legType.Split(',');
        arr_legpostLv = legpostLv.Split(',');
        arr_legpostImg = legpostImg.Split(',');
    }
 
}
}
