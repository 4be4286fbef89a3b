/*
 * Holds one legend-building post row. It has the same columns as the post row, minus buildingId
 * and transportTime. Coordinate, decoration and attribute text stay unparsed because AfterInit is
 * empty.
 */
using UnityEngine;
using LitJson;

namespace HotFix_Project{
public class Post_LegendBuilding_Config : IConfig ,IConfigAfterInit
{
    public int ID;
    public string name;
    public int level;
    public int buttonType;
    public int price;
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
