/*
 * Saved counts of two account resources, resDiamonds and resMusic, both zero on a new instance.
 */
using ILRuntimeDemo;
using System;

namespace HotFix_Project
{
    /// <summary>
    /// 角色资源
    /// </summary>
    [Serializable]
    public class RoleRes
    {
        /// <summary>
        /// 游戏券数量
        /// </summary>
        public int resDiamonds;

        /// <summary>
        /// 武学（Fm）数量
        /// </summary>
        public int resMusic;

        public RoleRes()
        {

        }
    }
}
