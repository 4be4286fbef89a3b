/*
 * Holds one guide-script row whose lowercase id field is separate from the ID key.
 */
using UnityEngine;
using LitJson;

namespace HotFix_Project{
public class GuideScript_Config : IConfig ,IConfigAfterInit
{
    public int ID;
    public int id;
    public string text;

    public int Key
    {
        get { return ID;}
    }

    public void AfterInit()
    {

    }
 
}
}
