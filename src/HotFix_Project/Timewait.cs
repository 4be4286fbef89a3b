/*
 * Stopwatch stepped by EnterFrame: Start zeroes and runs it, GetTimer reads the elapsed seconds,
 * and End stops it and returns them.
 */
using ILRuntimeDemo.Hotfix.Factory;
using UnityEngine;

namespace HotFix_Project
{
    public class Timewait : EntityObject
    {
        private bool isRun;

        private float updateTime;

        public bool isEnd;

        public void Start()
        {
            updateTime = 0;
            isRun = true;
        }

        public float End()
        {
            isRun = false;
            return updateTime;
        }

        public float GetTimer()
        {
            return updateTime;
        }
        /// <summary>
        /// Stops and zeroes the stopwatch and sets isEnd, unlike End, which keeps the reading.
        /// </summary>
        public void Destroy()
        {
            isRun = false;
            updateTime = 0;
            isEnd = true;
        }

        public void EnterFrame()
        {
            // Time only accrues between Start and End or Destroy.
            if (isRun)
            {
                updateTime += Time.deltaTime;
            }
        }

        protected override void Release()
        {
            isRun = false;
            updateTime = 0;
        }
        public override void Dispose()
        {
            isRun = false;
            updateTime = 0;
        }
    }
}
