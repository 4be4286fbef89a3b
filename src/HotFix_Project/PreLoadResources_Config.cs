/*
 * Holds one preload row naming a resource, with scene and resource-type numbers; nothing is
 * parsed.
 */
using UnityEngine;
using LitJson;

namespace HotFix_Project{
public class PreLoadResources_Config : IConfig ,IConfigAfterInit
{
    public int ID;
    public int scene;
    public int resType;
    public string resName;


    public int Key
    {
        get { return ID;}
    }

    public void AfterInit()
    {

    }
 
}
}
