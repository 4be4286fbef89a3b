/*
 * Holds one row of camera settings: zoom limits, slide speed, the zoom used while operating, the
 * event-point time and the scroll zoom speed. Key exposes ID as the lookup key IConfig requires,
 * and AfterInit does nothing.
 */
using UnityEngine;

namespace HotFix_Project
{
    public class Camera_Config : IConfig, IConfigAfterInit
    {
        /// <summary>
        /// ID
        /// </summary>
        public int ID;

        /// <summary>
        /// 最大视野
        /// </summary>
        public int maxSize;

        /// <summary>
        /// 最小视野
        /// </summary>
        public int minSize;

        /// <summary>
        /// 滑动速度
        /// </summary>
        public int speed;

        /// <summary>
        /// 操作时的视野大小
        /// </summary>
        public float operateSize;

        /// <summary>
        /// 事件点时间
        /// </summary>
        public float lookupTime;

        /// <summary>
        /// 滚动时的视野变化速度
        /// </summary>
        public float scaleSpeed;

        /// <summary>
        /// Two rows with the same ID produce the same key.
        /// </summary>
        public int Key => ID;

        public void AfterInit()
        {
        }
    }
}
