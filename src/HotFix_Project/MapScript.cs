/*
 * Exposes the bounds and position of the SpriteRenderer on the child named Map, caching that
 * renderer on first lookup.
 */
using UnityEngine;

namespace HotFix_Project
{
    public class MapScript : MonoBehaviour
    {
        Vector3 mapSize;//地图大小
        SpriteRenderer mapRenderer;
        void Start()
        {
        }
        public Vector3 getMapSize()
        {
            return mapSize;
        }
        public Bounds GetMapBounds()
        {
            if(mapRenderer == null)
            {
                Transform map = this.transform.Find("Map");
                if (map != null)
                {
                    mapRenderer = map.GetComponent<SpriteRenderer>();
                    return mapRenderer.bounds;
                }
            }
            return mapRenderer.bounds;
        }
        /// <summary>
        /// Reads the cached renderer, so GetMapBounds must have been called first.
        /// </summary>
        public Vector3 GetMapPos()
        {
            return mapRenderer.transform.position;
        }
    }
}
