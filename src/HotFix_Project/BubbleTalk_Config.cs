/*
 * Holds one bubble-talk row of text plus timing, probability and type numbers; AfterInit leaves
 * every field exactly as loaded.
 */
using UnityEngine;
using LitJson;

namespace HotFix_Project{
public class BubbleTalk_Config : IConfig ,IConfigAfterInit
{
    public int ID;
    public string bubbleText;
    public int duration;
    public int checkTime;
    public int probability;
    public int Type;


    public int Key
    {
        get { return ID;}
    }

    public void AfterInit()
    {

    }
 
}
}
