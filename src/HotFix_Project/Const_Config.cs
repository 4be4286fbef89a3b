/*
 * Holds one constant row: a float value with no post-load step.
 */
using UnityEngine;
using LitJson;

namespace HotFix_Project{
public class Const_Config : IConfig ,IConfigAfterInit
{
    public int ID;
    public float value;

    public int Key
    {
        get { return ID;}
    }

    public void AfterInit()
    {

    }
 
}
}
