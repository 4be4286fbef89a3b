/*
 * Loads the listed config tables at startup and serves their rows by type and id. Init creates the
 * maps and starts a coroutine that waits 0.1 s and then fills configDic through TextConverter. The
 * coroutine then runs AfterInit on rows of types implementing IConfigAfterInit and raises
 * EVENT_XML_DONE. Lookups made before that event find an empty configDic. GetConfigList builds a
 * per-type list on first use and caches it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace HotFix_Project
{
    public class XmlManager : ManagerBase<XmlManager>
    {
        /// <summary>
        /// The outer key is the config class, and the inner key is the row id.
        /// </summary>
        private Dictionary<Type, Dictionary<int, IConfig>> configDic;//<2, <1000001,config>>
        /// <summary>
        /// Cache of each type's rows as a list. It is filled from configDic on first request and
        /// reused afterwards.
        /// </summary>
        private Dictionary<Type, List<IConfig>> configListDic;

        /// <summary>
        /// Table names handed to TextConverter.
        /// </summary>
        private string[] filesToRead = new string[]{
            "Post_Config",
            "Attribute_Config",
            "Items_Config",
            "MapEditor_Config",
            "Stronghold_Config",
            "Task_Config",
            "RankList_Config",
            "Decorate_Config",
            "Const_Config",
            "MoveGoods_Config",
            "Mask_Config",
            "Guide_Config",
            "GuideShow_Config",
            "Dialog_Config",
            "BattleRange_Config",
            "BubbleTalk_Config",
            "Adbutton_Config",
            "Power_Config",
            "PowerList_Config",
            "LegendBuilding_Config",
            "Fuben_Config",
            "Treasure_Config",
             "Drop_Config",
             "Post_LegendBuilding_Config",
             "MapClick_Config",
              "PreLoadResources_Config",
            "String_cn_Config",
            "BreakThrough_Config",
            "Camera_Config",
        };//xml列表
        public override void Init()
        {
            base.Init();
            configDic = new Dictionary<Type, Dictionary<int, IConfig>>();
            configListDic = new Dictionary<Type, List<IConfig>>();
            base.StartCoroutine(LoadAllXml());
        }

        /// <summary>
        /// 延迟加载xml1
        /// </summary>
        /// <returns></returns>
        public IEnumerator LoadAllXml()
        {
            // Loading happens after one 0.1 s wait, not inside Init.
            yield return new WaitForSeconds(0.1f);
            configDic = TextConverter.GetConfigDictionaries(filesToRead);
            afterInit();
            Debug.Log("xml加载完毕");
            //回调
            EventManager.instance.DoEvent(Enum_eventID.EVENT_XML_DONE, null);
            yield return null;
        }

        private void afterInit()
        {
            foreach (var configs in configDic)
            {
                // The check is made on the config type, not on each row. Every row of a matching
                // type is cast and given AfterInit.
                if (typeof(IConfigAfterInit).IsAssignableFrom(configs.Key))
                {
                    foreach (var item in configs.Value.Values)
                    {
                        (item as IConfigAfterInit).AfterInit();
                    }
                }
            }
        }

        /// <summary>
        ///  By ID.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="id"></param>
        /// <returns></returns>
        public T GetConfigData<T>(int id) where T : class, IConfig
        {
            Dictionary<int, IConfig> config = null;
            IConfig configData = null;
            T config_t = default(T);
            // An unknown type returns null without a log. A missing id returns null with a log
            // line.
            if (configDic.TryGetValue(typeof(T), out config))
            {
                if (config.TryGetValue(id, out configData))
                {
                    // as T gives null if the stored row is of another class.
                    config_t = configData as T;
                }
                else
                {
                    Debug.Log(typeof(T) + " ID not exist:" + id);
                }
            }
            return config_t;
        }
        /// <summary>
        ///  First row of a one-row table.
        /// </summary>
        public T GetConfigData<T>() where T : class, IConfig
        {
            // Throws when the table is empty, because it indexes the first element.
            return GetConfigList<T>()[0] as T;
        }
        /// <summary>
        ///  All configs of a type.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public List<IConfig> GetConfigList<T>() where T : class, IConfig
        {
            // Covers a call made before Init has run.
            if (configListDic == null)
            {
                configListDic = new Dictionary<Type, List<IConfig>>();
            }
            List<IConfig> config = null;
            if (!configListDic.TryGetValue(typeof(T), out config))
            {
                config = new List<IConfig>();
                // Unlike GetConfigData, an unregistered type throws KeyNotFoundException here.
                foreach (var frameCfg in configDic[typeof(T)].Values)
                {
                    config.Add(frameCfg);
                }
                // The cached list keeps rows in the dictionary's enumeration order.
                configListDic.Add(typeof(T), config);
            }
            return config;
        }
    }
}
