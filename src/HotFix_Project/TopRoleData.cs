/*
 * Follows the same flow as TopMenuTrigger for the ItemTopRoleData asset: Start requests the
 * prefab, and the callback instantiates it under this object, places it 25 units above the anchor
 * and passes the component to downCallBack when set.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class TopRoleData : MonoBehaviour
    {
        public Action<object[]> downCallBack;

        public ItemTopRoleData itemTopRoleData;

        public void Start()
        {
            ManagerBase<DownLoadManager>.instance.AddDown("ItemTopRoleData", Enum_abType.Item, itemCallBack);
        }

        void itemCallBack(object[] obj)
        {
            var go = obj[0] as GameObject;
            itemTopRoleData = GameObject.Instantiate(go).AddComponent<ItemTopRoleData>();
            GameExtra.Identity(itemTopRoleData.transform, transform);
            itemTopRoleData.rectTransform().anchoredPosition = new Vector2(0, 25);
            if (downCallBack != null)
            {
                downCallBack(new object[] { itemTopRoleData });
            }
        }
    }
}
