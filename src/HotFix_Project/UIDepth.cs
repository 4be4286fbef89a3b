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
                canvas.overrideSorting = true;
                canvas.sortingOrder = _order;
            }
            else
            {
                Renderer[] renderer = GetComponentsInChildren<Renderer>(true);
                for (int i = 0; i < renderer.Length; i++)
                {
                    renderer[i].sortingOrder = _order;
                }
            }
            order = _order;
            isUI = _isUI;
        }

    }
}
