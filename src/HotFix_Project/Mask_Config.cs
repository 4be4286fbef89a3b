/*
 * Holds one mask row. centerPos, Strongholds and color stay raw text, enemyScale is the only
 * float, and nothing is parsed.
 */
using UnityEngine;
using LitJson;

namespace HotFix_Project{
public class Mask_Config : IConfig ,IConfigAfterInit
{
    public int ID;
    public string name;
    public string centerPos;
    public float enemyScale;
    public string Strongholds;
    public string color;


    public int Key
    {
        get { return ID;}
    }

    public void AfterInit()
    {

    }
 
}
}
