/*
 * Holds one rank-list row with identity, art and requirement columns and four stat groups. Each
 * stat group is a base integer plus quality and rate text. AfterInit is empty, so bornPos,
 * addRatioType, addRatio and the quality and rate columns stay raw text for readers to parse.
 */
using UnityEngine;
using LitJson;

namespace HotFix_Project{
public class RankList_Config : IConfig ,IConfigAfterInit
{
    public int ID;
    public int attrId;
    public int rankId;
    public int typeId;
    public string rank;
    public string name;
    public string sex;
    public string model;
    public string halfModel;
    public string face;
    public string detailImg;
    public string detailText;
    public int requireType;
    public int require;
    public string bornPos;
    public string addRatioType;
    public string addRatio;
    public int atk;
    public string atkQuality;
    public string atkRate;
    public int hp;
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
    public string dftAnim;
    public string qipao;
    /// <summary>
    /// Text here, unlike the integer diziType column in Attribute_Config.
    /// </summary>
    public string diziType;
    public int strongholdNum;

    public int Key
    {
        get { return ID;}
    }

    public void AfterInit()
    {

    }
 
}
}
