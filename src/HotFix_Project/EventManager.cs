/*
 * Event bus keyed by string. Typed ids are converted to their enum name, so Enum_eventID.X and the
 * string "X" reach the same listeners. eventPool holds the live listeners. savedPool holds the
 * listeners added with save set to true, and ClearEvent copies them back after wiping eventPool.
 * cachePool keeps the last arguments of an event fired while it had no listeners, and AddEvent
 * replays them whenever a listener is added for that id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace HotFix_Project
{
    public class EventManager : ManagerBase<EventManager>
    {

        /// <summary>
        /// Live listeners per id. RemoveEvent drops an id entirely once its list is empty, so an id
        /// is either absent or has listeners.
        /// </summary>
        private Dictionary<string, List<Action<object[]>>> eventPool;
        /// <summary>
        /// 保存的：一切重新开始时不会被清除
        /// </summary>
        private Dictionary<string, List<Action<object[]>>> savedPool;

        /// <summary>
        /// 缓存池
        /// </summary>
        private Dictionary<string, object[]> cachePool;

        public override void Init()
        {
            base.Init();
            eventPool = new Dictionary<string, List<Action<object[]>>>();
            savedPool = new Dictionary<string, List<Action<object[]>>>();
            cachePool = new Dictionary<string, object[]>();
        }

        public void AddEvent(Enum_eventID id, Action<object[]> eh, bool save = false)
        {
            AddEvent(id.ToString(), eh, save);
        }

        public void AddEvent(Enum_netApi id, Action<object[]> eh, bool save = false)
        {
            AddEvent(id.ToString(), eh, save);
        }
        public void AddEvent(ActionCode id, Action<object[]> eh, bool save = false)
        {
            AddEvent(id.ToString(), eh, save);
        }


        /// <summary>
        /// Adding the same delegate again is ignored; List.Contains compares delegates by method
        /// and target. The save flag records the handler in savedPool separately, even when it was
        /// already live.
        /// </summary>
        public void AddEvent(string id, Action<object[]> eh, bool save = false)
        {
            if (eventPool.ContainsKey(id))
            {
                if (!eventPool[id].Contains(eh))
                {
                    eventPool[id].Add(eh);
                }
            }
            else
            {
                List<Action<object[]>> list = new List<Action<object[]>>();
                list.Add(eh);
                eventPool.Add(id, list);
            }

            //保存方法
            if (save)
            {
                if (savedPool.ContainsKey(id))
                {
                    if (!savedPool[id].Contains(eh)) savedPool[id].Add(eh);
                }
                else
                {
                    List<Action<object[]>> list = new List<Action<object[]>>();
                    list.Add(eh);
                    savedPool.Add(id, list);
                }
            }

            //缓存池
            if (cachePool.ContainsKey(id))
            {
                // A cached entry is never removed, so every later AddEvent for this id calls Do
                // again, and Do runs all listeners of the id, not only the new one. Example: fire
                // "A" with no listener, then add h1, and h1 runs; then add h2, and h1 and h2 both
                // run.
                object[] cachedObjs = cachePool[id];
                Do(id, cachedObjs);
            }

        }


        public void DoEvent(Enum_eventID id, params object[] objs)
        {
            Do(id.ToString(), objs);
        }

        public void DoEvent(Enum_netApi id, params object[] objs)
        {
            Do(id.ToString(), objs);
        }
        public void DoEvent(ActionCode id, params object[] objs)
        {
            Do(id.ToString(), objs);
        }

        public void DoEvent(string id,params object[] objs)
        {
            Do(id.ToString(), objs);
        }


        /// <summary>
        /// Runs the listeners in list order. If there are none, the arguments are cached for replay
        /// instead.
        /// </summary>
        private void Do(string id,params object[] objs)
        {
            if (eventPool.ContainsKey(id))
            {
                int count = eventPool[id].Count;
                for (int i = 0; i < count; i++)
                {
                    // A handler whose Target is null, which in .NET is true for static methods, is
                    // removed rather than called.
                    Action<object[]> eh = eventPool[id][i];
                    if (eh.Target != null)
                    {
                        //如果委托的方法还未失效
                        try
                        {
                            eh(objs);
                        }
                        catch (Exception e)
                        {
                            // Logs the event id before rethrowing. Listeners after the failing one
                            // do not run for this call.
                            Debug.Log(id);
                            throw e;
                        }
                        

                        // A handler may have removed the whole id, for example through
                        // RemoveEvent; the loop stops then.
                        if (!eventPool.ContainsKey(id))
                        {
                            return;
                        }

                        //防止高频率添加移除方法
                        // The index steps back only when the listener just called no longer sits at i.
                        if (count != eventPool[id].Count)
                        {
                            count = eventPool[id].Count;
                            if (i >= count || eventPool[id][i] != eh)
                                i--;
                        }
                    }
                    else
                    {
                        eventPool[id].RemoveAt(i);
                        count--;
                        i--;
                    }

                }
            }
            else
            {
                // Only the most recent arguments are kept, overwriting earlier ones.
                if (cachePool.ContainsKey(id))
                {
                    //如果没有任何方法
                    cachePool[id] = objs;
                }
                else
                {
                    //如果没有任何方法
                    cachePool.Add(id, objs);
                }
            }
        }


        public void RemoveEvent(Enum_eventID id)
        {
            RemoveEvent(id.ToString());
        }

        public void RemoveEvent(Enum_netApi id)
        {
            RemoveEvent(id.ToString());
        }
        public void RemoveEvent(ActionCode id)
        {
            RemoveEvent(id.ToString());
        }

        /// <summary>
        /// Drops every listener for the id. savedPool and cachePool are left alone, so saved
        /// listeners come back at the next ClearEvent and cached arguments still replay.
        /// </summary>
        public void RemoveEvent(string id)
        {
            if (eventPool.ContainsKey(id))
            {
                eventPool.Remove(id);
            }
        }

        public void RemoveEvent(Enum_eventID id, Action<object[]> eh)
        {
            RemoveEvent(id.ToString(), eh);
        }

        public void RemoveEvent(Enum_netApi id, Action<object[]> eh)
        {
            RemoveEvent(id.ToString(), eh);
        }
        public void RemoveEvent(string id, Action<object[]> eh)
        {
            // Removes a single handler and drops the id once its list is empty. savedPool keeps
            // its copy of the handler.
            if (eventPool.ContainsKey(id) && eventPool[id].Contains(eh))
            {
                eventPool[id].Remove(eh);
                if (eventPool[id].Count == 0)
                {
                    RemoveEvent(id);
                }
            }
        }




        /// <summary>
        /// 清除事件
        /// </summary>
        public void ClearEvent()
        {

            // Each saved list is copied, so that later edits to eventPool leave savedPool
            // unchanged. Cached arguments survive the clear.
            eventPool.Clear();
            foreach (var item in savedPool.Keys)
            {
                List<Action<object[]>> tempList = new List<Action<object[]>>();

                for (int i = 0; i < savedPool[item].Count; i++)
                {
                    tempList.Add(savedPool[item][i]);
                }
                eventPool.Add(item, tempList);
            }
        }
    }
}
