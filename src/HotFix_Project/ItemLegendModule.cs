/*
 * List item for a legend module. Init must run before ChangeIndexID, because Init looks up the
 * child widgets by name. When the index changes, the item renames its object to the index,
 * refreshes the inherited count and id labels, and redraws its images.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class ItemLegendModule : ItemBase
    {
        public Button btn_module;
        public Image img_btnImage;
        public Image img_tab;
        public Image img_lvmax;
        public Image img_lv;
        public Text text_lv;
        public Image img_defaulttab;
        public ItemLegendModule() { }
        public override void Init()
        {
            base.Init();
            // Each child must exist directly under trs with exactly this name; otherwise Find
            // returns null and the GetComponent call throws.
            btn_module = trs.Find("btn_module").GetComponent<Button>();
            img_btnImage = trs.Find("img_btnImage").GetComponent<Image>();
            img_tab = trs.Find("img_tab").GetComponent<Image>();
            img_lvmax = trs.Find("img_lvmax").GetComponent<Image>();
            img_lv = trs.Find("img_lv").GetComponent<Image>();
            text_lv = trs.Find("text_lv").GetComponent<Text>();
            img_defaulttab = trs.Find("img_defaulttab").GetComponent<Image>();
        }
        public override void ChangeIndexID(int _index)
        {
            Debug.Log("LegendModule_Index: " + _index);
            index = _index;
            // The object is renamed to the index, so index 3 becomes "3".
            trs.name = index.ToString();
            text_count.text = index.ToString();
            text_id.text = "id:" + id.ToString();
            RefreshImgs();
        }
        public void UpdateDataByCfg()
        {
        }

    }
}
