/*
 * Keeps the IDs of finished tutorial steps and reports whether the first tutorial is complete.
 * That is true only when the endId of guide config 1 is in the list.
 */
using HotFix_Project;
using System;
using System.Collections.Generic;

namespace ILRuntimeDemo
{
    public class GuideData
    {
        public List<int> DoneGuideID;
        public GuideData()
        {
            DoneGuideID = new List<int>();
        }

        /// <summary>
        /// 是否已经完成了初始化引导
        /// </summary>
        /// <returns></returns>
        public bool IsDoneInitGuide()
        {
            // The list is public and can be replaced with null; that counts as not done.
            if (DoneGuideID == null)
            {
                return false;
            }

            Guide_Config firstGuideCfg = XmlManager.instance.GetConfigData<Guide_Config>(1);
            if (DoneGuideID.Contains(firstGuideCfg.endId))
            {
                return true;
            }
            return false;

        }
    }
}
