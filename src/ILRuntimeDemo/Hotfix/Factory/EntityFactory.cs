/*
 * Creates pooled entities by entityType. InstanceEntity reuses an idle object that the Recycler
 * holds under that type when it is of the asked class, else makes a new one, and keeps it live.
 * ReleaseEntity retires every live object of a type, Release every live object. Objects retired
 * here or by their own ReleaseInFactory go back to the Recycler in ClearReleasedObjects, which
 * GameRoot hooks to GameCtrl.OnFixedUpdate.
 */
using System.Collections.Generic;

namespace ILRuntimeDemo.Hotfix.Factory
{
    /// <summary>
    /// 实体工厂
    /// </summary>
    public static class EntityFactory
    {
        static Recycler m_recycler;

        /// <summary>
        /// Live objects by entityType.
        /// </summary>
        static Dictionary<string, List<EntityObject>> m_liveObjects;

        public static void Init()
        {
            m_recycler = new Recycler();
            m_liveObjects = new Dictionary<string, List<EntityObject>>();
        }

        public static T InstanceEntity<T>(string entityType) where T : EntityObject, new()
        {
            // One type can pool several classes (GuideAction), so an idle object of another class
            // goes back and a new one is made.
            T obj;
            IRecyclableObject idle = m_recycler.Pop(entityType);
            if (idle is T)
            {
                obj = (T)idle;
            }
            else
            {
                if (idle != null)
                {
                    m_recycler.Push(idle);
                }
                obj = new T();
            }

            obj.entityType = entityType;
            obj.InstanceInFactory();

            List<EntityObject> list;
            if (!m_liveObjects.TryGetValue(entityType, out list))
            {
                list = new List<EntityObject>();
                m_liveObjects.Add(entityType, list);
            }
            list.Add(obj);
            return obj;
        }

        public static void ReleaseEntity(string entityType)
        {
            List<EntityObject> list;
            if (!m_liveObjects.TryGetValue(entityType, out list))
                return;
            // A Release can create or retire other entities, so this walks a copy.
            foreach (var obj in list.ToArray())
            {
                obj.ReleaseInFactory();
            }
        }

        /// <summary>
        /// Moves the released live objects into the Recycler.
        /// </summary>
        public static void ClearReleasedObjects()
        {
            foreach (var item in m_liveObjects)
            {
                var list = item.Value;
                for (int i = list.Count - 1; i >= 0; i--)
                {
                    if (list[i].IsReleased)
                    {
                        m_recycler.Push(list[i]);
                        list.RemoveAt(i);
                    }
                }
            }
        }

        public static void Release()
        {
            foreach (var type in new List<string>(m_liveObjects.Keys))
            {
                ReleaseEntity(type);
            }
        }
    }
}
