/*
 * Keeps idle pooled objects in one stack per entityType. Push files an object under its
 * entityType. Pop returns the most recently pushed object of that type, or null. Release disposes
 * and empties every stack.
 */
using System.Collections.Generic;

namespace ILRuntimeDemo.Hotfix.Factory
{
    /// <summary>
    /// 回收器
    /// </summary>
    public class Recycler
    {
        /// <summary>
        /// The field is static and is replaced by each constructor, so all instances share the pool
        /// and a new Recycler starts it empty.
        /// </summary>
        static Dictionary<string, Stack<IRecyclableObject>> m_poolIdleObject;

        public Recycler()
        {
            m_poolIdleObject = new Dictionary<string, Stack<IRecyclableObject>>();
        }

        public IRecyclableObject Pop(string type)
        {
            // An unknown type and an empty stack both give null.
            if (!m_poolIdleObject.ContainsKey(type))
                return null;
            var stack = m_poolIdleObject[type];
            if (stack != null && stack.Count > 0)
            {
                return stack.Pop();
            }

            return null;
        }

        public void Push(IRecyclableObject obj)
        {
            Stack<IRecyclableObject> stack;
            var type = obj.entityType;
            if (!m_poolIdleObject.ContainsKey(type))
            {
                stack = new Stack<IRecyclableObject>();
                m_poolIdleObject.Add(type, stack);
            }
            stack = m_poolIdleObject[type];
            // Nothing checks for duplicates, so pushing the same object twice stores it twice and
            // Pop can return it twice.
            stack.Push(obj);
        }

        public void Release()
        {
            foreach (var item in m_poolIdleObject)
            {
                foreach (var o in item.Value)
                {
                    o.Dispose();
                }
                // The key stays after clearing, so later Pushes of that type reuse the same stack.
                item.Value.Clear();
            }
        }

        public void ReleaseOfType(string type)
        {
            if (!m_poolIdleObject.ContainsKey(type))
                return;
            // Unlike Release, this empties the stack without calling Dispose on the objects.
            m_poolIdleObject[type].Clear();
        }
    }
}
