/*
 * Turns tab-separated config tables into dictionaries of IConfig objects keyed by each row's Key.
 * The object type comes from the table name in the HotFix_Project namespace. GetConfigDictionaries
 * loads each table's text from a plain file or an asset bundle and passes it to Deserialize, while
 * GetOneConfig parses text the caller already has. Values go by reflection into public fields
 * named in the header row.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using HotFix_Project;

namespace HotFix_Project
{
public class TextConverter
{
    /// <summary>
    /// Holds the split lines of the table being parsed; each call to Deserialize replaces it.
    /// </summary>
    private static string[] lineContents;

    /// <summary>
    /// 将读出来的数据反序列化到字典中
    /// </summary>
    /// <param name="fileName"></param>
    /// <param name="content"></param>
    /// <param name="dict"></param>
    public static Type Deserialize(string fileName, string content, Dictionary<int, IConfig> dict)
    {
        // The table name must match a class name in HotFix_Project exactly, since the type is
        // looked up by that name.
        System.Type configType = System.Type.GetType("HotFix_Project." + fileName);
        if (string.IsNullOrEmpty(content))
        {
            Debug.LogError(fileName + " not exist!");
            // Empty content leaves dict empty but still returns the type, so callers still get a
            // dictionary entry.
            return configType;
        }
        else
        {
            // With CRLF text, splitting on '\r' leaves a leading '\n' on each line; the per-field
            // Trim removes it.
            if (content.Contains("\r"))
            {
                lineContents = content.Split('\r');
            }
            else
            {
                lineContents = content.Split('\n');
            }
            
            string[] nameLine = lineContents[1].Split('\t');
            for(int i = 3; i < lineContents.Length; i++)
            {
                IConfig config = Activator.CreateInstance(configType) as IConfig;
                    string[] perLineContents = lineContents[i].Split('\t');
            // A line with no tab, such as a blank trailing line, ends parsing, and any rows after
            // it are ignored.
            if (perLineContents.Length == 1)
                        break;
                    for(int j = 0; j < perLineContents.Length && j < nameLine.Length; j++)
                    {
                        try
                        {
                            // Columns with no matching public field are ignored. ChangeType
                            // converts the trimmed text to the field's type, so "12" becomes int
                            // 12. If a conversion fails, it is logged and the field keeps its
                            // default.
                            var fieldInfo = config.GetType().GetField(nameLine[j].Trim());
                            if(fieldInfo != null)
                            {
                                fieldInfo.SetValue(config, (Convert.ChangeType(perLineContents[j].Trim(), fieldInfo.FieldType)));
                            }
                        }
                        catch(Exception e)
                        {
                            Debug.LogError(e);
                            Debug.LogError(fileName + ":" + nameLine[j] + ":" + perLineContents[j]);
                        }
                    }

                try
                {
                    // Dictionary.Add throws on a repeated Key, so the first row with that key
                    // stays in and the later one is logged.
                    dict.Add(config.Key, config);
                }
                catch (Exception e)
                {
                    Debug.LogError("Duplicate Key:" + e);
                    Debug.LogError(fileName +":"+config.Key);
                }
            }
        }
        return configType;
    }
        /// <summary>
        /// 将所有配置表返回
        /// </summary>
        /// <param name="filenames"></param>
        /// <returns></returns>
        public static Dictionary<Type, Dictionary<int, IConfig>> GetConfigDictionaries(string[] filenames)
        {
            Dictionary<Type, Dictionary<int, IConfig>> dictDict = new Dictionary<Type, Dictionary<int, IConfig>>();
            for (int i = 0; i < filenames.Length; i++)
            {
                string fileName = filenames[i];
                string content = "";

                // When useAssetBundle is false, content stays empty, so every table yields an
                // empty dictionary and an error log.
                if (GameRoot.uiroot.useAssetBundle)
                {
                    if (GameRoot.uiroot.cehuaXML)
                    {
                        content = File.ReadAllText(Application.streamingAssetsPath + "/CEHUA/Config/" + fileName + ".txt");
                    }
                    else
                    {

                        // The bundle file name is lowercased, but the asset inside it is loaded by
                        // the table name as given.
                        AssetBundle ab = AssetBundle.LoadFromFile(GameData.ABPath + "assets/hotupdateresources/config/" + fileName.ToLower() + ".ab");
                        TextAsset textAsset = ab.LoadAsset<TextAsset>(fileName);
                        content = textAsset.text;
                        ab.Unload(true);
                    }
                }
                Dictionary<int, IConfig> dict = new Dictionary<int, IConfig>();
                Type configType = Deserialize(fileName, content, dict);
                // Each table name must resolve to a different type, because Add rejects a type
                // that is already present.
                dictDict.Add(configType, dict);
            }
            return dictDict;
        }
        /// <summary>
        /// 获取单个配置表
        /// </summary>
        /// <param name="type_name"></param>
        /// <param name="content"></param>
        /// <param name="config_dict"></param>
        /// <param name="type"></param>
        public static void GetOneConfig(string type_name, string content, out Dictionary<int, HotFix_Project.IConfig> config_dict, out System.Type type)
        {
            config_dict = new Dictionary<int, IConfig>();
            type = Deserialize(type_name, content, config_dict);
        }
    }
}
