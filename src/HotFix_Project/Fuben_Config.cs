/*
 * Holds one fuben row linked to a stronghold by strongholdId, with enemy text and reward numbers;
 * AfterInit does nothing.
 */
using UnityEngine;
using LitJson;

namespace HotFix_Project{
public class Fuben_Config : IConfig ,IConfigAfterInit
{
    public int ID;
    public int strongholdId;
    public int num;
    public int zhanli;
    public string enemyName;
    public string enemyAttr;
    public int rewardType;
    public int reward;


    public int Key
    {
        get { return ID;}
    }

    public void AfterInit()
    {

    }
 
}
}
