/*
 * Lazy singleton base: the first access to instance adds T as a component on GameRoot.go,
 * returning null while GameRoot.go is null, and OnDestroy clears the cached reference so a later
 * access adds a new component.
 */
using UnityEngine;
using UnityEngine.UI;


namespace HotFix_Project
{
    public class ManagerBase<T> : MonoBehaviour
      where T : MonoBehaviour
    {
        private static T _instance;


        public static T instance
        {
            get
            {
                if (_instance == null && GameRoot.go != null)
                {
                    _instance = GameRoot.go.AddComponent<T>();
                }
                return _instance;
            }
        }

        public virtual void Init()
        {
        }


        public virtual void Clear()
        {
        }
        // /// 释放释放占有内存
        public void OnDestroy()
        {
            _instance = null;
        }
    }
}
