/*
 * Keeps the live Timer, TimerLoop and Timewait objects, made through EntityFactory, and ticks them
 * from GameCtrl.FixedUpdate. An object that has ended (isEnd) is released to the factory, and one
 * released from outside (ReleaseInFactory) is dropped without another tick.
 */
using System;
using System.Collections.Generic;
using ILRuntimeDemo.Hotfix.Factory;

namespace HotFix_Project
{
    /// <summary>
    /// 计时器管理
    /// </summary>
    public class TimerManager : ManagerBase<TimerManager>
    {
        private List<Timer> timerList;
        private List<TimerLoop> timerLoopList;
        private List<Timewait> timewaitList;

        public override void Init()
        {
            base.Init();
            timerList = new List<Timer>();
            timerLoopList = new List<TimerLoop>();
            timewaitList = new List<Timewait>();
        }

        /// <summary>
        /// Calls callBack once, seconds from now.
        /// </summary>
        public Timer AddTimer(float seconds, Action callBack)
        {
            Timer timer = EntityFactory.InstanceEntity<Timer>(Enum_Entity.Timer.ToString());
            timer.isEnd = false;
            timer.time = seconds;
            timer.callback = callBack;
            timerList.Add(timer);
            return timer;
        }

        /// <summary>
        /// Calls cb every interval seconds until it returns true.
        /// </summary>
        public TimerLoop AddTimerLoop(float interval, TimerLoop._callback cb)
        {
            TimerLoop timerLoop = EntityFactory.InstanceEntity<TimerLoop>(Enum_Entity.TimerLoop.ToString());
            timerLoop.isEnd = false;
            timerLoop.time = interval;
            timerLoop.callback = cb;
            timerLoopList.Add(timerLoop);
            return timerLoop;
        }

        /// <summary>
        /// A stopwatch that counts while started, until its Destroy.
        /// </summary>
        public Timewait AddTimewait()
        {
            Timewait timewait = EntityFactory.InstanceEntity<Timewait>(Enum_Entity.Timewait.ToString());
            timewait.isEnd = false;
            timewaitList.Add(timewait);
            return timewait;
        }

        public void EnterFrame()
        {
            // Callbacks can add or release timers, so each list is ticked from a copy.
            Tick(timerList, timer => timer.isEnd, timer => timer.EnterFrame());
            Tick(timerLoopList, timerLoop => timerLoop.isEnd, timerLoop => timerLoop.EnterFrame());
            Tick(timewaitList, timewait => timewait.isEnd, timewait => timewait.EnterFrame());

            Sweep(timerList, timer => timer.isEnd);
            Sweep(timerLoopList, timerLoop => timerLoop.isEnd);
            Sweep(timewaitList, timewait => timewait.isEnd);
        }

        /// <summary>
        /// Ticks each one that is neither released nor ended.
        /// </summary>
        private static void Tick<T>(List<T> list, Func<T, bool> isEnd, Action<T> enterFrame) where T : EntityObject
        {
            foreach (var item in list.ToArray())
            {
                if (!item.IsReleased && !isEnd(item))
                    enterFrame(item);
            }
        }

        /// <summary>
        /// Releases to the factory and drops each one that is released or ended.
        /// </summary>
        private static void Sweep<T>(List<T> list, Func<T, bool> isEnd) where T : EntityObject
        {
            for (int i = list.Count - 1; i >= 0; i--)
            {
                if (list[i].IsReleased || isEnd(list[i]))
                {
                    list[i].ReleaseInFactory();
                    list.RemoveAt(i);
                }
            }
        }
    }
}
