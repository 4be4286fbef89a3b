/*
 * Pools inactive GameObjects by name under a persistent SpawnPool parent. InitPrefab registers a
 * template and GetGo hands out the head of a name's list. CollectObject returns objects to the
 * pool, either at once or after a delay through a coroutine. Clear destroys every pooled object
 * and empties the table.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace HotFix_Project
{
    public class PoolManager : ManagerBase<PoolManager>
    {
        public Dictionary<string, List<GameObject>> dict_pool ;
        public GameObject pool;
        public override void Init()
        {
            base.Init();

            // Reuses an existing object named SpawnPool if the scene already has one.
            pool = GameObject.Find("SpawnPool");
            if (pool == null)
            {
                pool = new GameObject("SpawnPool");
            }
        
            dict_pool = new Dictionary<string, List<GameObject>>();

            // Keeps the pool parent, and the inactive objects under it, across scene loads.
            GameObject.DontDestroyOnLoad(pool.gameObject);
        }


        /// <summary>
        /// Pooled by the object's current name, so a later GetGo must use exactly that name.
        /// </summary>
        public void InitPrefab(GameObject tempGo)
        {
            tempGo.SetActive(false);
            if (!dict_pool.ContainsKey(tempGo.name))
            {
                dict_pool.Add(tempGo.name, new List<GameObject>());
            }
            dict_pool[tempGo.name].Add(tempGo);

            tempGo.SetActive(false);
            tempGo.transform.SetParent(pool.transform);
        }

        public override void Clear()
        {
            base.Clear();
            foreach (var item in dict_pool)
            {
                for (int i = item.Value.Count - 1; i >= 0; i--)
                {
                    // Destroyed Unity objects compare equal to null, so entries already destroyed
                    // elsewhere are skipped.
                    if(item.Value[i]!=null)
                        GameObject.Destroy(item.Value[i]);
                }
            }

            dict_pool.Clear();
        }

        public GameObject GetGo(string goName)
        {

            if (dict_pool.ContainsKey(goName) && dict_pool[goName].Count > 0)
            {
                // When only one object is left it is cloned first, so a name's list never runs
                // empty through GetGo. For a list holding just the template, a clone is appended
                // and the template at index 0 is handed out, which leaves the clone in the list.
                if (dict_pool[goName].Count == 1)
                {
                    GameObject clone = GameObject.Instantiate(dict_pool[goName][0]);
                    clone.name = goName;
                    dict_pool[goName].Add(clone);
                }
                // The returned object is still inactive and parented to the pool, so the caller
                // must activate it and move it.
                GameObject go = dict_pool[goName][0];

                dict_pool[goName].RemoveAt(0);
            
                return go;
            }

            // Null for unknown names and for lists emptied by Clear.
            return null;
        }





        /// <summary>
        /// 失活放回池中
        /// </summary>
        /// <param name="_go"></param>
        public void CollectObject(GameObject _go)
        {
            if (_go == null)
                return;

            // Keyed by current name. Clones renamed in GetGo rejoin their original list, while an
            // object with a different name starts a new list.
            if (!dict_pool.ContainsKey(_go.name))
            {
                dict_pool.Add(_go.name, new List<GameObject>());
            }
            dict_pool[_go.name].Add(_go);
            _go.SetActive(false);
            _go.transform.SetParent(pool.transform);
        }

        /// <summary>
        /// 协程延时，回收资源
        /// </summary>
        /// <param name="go"></param>
        /// <param name="delay"></param>
        public void CollectObject(GameObject go, float delay)
        {
            // The object is returned to the pool only after delay seconds of the coroutine's wait.
            StartCoroutine(CollectDelay(go, delay));
        }
        private IEnumerator CollectDelay(GameObject go, float delay)
        {
            yield return new WaitForSeconds(delay);
            CollectObject(go);
        }
    }
}
