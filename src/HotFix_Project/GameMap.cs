/*
 * Loads a map prefab by name through DownLoadManager and keeps the instance. The download callback
 * instantiates it on layer 8, attaches MapScript, reads its size, parents it under the game root
 * without keeping world position, then calls callBack. UnLoad destroys it. GetMapBounds and
 * GetMapPos need a completed Load, since mapScript is null otherwise.
 */
using UnityEngine;
using UnityEngine.Events;

namespace HotFix_Project
{
    public class GameMap
    {
        private MapScript mapScript;
        public Vector3 Size { get; private set; }
        public GameObject MapGameObject { get; private set; }

        public void Load(MapEditor_Config map, UnityAction callBack)
        {
            ManagerBase<DownLoadManager>.instance.AddDown(map.res, Enum_abType.Map, objs =>
            {
                var go = objs[0] as GameObject;
                MapGameObject = Object.Instantiate(go);
                MapGameObject.layer = 8;
                mapScript = MapGameObject.AddComponent<MapScript>();
                Size = mapScript.getMapSize();
                MapGameObject.transform.SetParent(GameRoot.GameRootGo.transform, false);
                callBack();
            });
        }

        public void UnLoad()
        {
            mapScript = null;
            if (MapGameObject != null)
            {
                UnityEngine.Object.Destroy(MapGameObject);
                MapGameObject = null;
            }
        }

        public Bounds GetMapBounds()
        {
            return mapScript.GetMapBounds();
        }

        public Vector3 GetMapPos()
        {
            return mapScript.GetMapPos();
        }
    }
}
