/*
 * Holds one guide row of stage, stronghold, task, priority, end and show IDs; AfterInit leaves
 * them as loaded.
 */
using UnityEngine;
using LitJson;

namespace HotFix_Project{
public class Guide_Config : IConfig ,IConfigAfterInit
{
    public int ID;
    public int Stage;
    public int strongholdId;
    public int taskId;
    public int priority;
    public int endId;
    public int showId;

    public int Key
    {
        get { return ID;}
    }

    public void AfterInit()
    {

    }
 
}
}
