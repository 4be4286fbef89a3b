/*
 * Holds one map-editor row. blocking and Blocking are two distinct fields because C# names are
 * case-sensitive.
 */
using UnityEngine;
using LitJson;

namespace HotFix_Project{
public class MapEditor_Config : IConfig ,IConfigAfterInit
{
    public int ID;
    public string name;
    public string res;
    public string blocking;
    public string Blocking;

    public int Key
    {
        get { return ID;}
    }

    public void AfterInit()
    {

    }
 
}
}
