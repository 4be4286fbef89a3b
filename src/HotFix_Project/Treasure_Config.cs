/*
 * Holds one treasure row with cost, ad count, timer and art names. getReward and effectScale stay
 * raw text because AfterInit parses nothing.
 */
using UnityEngine;
using LitJson;

namespace HotFix_Project{
public class Treasure_Config : IConfig ,IConfigAfterInit
{
    public int ID;
    public string name;
    public int type;
    public string img;
    public string signImg;
    public int moneyType;
    public int moneyNum;
    public int adNum;
    public string getReward;
    public string iconBG;
    public string iconEffect;
    public string effectScale;
    public string nameBG;
    public int timer;

    public int Key
    {
        get { return ID;}
    }

    public void AfterInit()
    {

    }
 
}
}
