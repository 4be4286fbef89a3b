/*
 * Holds a row with only its ID key and an empty AfterInit.
 */
using UnityEngine;
using LitJson;

namespace HotFix_Project{
public class Test_Config : IConfig ,IConfigAfterInit
{
    public int ID;

    public int Key
    {
        get { return ID;}
    }

    public void AfterInit()
    {

    }
 
}
}
