/*
 * Runs a horizontal looping list in which a fixed set of child cells under Viewport/Content
 * represent needItemCount logical entries. SetInfo wraps each child once in a Cell, hooks its
 * Button to centre that cell, then centres logical index 2. Every frame, Update turns the
 * content's x position into a step count; for each step crossed, it moves one cell haveItemCount
 * cell widths to the other end, shifts its logical index by the same amount modulo needItemCount
 * and reloads its icon. MoveCenterWithIndex tweens the content, and while the tween runs the
 * ScrollRect is off and clicks are ignored.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace HotFix_Project
{
    /// <summary>
    /// 循环滚动列表
    /// </summary>
    public class ScrollToolHorizontal : MonoBehaviour
    {
        private ScrollRect scrollRect;
        private Transform trs_Content;
        private GridLayoutGroup gridLayoutGroup;
        private float cellSizeX;
        private float spacingX;
        /// <summary>
        /// needItemCount is the wrap size for logical indices and haveItemCount the number of
        /// recycled cells; Update and MoveCenterWithIndex divide by or take the modulo of them, so
        /// SetInfo must give them non-zero values.
        /// </summary>
        public int needItemCount;
        public int haveItemCount;
        public int showItemCount;
        private int oldIndex;
        private int nowIndex;
        private List<Cell> listItem;


        private Cell tempItem;
        /// <summary>
        /// firstLeftX is fixed once in SetInfo and added to the content x in Update; nowLeftX is
        /// the content x target, advanced by each finished centring tween; centerIndex is the
        /// logical index currently centred.
        /// </summary>
        private float firstLeftX;
        private int centerIndex;
        private float nowLeftX;
        /// <summary>
        /// True from the start of a centring tween until its OnComplete; the click handlers skip
        /// centring while it is set.
        /// </summary>
        private bool isMoveCenter=false;

        private Vector2 offect;

        public void Awake()
        {
            scrollRect = GetComponent<ScrollRect>();
            // Requires a ScrollRect on this object and a GridLayoutGroup on Viewport/Content; cell
            // width and spacing are read only here, so later layout changes are not seen.
            trs_Content = transform.Find("Viewport/Content");
            gridLayoutGroup = trs_Content.GetComponent<GridLayoutGroup>();
            cellSizeX = gridLayoutGroup.cellSize.x;
            spacingX = gridLayoutGroup.spacing.x;
        }

        public void OnDrag(PointerEventData data)
        {
            offect = data.delta;
        }

        public void OnEndDrag(PointerEventData data)
        {
            Debug.Log(offect);
        }


        public void SetInfo(int _needItemCount,int _haveItemCount,int _showItemCount)
        {
            needItemCount = _needItemCount;
            haveItemCount = _haveItemCount;
            showItemCount = _showItemCount;
            // Cells are built only on the first call; later calls just replace the three counts.
            if (listItem == null)
            {
                int _count = trs_Content.childCount;
                trs_Content.localPosition = new Vector3(-77, 0, 0);
                // Example: cellSizeX 200 and spacingX 20 give 5*200 + 4*20 = 1080, then -(1080 -
                // 1136) * 0.5 = 28.
                firstLeftX = -(cellSizeX * 5 + spacingX * 4 - 1136) * 0.5f;
                nowLeftX = firstLeftX;
                centerIndex = 2;

                listItem = new List<Cell>();
                for (int i = 0; i < _count; i++)
                {
                    // cell is declared inside the loop, so each click handler captures its own
                    // Cell and reads its index at click time, after Update may have changed it.
                    Cell cell = new Cell();
                    cell.index = i;
                    cell.trs = trs_Content.GetChild(i);
                    cell.img_icon = cell.trs.Find("img_icon").GetComponent<Image>();
                    cell.img_mask = cell.trs.Find("img_mask").GetComponent<Image>();
                    cell.img_select = cell.trs.Find("img_select").GetComponent<Image>();
                    cell.RefreshImg();
                    cell.trs.name = cell.index.ToString();
                    cell.trs.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        if (!isMoveCenter)
                        {
                            MoveCenterWithIndex(cell.index, 0.2f);
                        }
                    });
                    listItem.Add(cell);
                }
                // centerIndex starts at 2, so the offset here is 0 and the tween only moves the
                // content from -77 to firstLeftX.
                MoveCenterWithIndex(2, 0.1f); //居中显示第一个选中章节

            }
        }

        /// <summary>
        /// 以index为中心居中显示
        /// </summary>
        /// <param name="index"></param>
        private void MoveCenterWithIndex(int index, float useTime = 0.1f)
        {
            // Turning off the ScrollRect keeps drag and inertia from moving the content during the
            // tween; OnComplete turns it back on and clears isMoveCenter.
            isMoveCenter = true;
            scrollRect.enabled = false;
            int offectCenter = Mathf.Abs(centerIndex - index);
            int offectIndex;
            // Takes the shorter way around the loop: with needItemCount 10 the limit is 4, so
            // centerIndex 2 to index 9 (distance 7) gives 2 + (10 - 9) = 3 and moves three pitches
            // right, while index 4 gives 2 - 4 = -2, two pitches left.
            if (offectCenter > Mathf.FloorToInt((needItemCount - 1) * 0.5f))
            {
                if (centerIndex > index)
                {
                    offectIndex = -((index) + (needItemCount - centerIndex));
                }
                else
                {
                    offectIndex = (centerIndex) + (needItemCount - index);
                }
            }
            else
            {
                offectIndex = centerIndex - index;
            }
            float offectX = offectIndex * (cellSizeX + spacingX);

            // nowLeftX and centerIndex change only when the tween completes, so the next offset is
            // computed from where this tween ends.
            trs_Content.DOLocalMoveX(nowLeftX + offectX, useTime).SetEase(Ease.Linear).OnComplete(delegate ()
            {
                nowLeftX = nowLeftX + offectX;
                centerIndex = index;
                isMoveCenter = false;
                scrollRect.enabled = true;
            });


        }

        //相对刷新
        public void Update()
        {
            // Example with pitch 220 and firstLeftX 28: x = -200 gives ceil(-172 / 220) = 0, and x
            // = -300 gives ceil(-272 / 220) = -1, so the step changes once per pitch.
            nowIndex = Mathf.CeilToInt((trs_Content.localPosition.x + firstLeftX) / (cellSizeX + spacingX));
            // A smaller step means the content moved left, so each crossed step sends one cell to
            // the right end.
            if (nowIndex < oldIndex)
            {
                for (int j = oldIndex - nowIndex, i = 0; i < j; i++)
                {
                    tempItem = listItem[((showItemCount - ((nowIndex + i) % haveItemCount)) % haveItemCount)];
                    // With needItemCount 10 and haveItemCount 7, index 5 becomes (5 + 7) % 10 = 2.
                    tempItem.index = (tempItem.index + haveItemCount) % needItemCount;
                    tempItem.trs.localPosition = new Vector3(tempItem.trs.localPosition.x + (cellSizeX + spacingX) * haveItemCount, -cellSizeX * 0.5f, 0);
                    tempItem.RefreshImg();
                }
            }
            else if (nowIndex > oldIndex)
            {
                for (int j = nowIndex - oldIndex, i = 0; i < j; i++)
                {
                    tempItem = listItem[(((haveItemCount - ((nowIndex - i) % haveItemCount)) % haveItemCount))];
                    // needItemCount is added before subtracting so the value stays non-negative:
                    // index 2 becomes (2 + 10 - 7) % 10 = 5.
                    tempItem.index = (tempItem.index + needItemCount - haveItemCount) % needItemCount;
                    tempItem.trs.localPosition = new Vector3(tempItem.trs.localPosition.x - (cellSizeX + spacingX) * haveItemCount, -cellSizeX * 0.5f, 0);
                    tempItem.RefreshImg();
                }
            }
            // Remembering the step means the next frame handles only newly crossed steps; several
            // steps in one frame are handled by the loop counts.
            oldIndex = nowIndex;
        }

    }

    /// <summary>
    /// One recycled list slot: its child transform, its three images and the logical entry it
    /// currently shows.
    /// </summary>
    public class Cell
    {
        public int index;
        public Transform trs;
        public Image img_icon;
        public Image img_mask;
        public Image img_select;

        public BreakThrough_Config config;

        public void RefreshImg()
        {
            // The config id is index + 1, so logical index 0 loads config 1, and the icon's atlas
            // and sprite come from that config.
            config = ManagerBase<XmlManager>.instance.GetConfigData<BreakThrough_Config>(index + 1);
            ManagerBase<SpriteManager>.instance.SetImgSprite(img_icon, config.altas, config.sprite);
        }
    }
}
