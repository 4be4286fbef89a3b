/*
 * Holds one stronghold row. AfterInit pulls two counts from diziNum, and the row serves per-level
 * image positions and Y offsets. Positions are parsed once, on the first GetImagePos call, and
 * cached. Offsets are split again on every call.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

namespace HotFix_Project{
public class Stronghold_Config : IConfig ,IConfigAfterInit
{
    public int ID;
    public string name;
    public int maxLv;
    public int atkType;
    public int function;
    public string entrancePos;
    public string nameCoordinate;
    public string attackRequire;
    public int battleValue;
    public string enemyImg;
    public string enemyBuildingDescribe;
    public float addMaskScale;
    public string enemyMagic;
    public int displayRequire;
    public string enemy;
    public int watchLv;
    public string imageLv1;
    public string imagePos;
    public string mapImg;
    public string mapImgPos;
    public string diziNum;
    public string transportReq;
    public string transportEnd;
    public string postType;
    public string postLv;
    public string postImg;
    public string yAxisOffset;

    public int fightNumPT;
    public int fightNumJY;

    List<Vector2> imagePositions;

    public Vector2 GetImagePos(int lv)
    {
        // Shifts the level to a zero-based index, but levels 1 and 2 both map to index 1, so entry
        // 0 is never returned.
        lv--;
        if (lv == 0)
        {
            lv = 1;
        }

        if (imagePositions == null)
        {
            imagePositions = new List<Vector2>();
            var lvPos = this.imagePos.Split(';');
            foreach (var item in lvPos)
            {
                var v2 = StringUtils.ParsePos(item);
                imagePositions.Add(v2);
            }
        }

        return imagePositions[lv];
    }

    public float GetYAxisOffset(int lv)
    {
        if(string.IsNullOrEmpty(this.yAxisOffset))
        {
            return 0;
        }

        var offsetArr = this.yAxisOffset.Split(',');
        for (int i = 0; i < offsetArr.Length; i++)
        {
            // Here lv is the index itself, unlike in GetImagePos. With "0,1.5,2", level 1 returns
            // 1.5, and any level past the end returns 0.
            if(i == lv)
            {
                return float.Parse(offsetArr[i]);
            }
        }

        return 0;
    }

    public int Key
    {
        get { return ID;}
    }

    public void AfterInit()
    {
        if (diziNum != "0")
        {
            // Keeps the second number of each of the first two pairs: "1,5;2,8" gives fightNumPT 5
            // and fightNumJY 8. The text "0" leaves both at 0.
            fightNumPT = int.Parse(diziNum.Split(';')[0].Split(',')[1]);
            fightNumJY = int.Parse(diziNum.Split(';')[1].Split(',')[1]);
        }

    }
}
}
