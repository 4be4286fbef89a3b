/*
 * Holds one topography row. In AfterInit it decodes LandformsID as a JSON array and
 * NearLandformsID as a JSON object mapping string keys to arrays, both into IDProbability entries.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

namespace HotFix_Project{
public class Topographic_Config : IConfig ,IConfigAfterInit
{
    public int ID;
    public int Name;
    public string Thumbnail;
    public int CreateType;
    public string LandformsID;
    public string NearLandformsID;
    /// <summary>
    /// Not decoded by AfterInit; stays raw text.
    /// </summary>
    public string ConstLandformsID;

    public List<IDProbability> LandformsIDAfter;
    public Dictionary<string,List<IDProbability>> NearLandformsIDAfter;
    public int Key
    {
        get { return ID;}
    }

    public void AfterInit()
    {
        LandformsIDAfter = LitJson.JsonMapper.ToObject<List<IDProbability>>(LandformsID);
        NearLandformsIDAfter = LitJson.JsonMapper.ToObject<Dictionary<string, List<IDProbability>>>(NearLandformsID);
    }
 
}
}
