/*
 * Repeating timer: after each period of time seconds it calls a callback that returns whether to
 * stop. True fires OnEnd and sets isEnd; false zeroes the elapsed time so the next period starts.
 */
using ILRuntimeDemo.Hotfix.Factory;
using System;
using UnityEngine;

namespace HotFix_Project
{
    public class TimerLoop : EntityObject
    {
        public delegate bool _callback();
        public bool isEnd;
        private float updateTime;
        public float time;

        public System.Action OnStart;

        public _callback callback;
        public System.Action OnEnd;
        public System.Action<float> OnProgress;

        protected override void Release()
        {
            // Release and Dispose zero the elapsed time and drop the start, end and progress
            // handlers, leaving isEnd false; callback is kept.
            isEnd = false;
            updateTime = 0f;
            OnStart = null;
            OnEnd = null;
            OnProgress = null;
        }
        public override void Dispose()
        {
            isEnd = false;
            updateTime = 0f;
            OnStart = null;
            OnEnd = null;
            OnProgress = null;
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
                // Progress starts again from 0 after every period because updateTime is zeroed
                // when callback returns false.
                double progress = Convert.ToDouble(updateTime) / Convert.ToDouble(time);
                if (progress > 1)
                {
                    OnProgress(1f);
                }
                else
                {
                    OnProgress((float)progress);
                }
            }
            // Without a callback the timer never fires and keeps accumulating time, with progress
            // held at 1.
            if (updateTime >= time && callback != null)
            {
                if (callback())
                {
                    if (OnEnd != null)
                    {
                        OnEnd();
                    }
                    isEnd = true;
                }
                else
                {
                    updateTime = 0f;
                }
            }
        }
    }
}
