/*
 * Holds one item row. quality, attrType, effect and iconQuality stay text, while limits, use
 * values and count are integers. AfterInit does no further parsing.
 */
using UnityEngine;
using LitJson;

namespace HotFix_Project{
public class Items_Config : IConfig ,IConfigAfterInit
{
    public int ID;
    public string name;
    public string iconName;
    public int type;
    public string quality;
    public string text;
    public string attrType;
    public string effect;
    public int saveLimit;
    public string iconQuality;
    public int limitLv;
    public int useType;
    public int useVal;
    public int count;

    public int Key
    {
        get { return ID;}
    }

    public void AfterInit()
    {

    }
 
}
}
