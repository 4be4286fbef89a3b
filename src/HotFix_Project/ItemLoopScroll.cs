/*
 * Maps a recycled list cell's index to an id taken from listID, hides the cell when there is no
 * such entry, and picks its icon from the id.
 */
using UnityEngine;

namespace HotFix_Project
{
    public class ItemLoopScroll :ItemBase
    {  
        public override void ChangeIndexID(int _index)
        {
            index = _index;
            this.trs.name = index.ToString();
            text_count.text = index.ToString();
            // listID must be set before this runs. An index that is negative or past the end still
            // renames the cell, then deactivates it.
            if(_index < 0 || _index >= listID.Count)
            {
                this.trs.gameObject.SetActive(false);
                return;
            }
            this.trs.gameObject.SetActive(true);
            id = listID[_index];
            text_id.text = "id:" + id;
            RefreshImgs();
        }

        public override void RefreshImgs()
        {
            // The sprite suffix cycles from 1 to 10 by the id's last digit; for example, id 23
            // gives "building_img_decorate_4".
            ManagerBase<SpriteManager>.instance.SetImgSprite(img_icon,Enum_Altas.altas_Building.ToString(), "building_img_decorate_" + ((id % 10) + 1));
        }
    }    
}
