/*
 * Holds references to a list cell's child widgets and keeps the cell's index, id, object name and
 * labels in step. Init must run first, since it looks up the children under trs by fixed names.
 * ChangeIndexID then writes the values and calls RefreshImgs, an overridable hook that does
 * nothing here.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace HotFix_Project
{
    public class ItemBase
    {
        public Transform trs;
        public int index;
        public int id;
        public Image img_bg;
        public Image img_icon;
        public Image img_select;
        public Text text_count;
        public Text text_id;
        public bool isSelect = false;
        public List<int> listID;

        virtual public void Init()
        {
            img_bg = this.trs.GetComponent<Image>();
            img_icon = this.trs.Find("img_icon").GetComponent<Image>();
            img_select = this.trs.Find("img_select").GetComponent<Image>();
            text_count = this.trs.Find("text_count").GetComponent<Text>();
            text_id = this.trs.Find("text_id").GetComponent<Text>();
        }
        virtual public void SetSelect(bool _select)
        {
            isSelect = _select;
            img_select.gameObject.SetActive(isSelect);
        }

        virtual public void ChangeIndexID(int _index)
        {
            index = _index;
            // In this class the id simply mirrors the index. For example, index 3 gives id 3, the
            // label "3" and the object name "3".
            id = index;
        
            text_id.text = id.ToString();
            this.trs.name = index.ToString();


            RefreshImgs();
        }
    
        virtual public void RefreshImgs()
        {
        }
    
      
    }
}
