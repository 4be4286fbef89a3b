/*
 * Builds a virtual grid inside a ScrollRect from one template object. It creates only enough items
 * to fill the view plus one spare line and reuses them as the content scrolls. InitInfo sizes the
 * content for itemCount entries, spawns the items and hooks OnScrollValChange. From then on, each
 * scroll event moves items that left the top down to the bottom, or the reverse, by the full
 * height of the item block and shifts their index by the item count. rowCount holds items per
 * horizontal line and colCount the number of lines.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class ToolA : MonoBehaviour
    {
        public float cellWidth;
        public float cellHeight;
        public int rowCount;
        public int colCount;
        public float spaceSize;
        public GameObject tempGo;
        public ScrollRect scrollRect;
        public int itemCount;
        public List<ItemBase> list;

        private int oldHang;
        private int newHang;
        private int offectY;
        private ItemBase tempItem;
        private float posYAdd;

        /// <summary>
        /// Starts at -999 so no item created from index 0 upward reads as selected until a
        /// selection is set.
        /// </summary>
        public int nowSelectIndex;

        public void Awake()
        {
            nowSelectIndex = -999;
        }

        public List<T> InitInfo<T>(float _cellWidth, float _cellHeight, float _spaceSize, GameObject _tempGo, ScrollRect _scrollRect, int _itemCount, List<int> _listID) where T : ItemBase, new()
        {
            list = new List<ItemBase>();
            cellWidth = _cellWidth;
            cellHeight = _cellHeight;
            spaceSize = _spaceSize;
            tempGo = _tempGo;
            scrollRect = _scrollRect;
            // Example: a 800x600 view, spacing 10 and 180x140 cells give rowCount floor(790 / 190)
            // = 4 and colCount ceil(590 / 150) + 1 = 5, so 20 items are created.
            rowCount = Mathf.FloorToInt((_scrollRect.rectTransform().sizeDelta.x - spaceSize) / (spaceSize + cellWidth));//宽度-间距/每个的总宽度
            colCount = Mathf.CeilToInt((_scrollRect.rectTransform().sizeDelta.y - spaceSize) / (spaceSize + cellHeight)) + 1;//高度-间距/每个的总高度
            itemCount = _itemCount;
            SetSizeDelta();
            CreatePrefab<T>(list, _listID);
            scrollRect.onValueChanged.RemoveAllListeners();
            scrollRect.onValueChanged.AddListener(OnScrollValChange);
            // Height of the whole item block, 5 * 150 = 750 in the example, which is how far a
            // recycled item jumps.
            posYAdd = colCount * (cellHeight + spaceSize);
            // Turns off this component's per-frame callbacks; scrolling is handled only through
            // the onValueChanged listener added above.
            enabled = false;

            return list.Cast<T>().ToList();
        }

        /// <summary>
        /// 设置Y大小
        /// </summary>
        public void SetSizeDelta()
        {
            // Example: 50 items at 4 per line need 13 lines, giving a height of 13 * 150 + 10 =
            // 1960; width is left at 0.
            this.rectTransform().sizeDelta = new Vector2(0, Mathf.CeilToInt((float)itemCount / rowCount) * (cellHeight + spaceSize) + spaceSize);
        }

        /// <summary>
        /// 创建预设
        /// </summary>
        /// <param name="newList"></param>
        /// <param name="_listID"></param>
        public void CreatePrefab<T>(List<ItemBase> newList, List<int> _listID) where T : ItemBase, new()
        {
            for (int i = 0, j = rowCount * colCount; i < j; i++)
            {
                GameObject g = GameObject.Instantiate(tempGo);
                GameExtra.Identity(g.transform, transform);
                g.name = i.ToString();
                T item = (T)System.Activator.CreateInstance(typeof(T));
                item.trs = g.transform;
                item.Init();
                item.listID = _listID;
                item.ChangeIndexID(i);
                g.transform.localPosition = new Vector3(i % rowCount * (cellWidth + spaceSize) + cellWidth * 0.5f + spaceSize, -i / rowCount * (cellHeight + spaceSize) - spaceSize - cellHeight * 0.5f, 0);
                newList.Add(item);
            }
        }

        /// <summary>
        /// 滚动偏移量改变
        /// </summary>
        /// <param name="_vector2"></param>
        public void OnScrollValChange(Vector2 _vector2)
        {
            newHang = Mathf.FloorToInt(transform.localPosition.y / (spaceSize + cellHeight));
            offectY = oldHang - newHang;
            // newHang grows as the content moves up, so a negative difference means it moved up at
            // least one line. Each item whose position plus the content's reaches cellHeight / 2
            // jumps down by posYAdd and takes index + list.Count, so index 3 becomes 23 with 20
            // items.
            if (offectY < 0)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    tempItem = list[i];
                    if (transform.localPosition.y + tempItem.trs.localPosition.y >= cellHeight * 0.5f)
                    {
                        tempItem.ChangeIndexID(tempItem.index + list.Count);
                        tempItem.trs.localPosition -= new Vector3(0, posYAdd, 0);
                        tempItem.SetSelect(tempItem.index == nowSelectIndex);
                    }
                }
            }
            else if (offectY > 0)
            {
                // The content moved down: each item that has fallen more than half a cell below
                // the view height jumps up by posYAdd and takes index - list.Count.
                for (int i = 0; i < list.Count; i++)
                {
                    tempItem = list[i];
                    if (transform.localPosition.y + tempItem.trs.localPosition.y <= -(scrollRect.rectTransform().sizeDelta.y + cellHeight * 0.5f))
                    {
                        tempItem.ChangeIndexID(tempItem.index - list.Count);
                        tempItem.trs.localPosition += new Vector3(0, posYAdd, 0);
                        tempItem.SetSelect(tempItem.index == nowSelectIndex);
                    }
                }
            }
            oldHang = newHang;
        }

        public void UpdateItems()
        {
            for (int i = 0; i < list.Count; i++)
            {
                list[i].ChangeIndexID(list[i].index);
            }
        }

        public void Move2Index(int _index)
        {
            int tempHang = Mathf.FloorToInt((float)(_index / rowCount));
            transform.DOLocalMoveY((cellHeight + spaceSize) * tempHang, 0.1f);
        }

    }
}
