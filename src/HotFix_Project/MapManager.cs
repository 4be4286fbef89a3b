/*
 * Keeps the loaded game maps, keyed by their enum. Loading reads the map config by the enum's int
 * value, loads a new GameMap, stores it and raises a load event. Unloading unloads the map, drops
 * it and raises an unload event.
 */
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine;

namespace HotFix_Project
{
    public class MapManager : ManagerBase<MapManager>
    {
        private Dictionary<Enum_GameMap, GameMap> gameMapList;
        public override void Init()
        {
            base.Init();
            gameMapList = new Dictionary<Enum_GameMap, GameMap>();
        }

        public void LoadGameMap(Enum_GameMap enumMap, UnityAction callBack = null)
        {
            // Creates the table if Init has not run yet.
            if (gameMapList == null)
                Init();
            int mapid = (int)enumMap;
            MapEditor_Config mapconfig= XmlManager.instance.GetConfigData<MapEditor_Config>(mapid);
            GameMap gameMap = new GameMap();
            gameMap.Load(mapconfig, callBack);
            // Dictionary.Add throws if the same map is loaded twice without being unloaded first.
            gameMapList.Add(enumMap, gameMap);
            // The load event carries the int map ID, while the unload event carries the enum
            // value.
            EventManager.instance.DoEvent(Enum_eventID.EVENT_LOADMAP, mapid);
        }
        public void UnGameLoad(Enum_GameMap enumMap)
        {
            // The indexer throws when the map is not loaded.
            gameMapList[enumMap].UnLoad();
            gameMapList.Remove(enumMap);
            EventManager.instance.DoEvent(Enum_eventID.EVENT_UNLOADMAP, enumMap);
        }
        public GameMap GetMap(Enum_GameMap enumMap)
        {
            if (gameMapList.ContainsKey(enumMap))
                return gameMapList[enumMap];
            else
                return null;
        }

    }
}
