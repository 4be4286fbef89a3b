/*
 * Holds one dialog row with a timer and up to five speaker slots. Each slot is a res, name,
 * direction and text column sharing the same numeric suffix. AfterInit leaves them all as raw
 * text, so readers pick a slot by its suffix.
 */
using UnityEngine;
using LitJson;

namespace HotFix_Project{
public class Dialog_Config : IConfig ,IConfigAfterInit
{
    public int ID;
    public float timer;
    public string res_1;
    public string name_1;
    public string direction_1;
    public string text_1;
    public string res_2;
    public string name_2;
    public string direction_2;
    public string text_2;
    public string res_3;
    public string name_3;
    public string direction_3;
    public string text_3;
    public string res_4;
    public string name_4;
    public string direction_4;
    public string text_4;
    public string res_5;
    public string name_5;
    public string direction_5;
    public string text_5;
    public string res;


    public int Key
    {
        get { return ID;}
    }

    public void AfterInit()
    {

    }
 
}
}
