/*
 * One-shot countdown stepped by EnterFrame: it fires OnStart on the first step, reports capped
 * progress on every step, and once the elapsed time reaches time it calls callback, then OnEnd,
 * and sets isEnd.
 */
using ILRuntimeDemo.Hotfix.Factory;
using System;
using UnityEngine;

namespace HotFix_Project
{
    public class Timer : EntityObject
    {
        public bool isEnd;
        private float updateTime;
        public float time;

        public System.Action OnStart;
        public System.Action OnEnd;
        public System.Action callback;
        public System.Action<float> OnProgress;

        /// <summary>
        /// Release and Dispose mark the timer ended and drop all handlers, so a reused instance
        /// carries no old handlers and restarts from zero.
        /// </summary>
        protected override void Release()
        {
            isEnd = true;
            updateTime = 0f;
            this.OnStart = null;
            this.OnEnd = null;
            this.OnProgress = null;
            this.callback = null;
        }
        public override void Dispose()
        {
            isEnd = true;
            updateTime = 0f;
            this.OnStart = null;
            this.OnEnd = null;
            this.OnProgress = null;
            this.callback = null;
        }
        public void Clear()
        {
            // Marks the timer ended without firing callback or OnEnd.
            isEnd = true;
        }
        public void EnterFrame()
        {
            updateTime += Time.deltaTime;
            if (OnStart != null)
            {
                OnStart();
                OnStart = null;
            }
            if (OnProgress != null)
            {
                // Fraction of time elapsed, capped at 1: with time 2, 0.5 s gives 0.25 and 3 s
                // gives 1.
                double progress=Convert.ToDouble(updateTime) / Convert.ToDouble(time);
                if (progress>1)
                {
                    OnProgress(1f);
                }
                else
                {
                    OnProgress((float)progress);
                }
            }
            if (updateTime >= time)
            {
                if (callback != null)
                {
                    callback();
                }

                if (OnEnd != null)
                {
                    OnEnd();
                }
                isEnd = true;
            }
        }
    }
}
