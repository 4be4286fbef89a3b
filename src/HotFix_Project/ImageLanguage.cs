/*
 * Keeps a UI Image showing a sprite picked by name from the current language's atlas. Awake
 * records the name of the sprite already assigned, and SetInfo loads a new name from the atlas
 * chosen at call time.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class ImageLanguage : MonoBehaviour
    {
        public string imgName;
        public Image img_show;


        public void Awake()
        {
            img_show = GetComponent<Image>();
            imgName = img_show.sprite.name;
        }
        public void SetInfo(string _imgName)
        {
            imgName = _imgName;
            if (img_show == null)
            {
                img_show = GetComponent<Image>();
            }
            ManagerBase<SpriteManager>.instance.SetImgSprite(img_show, GameCommon.GetAltasWithLanguage(), imgName);
        }

    }
}
