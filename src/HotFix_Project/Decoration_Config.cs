/*
 * Holds one decoration row of resource and thumbnail names, kept as loaded because AfterInit is
 * empty.
 */
using UnityEngine;
using LitJson;

namespace HotFix_Project{
public class Decoration_Config : IConfig ,IConfigAfterInit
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
