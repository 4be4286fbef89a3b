/*
 * Holds one ad-button row as public fields; AfterInit is empty, so every column, including imgPos,
 * keeps the raw text or number it was loaded with.
 */
using UnityEngine;
using LitJson;

namespace HotFix_Project{
public class Adbutton_Config : IConfig ,IConfigAfterInit
{
    public int ID;
    public string adName;
    public string text;
    public int money;
    public int type;
    public float num;
    public int showTime;
    public int intervalTime;
    public int maxTime;
    public string altasName;
    public string imgName;
    public string imgPos;
    public string uiPrefab;
    public int Key
    {
        get { return ID;}
    }

    public void AfterInit()
    {

    }
 
}
}
