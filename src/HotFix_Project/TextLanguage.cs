/*
 * Shows the localized string for an id in the Text on the same object; SetInfo fetches the Text
 * itself if Awake has not cached it yet.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class TextLanguage : MonoBehaviour
    {
        public int id;
        private Text text_show;

        public void Awake()
        {
            text_show = GetComponent<Text>();
        }

        public void SetInfo(int _id)
        {
            id = _id;
            if (text_show == null)
            {
                text_show = GetComponent<Text>();
            }
            text_show.text = GameCommon.GetLanguageWithID(_id);
        }
    }
}
