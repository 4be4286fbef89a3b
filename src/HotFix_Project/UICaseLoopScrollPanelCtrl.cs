/*
 * Demonstrates a recycled scrolling list. InitLogic requests the "itemBase" prefab, and
 * DownItemCallBack then has ToolA build ItemLoopScroll views over listID. listID holds the data
 * shared with ToolA, and every button handler edits listID and toolA.itemCount together before
 * asking ToolA to refresh. The selected view is kept in nowSelect and mirrored to
 * toolA.nowSelectIndex, which is -999 when nothing is selected.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Vector2 = UnityEngine.Vector2;

namespace HotFix_Project{
    public class UICaseLoopScrollPanelCtrl : CtrlBase {
        private UICaseLoopScrollPanel panel;
        #region 数据

        private ItemLoopScroll nowSelect;

        private List<ItemLoopScroll> listItemLoop;
        /// <summary>
        /// Ids shown in order; an item's index is its position in this list.
        /// </summary>
        public List<int> listID;

        private GameObject itemPrefab;
        private int itemCount;

        private ToolA toolA;
        #endregion

        #region 基础方法

        /// <summary>
        /// Same one-time setup as the other controllers: ui type, no transitions, mask on;
        /// base.Init reruns only if go is null.
        /// </summary>
        public override void Init(Enum_uiOpenApi _uiOpenApi) {
            uiOpenApi = _uiOpenApi;
            if (!isInit) {
                uiType = Enum_uiType.ui;
                uiOpenWith = Enum_uiSwitchType.none;

                uiCloseWith = Enum_uiSwitchType.none;

                hasMask = true;

                base.Init(_uiOpenApi);
                isInit = true;
            } else {

                if (go == null) {
                    base.Init(_uiOpenApi);
                }
            }
        }

        public override void RegisterEvent() {
            base.RegisterEvent();
        }

        public override void OnEnter() {
            base.OnEnter();
        }

        public override void OnLeave() {
            base.OnLeave();
        }

        public override void ButtonOpen() {
            base.ButtonOpen();
        }

        public override void ButtonClose() {
            base.ButtonClose();
        }

        public override void OnCreat(object[] objs) {
            base.OnCreat(objs);

            ui = go.AddComponent<UICaseLoopScrollPanel>();
            ui.InitPanel(this);
            panel = ui as UICaseLoopScrollPanel;

            ShowUI();
            SetBtnClick();
            SetTextContent();
            SetImgContent();

            InitLogic();

        }

        public override void InitLogic() {
            // The rest of the setup happens in DownItemCallBack; the button handlers wired in
            // SetBtnClick depend on the toolA and listID that it creates.
            ManagerBase<DownLoadManager>.instance.AddDown("itemBase", Enum_abType.Item, DownItemCallBack);
        }

        public override void SetImgContent() { }

        public override void SetTextContent() { }

        public override void SetBtnClick() {
            panel.btn_add.onClick.AddListener(() => {
                OnClickBtnAdd();
            });
            panel.btn_minus.onClick.AddListener(() => {
                OnClickBtnMinus();
            });
            panel.btn_refresh.onClick.AddListener(() => {
                OnClickBtnRefresh();
            });
            panel.btn_move.onClick.AddListener(() => {
                OnClickBtnMove();
            });
        }

        public override void SetInfo(object[] objs = null, System.Action<object[]> callBack = null) {
            base.SetInfo(objs, callBack);

        }
        #endregion

        #region 逻辑

        private void DownItemCallBack(object[] obj) {
            listID = new List<int>();
            // obj[0] is expected to be the downloaded prefab GameObject.
            itemPrefab = obj[0] as GameObject;
            itemCount = 7;
            for (int i = 0; i < itemCount; i++) {
                listID.Add(i + 1);
            }
            toolA = panel.trs_grid.gameObject.AddComponent<ToolA>();
            // ToolA creates the item views and keeps a reference to listID, so later edits to
            // listID are what UpdateItems shows.
            listItemLoop = toolA.InitInfo<ItemLoopScroll>(100, 200, 10, itemPrefab,
                panel.ScrollView_demo, itemCount, listID);
            for (int i = 0; i < listItemLoop.Count; i++) {
                // Copying the item into a local gives each closure its own item.
                ItemLoopScroll tempItem = listItemLoop[i];
                //将预设数据绑定在btn上  然后遍历同时监听
                tempItem.trs.GetComponent<Button>().onClick.AddListener(() => {
                    Debug.Log(tempItem.index + "___" + tempItem.id);
                    // Deselects the previous item, selects this one, and gives ToolA its index so
                    // the highlight can follow recycling.
                    if (nowSelect != null) {
                        nowSelect.SetSelect(false);
                    }
                    nowSelect = tempItem;
                    nowSelect.SetSelect(true);
                    toolA.nowSelectIndex = nowSelect.index;

                });
            }
        }

        private void OnClickBtnAdd() {
            // The new id is the last id plus one, or 1 when the list is empty; e.g. ids 1–7 add 8.
            listID.Add(listID.Count > 0 ? listID[listID.Count - 1] + 1 : 1);
            toolA.itemCount++;
            toolA.UpdateItems();
            toolA.SetSizeDelta();
        }

        private void OnClickBtnMinus() {
            if (nowSelect != null) {
                // Removes by the selected item's data index, then clears the selection on both
                // sides.
                listID.RemoveAt(nowSelect.index);
                toolA.itemCount--;
                toolA.UpdateItems();
                toolA.SetSizeDelta();
                nowSelect.SetSelect(false);
                nowSelect = null;
                toolA.nowSelectIndex = -999;
            }
        }

        private void OnClickBtnRefresh() {
            // Replaces the data with ids 1–35 and sets ToolA's count to match before resizing and
            // redrawing.
            itemCount = 35;
            toolA.itemCount = itemCount;
            listID.Clear();
            for (int i = 0; i < itemCount; i++) {
                listID.Add(i + 1);
            }
            toolA.SetSizeDelta();
            toolA.UpdateItems();
        }

        private void OnClickBtnMove() {
            if (!string.IsNullOrEmpty(panel.input_id.text)) {
                int id;
                // The text must parse and match an existing id; IndexOf gives its first position,
                // and ToolA scrolls there.
                if (int.TryParse(panel.input_id.text, out id) && listID.Contains(id)) {
                    int index = listID.IndexOf(id);
                    toolA.Move2Index(index);
                }
            }
        }
        #endregion


    }
}
