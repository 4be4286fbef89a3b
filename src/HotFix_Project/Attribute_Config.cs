/*
 * Holds one character-attribute row and, in AfterInit, turns its four effect-name and effect-info
 * text columns into arrays. Name columns are split on commas into string arrays. Info columns
 * first have every '|' replaced by a comma, so they become one flat float list. A column holding
 * the literal text "null" is skipped and its array stays null, so anything reading these arrays
 * must check for null.
 */
using UnityEngine;
using LitJson;

namespace HotFix_Project{
public class Attribute_Config : IConfig ,IConfigAfterInit
{
    public int ID;
    public string name;
    public string sex;
    public string model;
    public string face;
    public int diziType;
    public int atk;
    public string atkQuality;
    public string atkRate;
    public int constitution;
    public string hpQuality;
    public string hpRate;
    public int iq;
    public string iqQuality;
    public string iqRate;
    public int understand;
    public string understandQuality;
    public string understandRate;
    public string arms;
    public string skill;
    public string prefab;
    public string skinNormal;
    public string skinFight;
    public string changeFightEffect;
    public string changeFightEffectInfo;
    public string attackEffect;
    public string attackEffectInfo;
    public string hitEffect;
    public string hitEffectInfo;
    public string deathEffect;
    public string deathEffectInfo;
    public string defaultAnim;
    public string atkAnim;
    public string victoryAnim;
    public string deathAnim;
    public int hp;
    public string atkType;
    public float atkRange;
    public int atkVal;
    public float atkAfterTime;
    public float atkDelayTime;
    public float bulletSpeed;
    public float atkSpeed;
    public float moveSpeed;
    public float patrolSpeed;
    public float patrolRange;
    public float warnRange;
    public float addRatio;
    public int bodyId;
    public int faceId;

    /// <summary>
    /// Filled only by AfterInit. Each array stays null until AfterInit runs, or when its column
    /// reads "null".
    /// </summary>
    public string[] changeFightEffectArr;
    public float[] changeFightEffectInfoArr;
    public string[] attackEffectArr;
    public float[] attackEffectInfoArr;
    public string[] hitEffectArr;
    public float[] hitEffectInfoArr;
    public string[] deathEffectArr;
    public float[] deathEffectInfoArr;

    public int Key
    {
        get { return ID;}
    }

    public void AfterInit()
    {
        // The sentinel is the literal four-letter text "null" written in the table, not a null
        // reference.
        if (changeFightEffect != "null")
        {
            changeFightEffectArr = changeFightEffect.Split(',');
        }

        if (changeFightEffectInfo != "null")
        {
            // Example: "0.5,1|2,3" becomes "0.5,1,2,3" and then {0.5, 1, 2, 3}, so the '|'
            // grouping is lost. float.Parse uses the current culture and throws on any empty or
            // non-numeric piece.
            changeFightEffectInfoArr = System.Array.ConvertAll(changeFightEffectInfo.Replace('|', ',').Split(','), float.Parse);
        }
        if (attackEffect != "null")
        {
            attackEffectArr = attackEffect.Split(',');
        }

        if (attackEffectInfo != "null")
        {
            attackEffectInfoArr = System.Array.ConvertAll(attackEffectInfo.Replace('|', ',').Split(','), float.Parse);
        }

        if (hitEffect != "null")
        {
            hitEffectArr = hitEffect.Split(',');
        }

        if (hitEffectInfo != "null")
        {
            hitEffectInfoArr = System.Array.ConvertAll(hitEffectInfo.Replace('|', ',').Split(','), float.Parse);
        }

        if (deathEffect != "null")
        {
            deathEffectArr = deathEffect.Split(',');
        }

        if (deathEffectInfo != "null")
        {
            deathEffectInfoArr = System.Array.ConvertAll(deathEffectInfo.Replace('|', ',').Split(','), float.Parse);
        }

    }
 
}
}
