/*
 * Holds one decorate row whose rotation and coordinate stay raw text; AfterInit does no parsing,
 * so readers must parse them.
 */
using UnityEngine;
using LitJson;

namespace HotFix_Project{
public class Decorate_Config : IConfig ,IConfigAfterInit
{
    public int ID;
    public int type;
    public int clickId;
    public string name;
    public string rotation;
    public string coordinate;
    public string img;


    public int Key
    {
        get { return ID;}
    }

    public void AfterInit()
    {

    }
 
}
}
