using UnityEngine;

namespace HotFix_Project
{
    public class MapScript : MonoBehaviour
    {
        Vector3 mapSize;//地图大小
        SpriteRenderer sp;
        void Start()
        {
        }
        public Vector3 getMapSize()
        {
            return mapSize;
        }
        public Bounds GetMapBounds()
        {
            if(sp == null)
            {
                Transform map = this.transform.Find("Map");
                if (map != null)
                {
                    sp = map.GetComponent<SpriteRenderer>();
                    return sp.bounds;
                }
            }
            return sp.bounds;
        }
        public Vector3 GetMapPos()
        {
            return sp.transform.position;
        }
    }
}
