/*
 * Holds one cell of an isometric grid and its screen offset.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class GridMap
    {
        public Vector3 _vct3;
        public int blockingNum;
        public int cellHeight;
        public int cellNumberX;
        public int cellWidth;
        public Image img;
        public Transform trs;
        public int x;
        public int y;

        public GridMap(int _x, int _y, int _cellWidth, int _cellHeight, int _cellNumberX)
        {
            x = _x;
            y = _y;
            cellWidth = _cellWidth;
            cellHeight = _cellHeight;
            cellNumberX = _cellNumberX;
        }

        /// <summary>
        /// Projects cell (x, y) into a diamond layout: for x 1, y 0, width 100, height 50 and 10
        /// cells, X is 50 and Y is -25 + 4.5 × 50 = 200.
        /// </summary>
        public void SetVct3()
        {
            _vct3 = new Vector3((x - y) * cellWidth * 0.5f,
                -cellHeight * 0.5f * (x + y) + (cellNumberX * 0.5f - 0.5f) * cellHeight, 0);
        }

        public Vector3 GetVct3()
        {
            return _vct3;
        }
    }
}
