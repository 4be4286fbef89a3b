/*
 * Holds one text string under its ID; AfterInit leaves it unchanged.
 */
using UnityEngine;
using LitJson;

namespace HotFix_Project{
public class String_cn_Config : IConfig ,IConfigAfterInit
{
    public int ID;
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
