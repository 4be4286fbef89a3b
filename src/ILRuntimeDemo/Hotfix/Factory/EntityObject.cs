/*
 * Base for pooled objects. The factory marks an instance live with InstanceInFactory and retires
 * it with ReleaseInFactory. The subclass's Release runs once per retirement, however often
 * ReleaseInFactory is called, until InstanceInFactory resets the flag.
 */
namespace ILRuntimeDemo.Hotfix.Factory
{
    public abstract class EntityObject : IRecyclableObject
    {
        private bool m_isReleased;
        public bool IsReleased { get { return m_isReleased; } }
        protected abstract void Release();
        public abstract void Dispose();
        /// <summary>
        /// 是否被销毁，供释放后调用时使用
        /// </summary>
        public bool IsDispose;

        /// <summary>
        /// 实体类型
        /// </summary>
        public string entityType { get; set; }

        internal void InstanceInFactory()
        {
            m_isReleased = false;
        }

        internal void ReleaseInFactory()
        {
            if (!m_isReleased)
            {
                Release();
                m_isReleased = true;
            }
        }

        /// <summary>
        /// Returns the full type name, which can differ from entityType, the key Recycler pools
        /// under.
        /// </summary>
        public string GetRecycleType()
        {
            return GetType().FullName;
        }
    }
}
