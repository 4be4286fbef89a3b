/*
 * Holds one fight-test row and, in AfterInit, parses bornPos into a Vector2Int and the four
 * effect-name and effect-info columns into arrays. Name columns split on commas. Info columns turn
 * every '|' into a comma first, which gives one flat float list. Columns holding the literal text
 * "null" are skipped, leaving their arrays null.
 */
using UnityEngine;
using LitJson;

namespace HotFix_Project{
public class FightTest_Config : IConfig ,IConfigAfterInit
{
    public int ID;
    public string name;
    public int bornBuild;
    public string bornPos;
    public string camp;
    public string model;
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

    /// <summary>
    /// Set only by AfterInit. An array stays null when its column reads "null".
    /// </summary>
    public string[] changeFightEffectArr;
    public float[] changeFightEffectInfoArr;
    public string[] attackEffectArr;
    public float[] attackEffectInfoArr;
    public string[] hitEffectArr;
    public float[] hitEffectInfoArr;
    public string[] deathEffectArr;
    public float[] deathEffectInfoArr;
    public Vector2Int v2Born;

    public int Key
    {
        get { return ID;}
    }

    public void AfterInit()
    {
        // bornPos must hold at least two integers separated by a comma. For example, "3,-2" gives
        // (3, -2), and any parts after the second are ignored.
        var coords = this.bornPos.Split(',');
        this.v2Born = new Vector2Int(int.Parse(coords[0]), int.Parse(coords[1]));


        // The check is against the text "null" written in the table, not against a null reference.
        if (changeFightEffect != "null")
        {
            changeFightEffectArr = changeFightEffect.Split(',');
        }

        if (changeFightEffectInfo != "null")
        {
            // Example: "0.2,1|0.4" becomes {0.2, 1, 0.4}. float.Parse uses the current culture and
            // rejects empty pieces.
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
