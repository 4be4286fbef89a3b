/*
 * Holds one post-image row pairing a name with an Img value; nothing is parsed.
 */
using UnityEngine;
using LitJson;

namespace HotFix_Project{
public class Post_Img_Config : IConfig ,IConfigAfterInit
{
    public int ID;
    public string name;
    public string Img;


    public int Key
    {
        get { return ID;}
    }

    public void AfterInit()
    {

    }
 
}
}
