/*
 * Runs coroutines under string names so they can be stopped by name later. A name stays registered
 * until StopCor or Clear removes it, and StartCor with a name that is already registered does
 * nothing, even when a different enumerator is passed.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

namespace HotFix_Project
{
    public class CoroutineManager : ManagerBase<CoroutineManager>
    {
        public Dictionary<string, IEnumerator> ieDic;

        public override void Init()
        {
            base.Init();
            ieDic = new Dictionary<string, IEnumerator>();
        }

        public void StartCor(string corName,IEnumerator ie)
        {
            if (ieDic.ContainsKey(corName)) {
                return;
            }
            ieDic.Add(corName, ie);
            StartCoroutine(ie);
        }

        public void StopCor(string corName)
        {
            if (!ieDic.ContainsKey(corName))
            {
                return;
            }
            IEnumerator ie = ieDic[corName];
            StopCoroutine(ie);
            ieDic.Remove(corName);
        }

        /// <summary>
        /// Stops every tracked coroutine before emptying the map, so none keep running after Clear.
        /// </summary>
        public override void Clear()
        {
            base.Clear();
            foreach (KeyValuePair<string,IEnumerator> item in ieDic)
            {
                StopCoroutine(item.Value);
            }
            ieDic.Clear();
        }
    }
}
