/*
 * Base for scene objects whose prefab comes from an asset bundle: Create queues the download of
 * res from the bundle type in enumAbType, DownCallBack instantiates it, assigns gameObject and
 * transform, and then calls Init. Once the object exists, another Create skips the download and
 * calls Enter.
 */
using ILRuntimeDemo.Hotfix.Factory;
using UnityEngine;

namespace HotFix_Project
{
    public abstract class SceneObjectController : EntityObject, IGamePlayer
    {
        protected abstract void Init();

        protected abstract void Enter();

        public GameObject gameObject { get; set; }

        public Transform transform { get; set; }

        protected virtual Enum_abType enumAbType { get; set; }

        public void Create(string res)
        {
            if (gameObject != null)
            {
                Enter();
                return;
            }
            ManagerBase<DownLoadManager>.instance.AddDown(res, enumAbType, DownCallBack);
        }
        void DownCallBack(object[] obj)
        {
            // Empty or missing results leave the object uncreated, and Init is not called.
            if (obj == null || obj.Length < 1)
            {
                return;
            }
            GameObject go = obj[0] as GameObject;
            this.gameObject = GameObjectUtils.Instantiate(go);
            transform = gameObject.transform;
            Init();
        }
    }
}
