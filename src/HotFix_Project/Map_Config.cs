/*
 * Defines IDProbability, the entry type LitJson fills from JSON rule text. Also holds one map row
 * whose CreateRule JSON is decoded by AfterInit into a list of those entries.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

namespace HotFix_Project{
/// <summary>
/// Carries the map row's columns plus Rate, so one type holds the map, surface, decoration and
/// landform rule entries decoded across these tables.
/// </summary>
public class IDProbability
{
    public int ID;
    public int Name;
    public string CreateRule;
    public int Width;
    public int Height;
    public int Type;
    public int NeedLevel;
    public string NeedResource;
    public string name;
    public int gridNumberX;
    public int gridNumberY;
    public string Blocking;
    /// <summary>
    /// The weight that Landforms_Config sums into SurfaceRateAll.
    /// </summary>
    public int Rate;
}

public class Map_Config : IConfig ,IConfigAfterInit
{
    public int ID;
    public int Name;
    public string CreateRule;
    public int Width;
    public int Height;
    public int Type;
    public int NeedLevel;
    public string NeedResource;
    public string name;
    public int gridNumberX;
    public int gridNumberY;
    public string Blocking;

    public List<IDProbability> CreateRuleAfter;
    public int Key
    {
        get { return ID;}
    }

    public void AfterInit()
    {
        CreateRuleAfter = LitJson.JsonMapper.ToObject<List<IDProbability>>(CreateRule);
    }
 
}
}
