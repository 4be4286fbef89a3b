/*
 * Holds one row with world width and height as integers; AfterInit leaves them unchanged.
 */
using UnityEngine;
using LitJson;

namespace HotFix_Project{
public class Constants_Config : IConfig ,IConfigAfterInit
{
    public int ID;
    public int WorldWidth;
    public int WorldHeight;


    public int Key
    {
        get { return ID;}
    }

    public void AfterInit()
    {

    }
}
}
