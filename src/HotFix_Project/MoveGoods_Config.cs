/*
 * Holds one move-goods row. startPos and endPos stay raw text because AfterInit does nothing, so
 * readers must parse them themselves.
 */
using UnityEngine;
using LitJson;

namespace HotFix_Project{
public class MoveGoods_Config : IConfig ,IConfigAfterInit
{
    public int ID;
    public string startPos;
    public string endPos;
    public float bhSpeed;
    public float unbhSpeed;
    public float hideTime;
    public int jgNum;
    public int person;
    public int maxGoods;

    public int Key
    {
        get { return ID;}
    }

    public void AfterInit()
    {

    }
 
}
}
