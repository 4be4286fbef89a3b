/*
 * Holds one surface row of resource and thumbnail names, left as loaded by an empty AfterInit.
 */
using UnityEngine;
using LitJson;

namespace HotFix_Project{
public class Surface_Config : IConfig ,IConfigAfterInit
{
    public int ID;
    public string Resource;
    public string Thumbnail;


    public int Key
    {
        get { return ID;}
    }

    public void AfterInit()
    {

    }
 
}
}
