/*
 * Holds one landform row. In AfterInit it decodes both JSON rule columns into IDProbability lists
 * with LitJson, then sums the surface rates.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

namespace HotFix_Project{
public class Landforms_Config : IConfig ,IConfigAfterInit
{
    public int ID;
    public int Type;
    public string Name;
    public string SurfaceRule;
    public string DecorationRule;

    public List<IDProbability> SurfaceRuleAfter;
    public List<IDProbability> DecorationRuleAfter;
    /// <summary>
    /// Holds the total of Rate over SurfaceRuleAfter: rates 20, 30 and 50 give 100. Decoration
    /// rates are not summed.
    /// </summary>
    public int SurfaceRateAll = 0;
    public int Key
    {
        get { return ID;}
    }

    public void AfterInit()
    {
        SurfaceRuleAfter = LitJson.JsonMapper.ToObject<List<IDProbability>>(SurfaceRule);
        DecorationRuleAfter = LitJson.JsonMapper.ToObject<List<IDProbability>>(DecorationRule);
        for (int i = 0; i < SurfaceRuleAfter.Count; i++)
        {
            SurfaceRateAll += SurfaceRuleAfter[i].Rate;
        }
    }
 
}
}
