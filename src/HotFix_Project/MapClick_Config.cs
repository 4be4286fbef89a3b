/*
 * Holds one map-click row of effect name, money, type, amount, click count and timing values, all
 * left as loaded.
 */
using UnityEngine;
using LitJson;

namespace HotFix_Project{
public class MapClick_Config : IConfig ,IConfigAfterInit
{
    public int ID;
    public string effectName;
    public int money;
    public int type;
    public float num;
    public int clickNum;
    public int showTime;
    public int intervalTime;

    public int Key
    {
        get { return ID;}
    }

    public void AfterInit()
    {

    }
 
}
}
