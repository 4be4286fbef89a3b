/*
 * Holds one power-range row. IsThisRange maps a player value to a mask scale, or returns 0 when
 * the value falls outside the range.
 */
using UnityEngine;
using LitJson;

namespace HotFix_Project{
public class BattleRange_Config : IConfig ,IConfigAfterInit
{
    public int ID;
    public string battleVal;
    public float maskScale;
    public float maskMin;
    public int Key
    {
        get { return ID;}
    }

    public void AfterInit()
    {

    }

    /// <summary>
    /// 是否属于这个战力范围
    /// </summary>
    public float IsThisRange(long playerZl, int maxID)
    {
        var bounds = battleVal.Split(',');
        // A single item means only an exact match counts.
        if (bounds.Length == 1)
        {
            if (playerZl == float.Parse(bounds[0]))
            {
                return maskScale;
            }
            else
            {
                return 0;
            }
        }
        else
        {
            float start = float.Parse(bounds[0]);
            float end = float.Parse(bounds[1]);
            if (playerZl >= start && playerZl <= end)
            {
                // Linear map onto [maskMin, maskScale]: with start 100, end 200, maskMin 0.5 and
                // maskScale 1, a value of 150 gives 0.5*0.5+0.5 = 0.75.
                return (playerZl - start) / (end - start) * (maskScale - maskMin) + maskMin;
            }
            else
            {
                // Only the row whose ID equals maxID caps values above its end at maskScale.
                if(maxID == ID && playerZl > end)
                {
                    return maskScale;
                } else
                {
                    return 0;
                }
            }
        }

    }
}
}
