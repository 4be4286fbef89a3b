/*
 * Scales its object on pointer hover with DOTween, tweening x and y to one factor on enter and
 * another on exit over 0.2 seconds, with z kept at 1.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace HotFix_Project
{
    /// <summary>
    /// 按钮缩放脚本
    /// </summary>
    public class ScaleTrigger : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
    {
        /// <summary>
        /// Both factors start at 0, so SetInfo must run before any hover or the object shrinks to
        /// nothing.
        /// </summary>
        private float scaleEnter = 0;
        private float scaleExit = 0;
        public void SetInfo(float _enter, float _exit)
        {
            scaleEnter = _enter;
            scaleExit = _exit;
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            transform.DOScale(new Vector3(scaleEnter, scaleEnter, 1), 0.2f);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            transform.DOScale(new Vector3(scaleExit, scaleExit, 1), 0.2f);
        }
    }
}
