/*
 * Holds one breakthrough row of name, music, atlas and sprite text; AfterInit is empty, so the
 * fields stay as loaded.
 */
using UnityEngine;
using LitJson;

namespace HotFix_Project{
public class BreakThrough_Config : IConfig ,IConfigAfterInit
{
    public int ID;
    public string Name;
    public string MusicName;
    public string altas;
    public string sprite;


    public int Key
    {
        get { return ID;}
    }

    public void AfterInit()
    {

    }
 
}
}
