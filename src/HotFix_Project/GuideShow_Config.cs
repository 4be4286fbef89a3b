/*
 * Holds one guide-show row: stronghold and dialog IDs alongside UI path, arrow, camera and mask
 * settings. arrowDistance, cameraPos, addMask and scriptId stay raw text because AfterInit is
 * empty.
 */
using HotFix_Project;
using LitJson;
using UnityEngine;

namespace HotFix_Project
{
    public class GuideShow_Config : IConfig, IConfigAfterInit
    {
        public int ID;
        public int type;
        public int strongholdId;
        public int dialogID;
        public string uiPath;
        public int arrowDirection;
        public float arrowTime;
        public string arrowDistance;
        public string cameraPos;
        public float cameraSize;
        public string addMask;
        public string scriptId;

        public int Key
        {
            get { return ID;}
        }

        public void AfterInit()
        {
        }
    }
}
