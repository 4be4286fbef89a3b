/*
 * Holds one task row. require stays raw text beside integer type, stronghold count and reward
 * fields, and nothing is parsed.
 */
using UnityEngine;
using LitJson;

namespace HotFix_Project{
public class Task_Config : IConfig ,IConfigAfterInit
{
    public int ID;
    public string text;
    public int taskType;
    public int requireType;
    public int strongholdNum;
    public string require;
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
