/*
 * Sets draw order either on a Canvas or on renderers, and records the order and mode used.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class UIDepth : MonoBehaviour
    {
        public int order;
        public bool isUI;

        public void SetDepth(int _order, bool _isUI = true)
        {
            if (_isUI)
            {
                Canvas canvas = GetComponent<Canvas>();
                if (canvas == null)
                {
                    canvas = gameObject.AddComponent<Canvas>();
                }
                // overrideSorting lets this Canvas use its own sortingOrder instead of the order
                // inherited from its parent canvas.
                canvas.overrideSorting = true;
                canvas.sortingOrder = _order;
            }
            else
            {
                // Passing true includes inactive children, so objects that are enabled later
                // already carry the order.
                Renderer[] renderers = GetComponentsInChildren<Renderer>(true);
                for (int i = 0; i < renderers.Length; i++)
                {
                    renderers[i].sortingOrder = _order;
                }
            }
            order = _order;
            isUI = _isUI;
        }

    }
}
