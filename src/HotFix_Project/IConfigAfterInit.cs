/*
 * Declares a single parameterless AfterInit hook for configuration types.
 */
using UnityEngine;
namespace HotFix_Project
{
    public interface IConfigAfterInit
    {
        /// <summary>
        /// 所有配置表都init之后再执行
        /// </summary>
        void AfterInit();
    }
}
