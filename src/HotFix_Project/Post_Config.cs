/*
 * Holds one post row tied to a building by buildingId, with price, transport and speed numbers
 * plus model, skin and attribute text. nameCoordinate, decorateId and addAttr stay raw text
 * because AfterInit is empty, so readers must parse them.
 */
using UnityEngine;
using LitJson;

namespace HotFix_Project{
public class Post_Config : IConfig ,IConfigAfterInit
{
    public int ID;
    public string name;
    public int level;
    public int buttonType;
    public int buildingId;
    public int price;
    public float transportTime;
    public int efficiency;
    public int zhanli;
    public string nameCoordinate;
    public float speed;
    public string model;
    public string decorateId;
    public string addAttr;
    public string attrText;
    public string text;
    public int unLock;
    public string skin;
    public string action;
    public int attrId;
    public int RotationY;
    public float scale;


    public int Key
    {
        get { return ID;}
    }

    public void AfterInit()
    {

    }
 
}
}
