/*
 * Null-guarded SetActive helper: a null GameObject is skipped instead of throwing.
 */
using DG.Tweening;
using ILRuntimeDemo;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class UIUtils
    {
        public static void SetActive(GameObject obj, bool isActive)
        {
            if (obj != null)
            {
                obj.SetActive(isActive);
            }
        }
    }
}
