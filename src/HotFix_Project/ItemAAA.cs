/*
 * On Start, fetches three child Images by path through GameExtra.GetUIObject and gives img_aaa a
 * sprite from the editor atlas; img_bbb and img_ccc are only looked up.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class ItemAAA : MonoBehaviour
    {
        public Image img_aaa;
        public Image img_bbb;
        public Image img_ccc;

        void Start()
        {
            img_aaa = GameExtra.GetUIObject<Image>(this, "img_aaa");
            img_bbb = GameExtra.GetUIObject<Image>(this, "img_bbb");
            img_ccc = GameExtra.GetUIObject<Image>(this, "img_ccc");
            ManagerBase<SpriteManager>.instance.SetImgSprite(img_aaa, Enum_Altas.altas_Editor.ToString(), "editor_green");
        }
    }
}
