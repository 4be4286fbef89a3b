/*
 * Holds one power row. Strongholds and scaleZhanli stay raw text and are not parsed after load.
 */
using UnityEngine;
using LitJson;

namespace HotFix_Project{
public class Power_Config : IConfig ,IConfigAfterInit
{
    public int ID;
    public string name;
    public int startZhanli;
    public string Strongholds;
    public string scaleZhanli;

    public int Key
    {
        get { return ID;}
    }

    public void AfterInit()
    {

    }
 
}
}
