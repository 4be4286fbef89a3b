/*
 * Local save root holding roles keyed by user name and the last login name and password, both
 * starting empty; the constructor creates an empty role dictionary.
 */
using ILRuntimeDemo;
using System.Collections.Generic;

namespace HotFix_Project
{
    /// <summary>
    /// 本地存档
    /// </summary>
    public class LocalData
    {
        /// <summary>
        /// 角色缓存
        /// <para>Key:角色UserName</para>
        /// </summary>
        public Dictionary<string, Role> dictRole;

        /// <summary>
        /// 游戏内 上一次 登录的用户名
        /// </summary>
        public string lastUserName = "";

        public string lastPassWord = "";

        public LocalData()
        {
            dictRole = new Dictionary<string, Role>();
        }
    }
}
