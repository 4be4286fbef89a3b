/*
 * Recycles items that a GridLayoutGroup has already laid out in a vertical ScrollRect, driven by
 * the normalized scroll position. Each OnScrollValChange call compares the new vertical value with
 * the last one. Moving toward the bottom sends items that left the top down by posYAdd with index
 * + indexAdd. Moving toward the top sends items that left the bottom up with index - indexAdd. An
 * item moves only if its new index stays within 0 to itemCount - 1, and its highlight is cleared
 * before and reapplied after the change.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class ToolLoopScroll : MonoBehaviour
    {
        public List<ItemBase> list;
        private ScrollRect scrollRect;
        private GridLayoutGroup gridLayoutGroup;
        public int itemCount;
        public float oldY;
        private int indexAdd;
        private float posYAdd;
        private float cellSizeY;
        private float viewHeight;
        private int rowCount;

        public int nowSelectIndex;
        private ItemBase item;
        private int tempIndex;


        public void Awake()
        {
            // oldY starts at 1, the top of a ScrollRect's normalized range, and -999 keeps every
            // item unselected until a selection is set.
            oldY = 1;
            nowSelectIndex = -999;
        }

        public void SetInfo(List<ItemBase> _list, ScrollRect _scrollRect, GridLayoutGroup _gridLayoutGroup, int _itemCount, bool needOnValChange, int _indexAdd, int _rowCount)
        {
            list = _list;
            scrollRect = _scrollRect;
            gridLayoutGroup = _gridLayoutGroup;
            itemCount = _itemCount;
            indexAdd = _indexAdd;
            rowCount = _rowCount;
            cellSizeY = _gridLayoutGroup.cellSize.y;
            // viewHeight and posYAdd are fixed here, so later resizing is not picked up; rowCount
            // 5, cell height 100 and spacing 10 give posYAdd 550.
            viewHeight = _scrollRect.rectTransform().rect.height;
            posYAdd = rowCount * (cellSizeY + gridLayoutGroup.spacing.y);
            // With needOnValChange false no listener is added, so the caller must pass scroll
            // positions to OnScrollValChange itself.
            if (needOnValChange)
            {
                _scrollRect.onValueChanged.RemoveAllListeners();
                _scrollRect.onValueChanged.AddListener(OnScrollValChange);
            }
        }

        public void OnScrollValChange(Vector2 _vector2)
        {
            // Values outside 0 to 1 occur while the view overshoots either end; they are skipped
            // and oldY keeps its last in-range value.
            if (_vector2.y > 1 || _vector2.y < 0)
            {
                return;
            }
            for (int i = 0; i < list.Count; i++)
            {
                item = list[i];
                if (_vector2.y > oldY)
                {
                    if (gridLayoutGroup.transform.localPosition.y + item.trs.localPosition.y <= -viewHeight - cellSizeY * 0.5f)
                    {
                        tempIndex = item.index - indexAdd;
                        Debug.Log(111);
                        if (tempIndex >= 0)
                        {
                            if (item.index == nowSelectIndex)
                            {
                                item.SetSelect(false);
                            }
                            item.ChangeIndexID(tempIndex);
                            if (item.index == nowSelectIndex)
                            {
                                item.SetSelect(true);
                            }
                            item.trs.localPosition += new Vector3(0, posYAdd, 0);
                        }
                    }
                }
                else if (_vector2.y < oldY)
                {
                    if (gridLayoutGroup.transform.localPosition.y + item.trs.localPosition.y >= cellSizeY * 0.5f)
                    {
                        tempIndex = item.index + indexAdd;
                        Debug.Log(222);
                        // Example with itemCount 30 and indexAdd 12: index 15 moves on to 27,
                        // while index 20 would reach 32 and stays where it is.
                        if (tempIndex < itemCount)
                        {
                            if (item.index == nowSelectIndex)
                            {
                                item.SetSelect(false);
                            }
                            item.ChangeIndexID(tempIndex);
                            if (item.index == nowSelectIndex)
                            {
                                item.SetSelect(true);
                            }
                            item.trs.localPosition -= new Vector3(0, posYAdd, 0);
                        }
                    }
                }
            }
            oldY = _vector2.y;
        }

        public void Refresh()
        {
            ItemBase item = null;
            for (int i = 0; i < list.Count; i++)
            {
                item = list[i];
                list[i].ChangeIndexID(item.index);
            }
        }

    }
}
