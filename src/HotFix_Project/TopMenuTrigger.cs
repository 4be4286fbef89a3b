/*
 * On Start, asks DownLoadManager for the ItemTopMenu asset. The callback instantiates it under
 * this object, matches this object's width, places it at the anchor origin, hands over the back
 * callback and title settings, and passes the new ItemTopMenu to downCallBack when one is set.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class TopMenuTrigger : MonoBehaviour
    {
        public bool showBack;
        public Enum_topMenuTitle enum_topMenuTitle;
        public Action<object[]> downCallBack;
        public Action<object[]> btnBackCallBack;

        public ItemTopMenu itemTopMenu;

        public void Start()
        {
            ManagerBase<DownLoadManager>.instance.AddDown("ItemTopMenu", Enum_abType.Item, itemCallBack);
        }

        void itemCallBack(object[] obj)
        {
            var go = obj[0] as GameObject;
            itemTopMenu = GameObject.Instantiate(go).AddComponent<ItemTopMenu>();
            // btnBackCallBack, showBack and enum_topMenuTitle are read here, so assign them before
            // the download callback runs.
            itemTopMenu.btnBackCallBack = this.btnBackCallBack;
            GameExtra.Identity(itemTopMenu.transform, transform);
            itemTopMenu.rectTransform().sizeDelta = new Vector2(transform.rectTransform().sizeDelta.x, 0);
            itemTopMenu.rectTransform().anchoredPosition = Vector2.zero;
            itemTopMenu.SetRoleOrTitle(showBack, enum_topMenuTitle);
            if (downCallBack != null)
            {
                downCallBack(new object[] { itemTopMenu });
            }
        }
    }
}
