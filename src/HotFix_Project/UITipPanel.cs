/*
 * Collects the panel's numbered child transforms into list_panel when it is initialised.
 */
namespace HotFix_Project
{
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public class UITipPanel : UIBase
    {
        public List<Transform> list_panel;

        public override void InitPanel(CtrlBase _ctrl)
        {
            base.InitPanel(_ctrl);

            list_panel = new List<Transform>();
            int childCount = transform.childCount;
            for (var i = 0; i < childCount; i++)
            {
                // Children are found by the names "0", "1", "2" and so on, and the loop stops at
                // the first missing name. For example, with children named "0", "1" and "3", only
                // "0" and "1" are added.
                Transform trs = transform.Find(i.ToString());
                if (trs == null)
                {
                    break;
                }
                list_panel.Add(trs);
            }
        }
    }
}
