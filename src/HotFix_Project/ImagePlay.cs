/*
 * Cycles through every sprite of a named atlas, one frame each 0.1 s, on either a UI Image or a
 * SpriteRenderer. SetInfo stops any running loop, rebuilds the frame list from the sprite
 * manager's dictionary in its enumeration order, and starts one coroutine. If both targets are
 * given, the Image is animated.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using HotFix_Project;

namespace HotFix_Project
{
    public class ImagePlay : MonoBehaviour
    {
        public List<Sprite> list_sprs; 
        private int index;
        private int spr_count;
        public Image img;
        public SpriteRenderer sr;

        public void SetInfo(Image _img, SpriteRenderer _sr, string altasName)
        {
            // Stops the earlier loop on this component so it no longer writes the target.
            StopAllCoroutines();
            if (list_sprs == null)
                list_sprs = new List<Sprite>();
            list_sprs.Clear();
            img = _img;
            sr = _sr;
            var dic = ManagerBase<SpriteManager>.instance.GetSprites(altasName);
            // For an unknown atlas it logs and returns with the list already cleared, so no
            // animation runs.
            if (dic == null)
            {
                Debug.Log("还没有图集" + altasName);
                return;
            }
            foreach(var kv in dic)
            {
                list_sprs.Add(kv.Value);
            }
            index = 0;
            spr_count = list_sprs.Count;
            if (img != null)
            {
                StartCoroutine(playImgs(list_sprs));
            }
            else if (sr != null)
            {
                StartCoroutine(playSrs(list_sprs));
            }
        }

        IEnumerator playImgs(List<Sprite> sprs)
        {
            while(true)
            {
                // overrideSprite is used, so the Image's own sprite field is left unchanged.
                img.overrideSprite = sprs[index];
                index++;
                // Wraps to the first frame. With 4 frames the order is 0, 1, 2, 3, 0, and so on.
                if (index >= spr_count)
                    index = 0;
                yield return new WaitForSeconds(0.1f);
            }
        }

        IEnumerator playSrs(List<Sprite> sprs)
        {
            while (true)
            {
                sr.sprite = sprs[index];
                index++;
                if (index >= spr_count)
                    index = 0;
                yield return new WaitForSeconds(0.1f);
            }
        }
    }
}
