/*
 * Runs the building management panel for one focused building. It lists up to five upgradeable
 * slots and a row of legend buttons, shows level, cost, output and power for the chosen one, and
 * spends coin to raise it by one level. Slot rows are Post_Config entries whose IDs are built as
 * building ID × 10000 + slot type value + level, and player progress comes from the role's saved
 * building data. OnCreat leads to InitLogic, which downloads the slot prefab; CreateItem then
 * builds the buttons, and RefreshAllData rebuilds dictionaries, legend buttons, the lower panel
 * and the selection, in that order. The shared coinNotEnough flag and nowSelectLegendBtn decide
 * what the upgrade button does.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Linq;
using ILRuntimeDemo.Hotfix.Factory;
using ILRuntime.Runtime;
using UnityEngine.EventSystems;

namespace HotFix_Project
{
    /// <summary>
    /// Controller for the panel. Click handlers, the coin change event and the upgrade button talk
    /// to each other only through its fields: the current building ID, the selected slot type and
    /// button, the selected legend button and the coinNotEnough flag. Picking a slot clears the
    /// legend button's highlight and selection, and picking a legend button clears the slot
    /// button's highlight and sets selectedType to None.
    /// </summary>
    public class UIOperatePanelCtrl : CtrlBase
    {
        /// <summary>
        /// Typed view of the panel, assigned in OnCreat. Every method that touches widgets needs
        /// OnCreat to have run first, or this is still null.
        /// </summary>
        private UIOperatePanel panel;
        /// <summary>
        /// True makes the upgrade button show a "not enough coin" tip instead of buying. It starts
        /// true, so nothing can be bought until OnClickItem, OnClickLegendBtn or OnRoleCoinChanged
        /// has compared a price with the current coin count.
        /// </summary>
        private bool coinNotEnough = true;

        /// <summary>
        /// 当前选择的图纸按键
        /// </summary>
        private LegendBtnClass nowSelectLegendBtn = null;

        /// <summary>
        /// 当前缓存的图纸按键列表
        /// </summary>
        private List<LegendBtnClass> listLegendBtns = null;

        /// <summary>
        /// Wraps one cloned legend button and the child widgets it needs, plus the level and config
        /// that drive its look. RefreshLegendBtns fills config, maxLv, strImg and level and then
        /// calls RefreshBtnShow; the upgrade handler raises level and swaps config after a
        /// purchase.
        /// </summary>
        public class LegendBtnClass
        {
            /// <summary>
            /// Row for the level the button currently stands at. The upgrade handler and
            /// OnClickLegendBtn read the next level as the row with ID + 1, and after a purchase
            /// this field is replaced by that row.
            /// </summary>
            public Post_LegendBuilding_Config config = null;
            /// <summary>
            /// Highest level for this slot, parsed from LegendBuilding_Config.arr_legpostLv. IsMax
            /// and SetLv compare level against it, so a value of 0 makes a button count as maxed as
            /// soon as its level is above zero.
            /// </summary>
            public int maxLv = 0;
            /// <summary>
            /// Sprite name taken from LegendBuilding_Config.arr_legpostImg; used both for the
            /// button icon and for the large icon in the description area.
            /// </summary>
            public string strImg = null;
            /// <summary>
            /// Root of the cloned button. RefreshBtnShow renames it to the config ID, so the
            /// hierarchy shows which row each clone holds.
            /// </summary>
            public Transform trs = null;
            public Image img_selectframe = null;
            public Image img_lineframe = null;
            public Button btn_diZi = null;
            public Image img_btnImage = null;
            public Image img_zhezhao = null;
            public Image img_lock = null;
            public Image img_tab = null;
            public Image img_lv = null;
            public Text text_lv = null;
            public Image img_lvmax = null;
            /// <summary>
            /// Mirrors whether the selection frame is shown; RefreshLegendBtns resets it to false
            /// before each redraw.
            /// </summary>
            public bool isSelect = false;
            /// <summary>
            /// Current level. RefreshLegendBtns derives it from the config ID (ID % 100) and the
            /// upgrade handler adds one after a purchase.
            /// </summary>
            public int level = 0;
            /// <summary>
            /// Local position of the corner tab captured at construction, before any tween has
            /// moved it, so the bounce can always be undone.
            /// </summary>
            private Vector3 img_tabDefaultPos;
            /// <summary>
            /// Handle to the most recent looping bounce tween on the tab; PauseAnimImgTab pauses it
            /// before the tab is reset or a new tween is started.
            /// </summary>
            DG.Tweening.Tweener tweener = null;
            /// <summary>
            /// Looks up every child widget by a fixed relative path. Transform.Find returns null
            /// for a missing path and the following GetComponent call then throws, so the button
            /// prefab must contain all ten paths. Config may be passed as null here but must be set
            /// before RefreshBtnShow or OnClickLegendBtn runs.
            /// </summary>
            public LegendBtnClass(Post_LegendBuilding_Config _config, Transform _trs)
            {
                config = _config;
                trs = _trs;
                img_selectframe = trs.Find("img_selectframe").GetComponent<Image>();
                img_lineframe = trs.Find("img_lineframe").GetComponent<Image>();
                btn_diZi = trs.Find("btn_diZi").GetComponent<Button>();
                img_btnImage = trs.Find("btn_diZi/img_btnImage").GetComponent<Image>();
                img_zhezhao = trs.Find("img_zhezhao").GetComponent<Image>();
                img_lock = trs.Find("img_zhezhao/img_lock").GetComponent<Image>();
                img_tab = trs.Find("img_tab").GetComponent<Image>();
                img_lv = trs.Find("img_lv").GetComponent<Image>();
                text_lv = trs.Find("img_lv/text_lv").GetComponent<Text>();
                img_lvmax = trs.Find("img_lvmax").GetComponent<Image>();
                // Captured here, while the tab is still at its authored place, because later
                // tweens move it and PauseAnimImgTab snaps it back to this value.
                img_tabDefaultPos = img_tab.transform.localPosition;
            }

            /// <summary>
            /// 刷新按钮的显示
            /// </summary>
            public void RefreshBtnShow()
            {
                // Uses config.ID, so this throws while config is still null; callers assign config
                // before refreshing.
                trs.name = config.ID.ToString();
                // Reapplies the stored isSelect and level rather than changing them, so after
                // updating config, level or isSelect this one call brings the frame, badges and
                // icon in line.
                ShowSelectFrame(isSelect);
                SetLv(level);
                SetIcon();
            }

            /// <summary>
            /// Uses &gt;=, so a level above the configured maximum also counts as maxed. Example:
            /// level 5 with maxLv 5 returns true, and OnClickLegendBtn then shows the max image
            /// instead of the upgrade button.
            /// </summary>
            public bool IsMax()
            {
                if (level >= maxLv)
                    return true;
                return false;
            }

            /// <summary>
            /// 设置图标
            /// </summary>
            public void SetIcon()
            {
                // Loads strImg from the Operate atlas, so strImg must be set first; SetNativeSize
                // then resizes the image to the new sprite.
                ManagerBase<SpriteManager>.instance.SetImgSprite(img_btnImage, Enum_Altas.altas_Operate.ToString(), strImg);
                img_btnImage.SetNativeSize();
            }

            /// <summary>
            /// 设置等级
            /// </summary>
            /// <param name="_level"></param>
            public void SetLv(int _level)
            {
                // Three display states. Level 0 shows the plus badge and the empty line frame; a
                // level at or above maxLv shows the max badge; anything between shows the number.
                // Level 0 is tested first, so a slot with maxLv 0 and level 0 still shows the plus
                // badge. Example with maxLv 5: level 0 plus badge, level 3 shows "3", level 5 max
                // badge.
                level = _level;
                if (level == 0)
                {
                    ShowLv(false);
                    ShowLvMax(false);
                    ShowAdd();
                    // The empty slot uses a different line frame sprite from owned levels, which
                    // share the one set in the other two branches.
                    ManagerBase<SpriteManager>.instance.SetImgSprite(img_lineframe, Enum_Altas.altas_Operate.ToString(), "Operate_btn_button_6");
                }
                else if (level >= maxLv)
                {
                    ShowLv(false);
                    ShowLvMax(true);
                    HiddenTab();
                    ManagerBase<SpriteManager>.instance.SetImgSprite(img_lineframe, Enum_Altas.altas_Operate.ToString(), "Operate_btn_button_3");
                }
                else
                {
                    // The number text is only written in this branch; the other branches hide
                    // img_lv, so a stale number is never visible.
                    text_lv.text = level.ToString();
                    ShowLv(true);
                    ShowLvMax(false);
                    HiddenTab();
                    ManagerBase<SpriteManager>.instance.SetImgSprite(img_lineframe, Enum_Altas.altas_Operate.ToString(), "Operate_btn_button_3");
                }
                // Runs after any of the three sprite choices so the frame always matches the size
                // of the sprite just set.
                img_lineframe.SetNativeSize();
            }

            /// <summary>
            /// 显示选中
            /// </summary>
            /// <param name="isShow"></param>
            public void ShowSelectFrame(bool isShow)
            {
                // Sets the frame sprite on every call, then toggles its visibility, so the frame
                // looks right even if the prefab held another sprite. The level badge also
                // switches between two sprite variants so it matches the selected or unselected
                // look.
                isSelect = isShow;
                ManagerBase<SpriteManager>.instance.SetImgSprite(img_selectframe, Enum_Altas.altas_Operate.ToString(), "Operate_btn_button_8");
                img_selectframe.SetNativeSize();
                img_selectframe.gameObject.SetActive(isShow);
                // Selected buttons get variant _1 of the level badge, unselected ones variant _2.
                string sprName = isShow ? "Common_img_lv_1" : "Common_img_lv_2";
                ManagerBase<SpriteManager>.instance.SetImgSprite(img_lv, Enum_Altas.altas_Common.ToString(), sprName);
                img_lv.SetNativeSize();
            }

            /// <summary>
            /// 显示等级
            /// </summary>
            /// <param name="isShow"></param>
            public void ShowLv(bool isShow)
            {
                img_lv.gameObject.SetActive(isShow);
            }

            /// <summary>
            /// 隐藏角标
            /// </summary>
            public void HiddenTab()
            {
                // Pauses the bounce and restores the default position as well, so when the tab is
                // shown again it starts from its authored spot.
                img_tab.gameObject.SetActive(false);
                PauseAnimImgTab();
            }

            /// <summary>
            /// 显示升级角标
            /// </summary>
            public void ShowLvUp()
            {
                // Switches the tab to the level-up sprite, shows it and starts the bounce; this is
                // the only badge that animates.
                ManagerBase<SpriteManager>.instance.SetImgSprite(img_tab, Enum_Altas.altas_Common.ToString(), "Common_img_lvup");
                img_tab.gameObject.SetActive(true);
                img_tab.SetNativeSize();
                BeginAnimImgTab();
            }

            /// <summary>
            /// 显示加号角标
            /// </summary>
            public void ShowAdd()
            {
                // The plus badge stays still: the tween is paused and the tab snapped back after
                // the sprite is set.
                ManagerBase<SpriteManager>.instance.SetImgSprite(img_tab, Enum_Altas.altas_Common.ToString(), "Common_img_plus");
                img_tab.gameObject.SetActive(true);
                img_tab.SetNativeSize();
                PauseAnimImgTab();
            }

            /// <summary>
            /// 显示满级
            /// </summary>
            /// <param name="isShow"></param>
            public void ShowLvMax(bool isShow)
            {
                img_lvmax.gameObject.SetActive(isShow);
            }

            /// <summary>
            /// Pause rather than restart, followed by a reset to the cached position; the
            /// null-conditional covers buttons whose tab has never animated.
            /// </summary>
            private void PauseAnimImgTab()
            {
                tweener?.Pause();
                img_tab.transform.localPosition = img_tabDefaultPos;
            }

            /// <summary>
            /// Stops any earlier tween and resets the tab first, then starts a relative move of +5
            /// on local Y over 0.5 seconds that loops forever as a yoyo, so the tab bobs between
            /// its default spot and 5 units above it.
            /// </summary>
            public void BeginAnimImgTab()
            {
                PauseAnimImgTab();
                tweener=img_tab.transform.DOBlendableLocalMoveBy(new Vector3(0, 5, 0), 0.5f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
            }
        }

        /// <summary>
        /// One slot of the current building as read from Stronghold_Config: type value, maximum
        /// level and sprite. UpdateItem stores these in dictPostID_SItemOperate keyed by the type
        /// value; OnClickItem reads atlas and sprite for the description icon, and the badge and
        /// description code read postMaxLv.
        /// </summary>
        public struct SItemOperate
        {
            public int postID;
            public int postMaxLv;
            public Enum_OperateType type;
            public string altasName;
            public string spriteName;

            public SItemOperate(int _postID, int _postMaxLv, Enum_OperateType _type, string _altasName, string _spriteName)
            {
                postID = _postID;
                postMaxLv = _postMaxLv;
                type = _type;
                altasName = _altasName;
                spriteName = _spriteName;
            }
        }

        /// <summary>
        /// Legend counterpart of SItemOperate, built by UpdateLegendItem from LegendBuilding_Config
        /// and keyed by the legend type value in dicStruct_ItemLegendModuleStruct; OnRoleCoinLegend
        /// reads legendMaxLv from it.
        /// </summary>
        public struct ItemLegendModuleStruct
        {
            public int legendID;
            public int legendMaxLv;
            public Enum_LegendType monoType;
            public string altasName;
            public string spritesName;

            public ItemLegendModuleStruct(int _legendID, int _legendMaxLv, Enum_LegendType _monoType, string _altasName, string _spritesName)
            {
                legendID = _legendID;
                legendMaxLv = _legendMaxLv;
                monoType = _monoType;
                altasName = _altasName;
                spritesName = _spritesName;
            }
        }

        /// <summary>
        /// Rebuilt by UpdateItem for every building, keyed by the slot type's integer value.
        /// OnRoleCoinChanged and OnClickItem index it directly, so a type that has a button but is
        /// missing here throws KeyNotFoundException.
        /// </summary>
        public Dictionary<int, SItemOperate> dictPostID_SItemOperate;
        /// <summary>
        /// Maps slot type to the button showing it. Its enumeration order is used by OnClickItem to
        /// pick the Left, Middle or Right frame style, first entry Left and fifth entry Right.
        /// </summary>
        public Dictionary<Enum_OperateType, ItemOperateUI> dictType_ItemOperateUI;
        /// <summary>
        /// The five slot buttons created in CreateItem. They are reused for every building;
        /// UpdateItem re-initialises them by index with the new building's slot list.
        /// </summary>
        public List<ItemOperateUI> ListItemOperate;
        /// <summary>
        /// Legend item views indexed by position in UpdateLegendItem, so the list must hold at
        /// least as many entries as the legend building lists types.
        /// </summary>
        public List<ItemLegendMono> ListItemLegendMonos = new List<ItemLegendMono>();
        /// <summary>
        /// Atlas name cached in InitLogic and handed to every slot button and SItemOperate record.
        /// </summary>
        private string altas_Operate;
        /// <summary>
        /// The logged-in role, looked up in OnCreat. Its saved building data, legend lists and
        /// power totals are read and changed by the upgrade code and stored by RoleManager.Save.
        /// </summary>
        public Role role;
        /// <summary>
        /// Slot type the player last chose. It survives building switches and closing the panel,
        /// SetInfo can set it from the opener, and RefreshAllData uses it to find the matching
        /// button again; a legend click sets it to None.
        /// </summary>
        private Enum_OperateType selectedType;
        /// <summary>
        /// Button last passed to OnClickItem. RefreshAllData keeps it when no button matches
        /// selectedType, and OnZhaoMuClick re-selects it after a purchase.
        /// </summary>
        private ItemOperateUI selectedItem;
        public ItemLegendMono selectLegendItem;
        /// <summary>
        /// Compared with each legend type in OnRoleCoinLegend to decide whose price sets
        /// coinNotEnough.
        /// </summary>
        public Enum_LegendType selectLegendType;
        /// <summary>
        /// Legend type to view, rebuilt in UpdateLegendItem; OnRoleCoinLegend walks it to set
        /// badges and OnClickItem walks it to clear legend highlights.
        /// </summary>
        public Dictionary<Enum_LegendType, ItemLegendMono> dicType_ItemLegendMono;
        /// <summary>
        /// Legend type value to its config record, rebuilt alongside dicType_ItemLegendMono.
        /// </summary>
        public Dictionary<int, ItemLegendModuleStruct> dicStruct_ItemLegendModuleStruct;

        /// <summary>
        /// ID of the building the panel shows. Its string form keys the role's saved dictionaries,
        /// and multiplied by 10000 it forms the base of every slot row ID; for a building ID of
        /// 1001 the base is 10010000.
        /// </summary>
        public int crtBldID;
        /// <summary>
        /// X position for the next slot button CreateItem places; InitLogic sets it to -232 and
        /// each button moves it 116 to the right.
        /// </summary>
        private float posX=0.0f;
        private float posx=0.0f;
        /// <summary>
        /// Cached main panel controller, filled on first use by GetUiMainCtrl.
        /// </summary>
        public UIMainPanelCtrl uiMainPanelCtrl;
        /// <summary>
        /// Post ID handed to CreateDecoration when the return button closes the panel;
        /// CreateDecoration does nothing for 0.
        /// </summary>
        private int hidePostID;

        #region 图纸系统
        /// <summary>
        /// Set to true only by the maxed house (FangZi) path in OnClickItem; every other slot path
        /// sets it to false.
        /// </summary>
        private bool isStrongClick;
        private EnumItemLegendMono m_UIPos;
        private ItemLegendMono itemUI;
        private List<ItemLegend> _itemLegends;
        /// <summary>
        /// Building ID to LegendBuilding_Config ID. When the current building has no entry,
        /// UpdateLegendItem returns at once and the house description keeps its Post_Config name,
        /// text and icon.
        /// </summary>
        Dictionary<int,int> DicItemLegend;
        /// <summary>
        /// Data of the current building. Almost every method reassigns it, some from
        /// StrongholdManager and some from the role's dictionary, before reading it, so it should
        /// not be read without such a refresh.
        /// </summary>
        private OperateBuildingItem crtBldData;
        /// <summary>
        /// Buildings for which UpdateSwitch was called; the final step of OnClickItem keeps
        /// btn_Legend hidden for any building in this list.
        /// </summary>
        private List<int> crtBtnSelect = new List<int>();
        #endregion

        /// <summary>
        /// Output text "capacity/分钟" built by RefreshPanel. OnClickItem writes it back into
        /// text_buildingCoin each time, undoing the hero variant shown for XiaKe.
        /// </summary>
        public string detail;
        /// <summary>
        /// Output text for the XiaKe slot, built in RefreshPanel; it equals detail unless a hero is
        /// stationed, in which case it splits output into base and bonus.
        /// </summary>
        public string addDetail;
        #region 货币系统

        /// <summary>
        /// Filled by OnClickItem through ComputeBuildingCapacityAndZhanLi on each slot click.
        /// </summary>
        private int Capacity;
        private int ZhanLi;

        #endregion

        /// <summary>
        /// Runs on every open. The first call fixes the panel kind (plain UI, no open or close
        /// transition, with a mask) before base.Init loads the prefab; later calls only reload
        /// through base.Init when go is null. uiOpenApi is updated on every call either way.
        /// </summary>
        public override void Init(Enum_uiOpenApi _uiOpenApi)
        {
            uiOpenApi = _uiOpenApi;
            if (!isInit)
            {
                uiType = Enum_uiType.ui;
                uiOpenWith = Enum_uiSwitchType.none;
                uiCloseWith = Enum_uiSwitchType.none;
                hasMask = true;
                base.Init(_uiOpenApi);
                isInit = true;
            }
            else
            {
                // 加载 prefab
                if (go == null)
                {
                    base.Init(_uiOpenApi);
                }
            }
        }

        public override void RegisterEvent()
        {
            base.RegisterEvent();
        }

        /// <summary>
        /// Opens the panel: prepares the legend row, closes the mask panel, runs the base open,
        /// detaches the main panel's ad, restores the slot selection and finally refreshes
        /// everything for crtBldID.
        /// </summary>
        public override void ButtonOpen()
        {
            // Runs before base.ButtonOpen so the legend row is either downloading or already
            // redrawn when the panel becomes visible.
            CheckLegendsBtn();
            // The mask panel is closed both here and in ButtonClose, so opening and closing this
            // panel leaves no mask behind.
            ManagerBase<UIManager>.instance.CloseUI(ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIMaskPanel));
            base.ButtonOpen();
            // Paired with SetADParent(true) in ButtonClose.
            GetUiMainCtrl().SetADParent(false);

            // A legend button picked before closing is cleared in ButtonClose, so this branch runs
            // on each open. It prefers the button whose type equals selectedType and falls back to
            // the first button.
            if (nowSelectLegendBtn == null)
            {
                // dictType_ItemOperateUI is created in InitLogic; while it is still null the slot
                // buttons cannot exist yet, and the return skips RefreshAllData as well.
                if (dictType_ItemOperateUI == null)
                    return;

                if (ListItemOperate != null && ListItemOperate.Count > 0)
                {
                    selectedItem = ListItemOperate[0];
                    foreach (var item in ListItemOperate)
                    {
                        if (item.itemType == selectedType)
                        {
                            selectedItem = item;
                            break;
                        }
                    }
                }
            }
            // Rebuilds all slot data for crtBldID, which SetInfo may have changed just before this
            // open.
            RefreshAllData();
        }

        /// <summary>
        /// Closes the panel, gives the ad back to the main panel, closes the mask panel and resets
        /// its color to white, undoing the clear color set by RefreshAllData.
        /// </summary>
        public override void ButtonClose()
        {
            base.ButtonClose();
            GetUiMainCtrl().SetADParent(true);
            ManagerBase<UIManager>.instance.CloseUI(ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIMaskPanel));
            // The dictionary indexer throws if no mask controller is registered; the as-cast gives
            // null for another type, which the null-conditional call then skips.
            UIMaskPanelCtrl maskCtrl = ManagerBase<CtrlManager>.instance.dict_ctrl[Enum_ui.UIMaskPanel] as UIMaskPanelCtrl;
            maskCtrl?.SetMaskColor(Color.white);
            // Dropping the legend selection makes the next ButtonOpen fall back to slot selection
            // and makes the upgrade button act on slots again.
            nowSelectLegendBtn = null;
        }

        /// <summary>
        /// 检测图例按钮是否创建
        /// </summary>
        private void CheckLegendsBtn()
        {
            // Created lazily because RefreshLegendBtns and DownLegendBtnBack both add to it.
            if (listLegendBtns == null)
            {
                listLegendBtns = new List<LegendBtnClass>();
            }
            // No children under trs_legends means the legend buttons were never built: the prefab
            // is downloaded and DownLegendBtnBack builds five and then refreshes. Otherwise the
            // existing buttons are refreshed at once. On the download path the refresh happens
            // later, in the callback.
            if (panel.trs_legends.childCount == 0)
            {
                ManagerBase<DownLoadManager>.instance.AddDown(Enum_UIAsset.ItemOperateUI.ToString(), Enum_abType.Item, DownLegendBtnBack);
            }
            else
            {
                RefreshLegendBtns();
            }
        }

        /// <summary>
        /// 刷新图例按钮显示
        /// </summary>
        public void RefreshLegendBtns()
        {
            // Redraws the legend row for crtBldID from role.strongLegendData. With legend data it
            // shows one button per stored config ID and hides the frame image; without it, it
            // hides every child, shows the frame and clears the legend selection.
            string crtBldIDStr = crtBldID.ToString();
            // A missing key and a null entry are handled the same way, by the two else branches.
            if (role.strongLegendData.dict_strongLegend.ContainsKey(crtBldIDStr))
            {
                StrongLegendItem strongLegendItem = role.strongLegendData.dict_strongLegend[crtBldIDStr];
                if (strongLegendItem != null)
                {
                    // Post_LegendBuilding_Config IDs, one per legend slot of this building; list
                    // index i is matched with button i and with entry i of the building's level
                    // and image arrays.
                    List<int> legendCfgIndexId = role.strongLegendData.dict_strongLegend[crtBldIDStr].listConfig;

                    // Only grows the pool: it starts at the current button count, so nothing is
                    // cloned when there are already enough. Clones come from the first child of
                    // trs_legends, so this needs at least one button already under it.
                    for (int j = listLegendBtns.Count; j < legendCfgIndexId.Count; j++)
                    {
                        GameObject btnObj = UnityEngine.Object.Instantiate(panel.trs_legends.GetChild(0).gameObject);
                        // The clone is attached under trs_legends and hidden until the fill loop
                        // below decides to show it.
                        GameExtra.Identity(btnObj.transform, panel.trs_legends);
                        btnObj.SetActive(false);
                        LegendBtnClass newBtnClass = new LegendBtnClass(null, btnObj.transform);
                        listLegendBtns.Add(newBtnClass);
                        // newBtnClass is declared inside the loop body, so each listener captures
                        // its own button object rather than the last one created.
                        newBtnClass.btn_diZi.onClick.AddListener(delegate ()
                        {
                            OnClickLegendBtn(newBtnClass);
                        });
                    }
                    // Walks every pooled button, not only the needed ones, so buttons left from a
                    // building with more legends are hidden.
                    for (int i = 0; i < listLegendBtns.Count; i++)
                    {
                        LegendBtnClass legendBtnClass = listLegendBtns[i];
                        if (i < legendCfgIndexId.Count)
                        {
                            // Same row on every pass, looked up by the building's legend ID; its
                            // arrays are indexed by slot position.
                            LegendBuilding_Config config = ManagerBase<XmlManager>.instance.GetConfigData<LegendBuilding_Config>(strongLegendItem.legendBuildID);
                            legendBtnClass.config = ManagerBase<XmlManager>.instance.GetConfigData<Post_LegendBuilding_Config>(legendCfgIndexId[i]);
                            // int.Parse throws on a non-numeric entry, and both arrays must have
                            // at least as many entries as listConfig.
                            legendBtnClass.maxLv = int.Parse(config.arr_legpostLv[i]);
                            legendBtnClass.strImg = config.arr_legpostImg[i];
                            legendBtnClass.isSelect = false;
                            // The level is the last two digits of the row ID. Example: ID 10203
                            // gives level 3; this requires level numbers below 100 and rows
                            // numbered so that the last two digits hold the level.
                            legendBtnClass.level = legendCfgIndexId[i] % 100;
                            // Runs after config, maxLv, strImg, isSelect and level are set,
                            // because RefreshBtnShow redraws from exactly those fields.
                            legendBtnClass.RefreshBtnShow();
                            // Buttons sit 115 apart from -230: slots 0 to 4 land at -230, -115, 0,
                            // 115 and 230.
                            legendBtnClass.trs.localPosition = new Vector3(-230 + 115 * i, 0, 0);
                            legendBtnClass.trs.gameObject.SetActive(true);
                        }
                        else
                        {
                            // Surplus buttons are hidden, not destroyed, so they can be reused for
                            // a building with more legends.
                            legendBtnClass.trs.gameObject.SetActive(false);
                        }
                    }
                    // The frame image and the legend row are shown alternately: the frame is
                    // hidden whenever legend buttons are present.
                    panel.img_frame.gameObject.SetActive(false);
                }
                else
                {
                    GameExtra.HideAllChilds(panel.trs_legends);
                    panel.img_frame.gameObject.SetActive(true);
                    // A building without legend data cannot keep a legend selection, so the
                    // upgrade button returns to slot mode.
                    nowSelectLegendBtn = null;
                }
            }
            else
            {
                GameExtra.HideAllChilds(panel.trs_legends);
                panel.img_frame.gameObject.SetActive(true);
                nowSelectLegendBtn = null;
            }
        }

        /// <summary>
        /// 下载图例按钮成功
        /// </summary>
        /// <param name="objs"></param>
        private void DownLegendBtnBack(params System.Object[] objs)
        {
            // objs[0] is the downloaded button prefab. Exactly five buttons are built, all hidden,
            // and RefreshLegendBtns then shows as many as the building needs.
            GameObject btnPrefab = objs[0] as GameObject;
            for (int i = 0; i < 5; i++)
            {
                GameObject btnObj = UnityEngine.Object.Instantiate(btnPrefab);
                LegendBtnClass legendBtnClass = new LegendBtnClass(null, btnObj.transform);
                GameExtra.Identity(btnObj.transform, panel.trs_legends);
                btnObj.SetActive(false);
                listLegendBtns.Add(legendBtnClass);
                // legendBtnClass is a loop-body local, so each closure holds its own button.
                legendBtnClass.btn_diZi.onClick.AddListener(delegate ()
                {
                    OnClickLegendBtn(legendBtnClass);
                });
            }
            // Runs here rather than in CheckLegendsBtn because the buttons only exist once the
            // download has finished.
            RefreshLegendBtns();
        }

        /// <summary>
        /// 选择图例按钮
        /// </summary>
        /// <param name="legendBtnClass"></param>
        private void OnClickLegendBtn(LegendBtnClass legendBtnClass)
        {
            // Reads config.ID, so the clicked button must already have been filled by
            // RefreshLegendBtns; hidden buttons with a null config cannot be clicked.
            Debug.Log(legendBtnClass.config.ID);
            // Removes the slot button's highlight, always with the Middle style, and sets
            // selectedType to None so no slot counts as selected when OnRoleCoinChanged sets
            // coinNotEnough.
            if (selectedItem != null)
            {
                selectedItem.ShowSelectFrame(false, EItemOperateUIPos.Middle);
                selectedType = Enum_OperateType.None;
            }

            // Only one legend button is highlighted at a time: the previous one is cleared before
            // the new one is stored and highlighted.
            if (nowSelectLegendBtn != null)
            {
                nowSelectLegendBtn.ShowSelectFrame(false);
            }
            nowSelectLegendBtn = legendBtnClass;

            nowSelectLegendBtn.ShowSelectFrame(true);

            // The description area switches to this legend's icon, level, progress, name and text.
            ManagerBase<SpriteManager>.instance.SetImgSprite(panel.img_describeIcon, Enum_Altas.altas_Operate.ToString(), nowSelectLegendBtn.strImg);
            panel.img_describeIcon.SetNativeSize();
            // Example: level 3 of maxLv 5 shows "3/5" and fills the bar to 0.6.
            panel.text_describeGrade.text = nowSelectLegendBtn.level + "/" + nowSelectLegendBtn.maxLv;
            panel.img_progress.fillAmount = nowSelectLegendBtn.level / (float)nowSelectLegendBtn.maxLv;
            panel.text_describeType.text = nowSelectLegendBtn.config.name;
            panel.text_describeDetail.text = nowSelectLegendBtn.config.text;
            // Below the maximum the upgrade button is shown with the "升级" label and the price and
            // gains of the next row; at the maximum the max image replaces it and only current
            // values are shown.
            if (!nowSelectLegendBtn.IsMax())
            {
                panel.btn_zhaoMu.gameObject.SetActive(true);
                panel.img_zhaoMuMaxLv.gameObject.SetActive(false);
                panel.btn_legend.gameObject.SetActive(false);
                panel.btn_Legend.gameObject.SetActive(false);
                panel.btn_select.gameObject.SetActive(false);
                panel.text_zhaomu.text = "升级";
                // This path reads .price directly, so whenever IsMax is false a row with ID + 1
                // must exist.
                Post_LegendBuilding_Config config = ManagerBase<XmlManager>.instance.GetConfigData<Post_LegendBuilding_Config>(nowSelectLegendBtn.config.ID + 1);
                panel.text_zhaomuCoin.text = GameCommon.IntToString(config.price);
                // Example: price 500 with 499 coin sets coinNotEnough to true, price 500 with 500
                // coin sets it to false.
                coinNotEnough = config.price > ManagerBase<PropManager>.instance.GetPropCount(Enum_Prop.Coin);
                // Both lines show the current value and the gain of the next row, the difference
                // next minus current.
                panel.text_describeCoin.text = Maketext_describeCoin(nowSelectLegendBtn.config.efficiency, config.efficiency - nowSelectLegendBtn.config.efficiency);
                panel.text_describeZhanLi.text = Maketext_describeZhanLi(nowSelectLegendBtn.config.zhanli, config.zhanli - nowSelectLegendBtn.config.zhanli);
            }
            else
            {
                // No next row is read at the maximum; the two value texts show the current row's
                // numbers without a gain part.
                panel.btn_zhaoMu.gameObject.SetActive(false);
                panel.img_zhaoMuMaxLv.gameObject.SetActive(true);
                panel.btn_legend.gameObject.SetActive(false);
                panel.btn_Legend.gameObject.SetActive(false);
                panel.btn_select.gameObject.SetActive(false);

                panel.text_describeCoin.text = nowSelectLegendBtn.config.efficiency.ToString();
                panel.text_describeZhanLi.text = nowSelectLegendBtn.config.zhanli.ToString();
            }
        }

        /// <summary>
        /// Plain getter for crtBldID.
        /// </summary>
        public int GetCurrentBuildingID()
        {
            return crtBldID;
        }

        /// <summary>
        /// Changing the building from outside always triggers the full RefreshAllData pass.
        /// </summary>
        public void SetCurrentBuildingID(int _buildingID)
        {
            crtBldID = _buildingID;
            RefreshAllData();
        }

        #region 图纸界面相应建筑物
        public GameObject gameObject { get; set; }

        #endregion
        /// <summary>
        /// Sets the panel up once after the prefab loads. The order matters: the view component is
        /// added and cast before anything touches panel, the role is looked up before
        /// RefreshAllData can read it, listeners are added by SetBtnClick, and InitLogic last
        /// starts the slot download that ends in the first refresh.
        /// </summary>
        public override void OnCreat(params System.Object[] objs)
        {
            base.OnCreat(objs);
            // InitPanel receives this controller before the view is cast and stored in panel.
            ui = go.AddComponent<UIOperatePanel>();
            ui.InitPanel(this);
            panel = ui as UIOperatePanel;

            // The indexer throws KeyNotFoundException if lastUserName has no role entry.
            role = ManagerBase<RoleManager>.instance.localData.dictRole[ManagerBase<RoleManager>.instance.localData.lastUserName];
            ShowUI();
            
            SetBtnClick();
            SetTextContent();
            SetImgContent();
            InitLogic();
        }

        /// <summary>
        /// Prepares empty lookup tables and starts the async slot prefab download; the buttons and
        /// first refresh arrive later in CreateItem.
        /// </summary>
        public override void InitLogic()
        {
            // The mask panel is closed here as well as on open and close.
            ManagerBase<UIManager>.instance.CloseUI(ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIMaskPanel));
            // Scales the Bottom area with the screen.
            GameExtra.AutoScaleWithScreen(panel.Bottom.transform, Enum_uiAutoScaleWith.all);
            // All lookup tables are recreated here, so a second InitLogic call drops any data
            // collected before.
            dictType_ItemOperateUI = new Dictionary<Enum_OperateType, ItemOperateUI>();
            dictPostID_SItemOperate = new Dictionary<int, SItemOperate>();
            dicType_ItemLegendMono = new Dictionary<Enum_LegendType, ItemLegendMono>();
            dicStruct_ItemLegendModuleStruct = new Dictionary<int, ItemLegendModuleStruct>();
            DicItemLegend = new Dictionary<int, int>();
            altas_Operate = Enum_Altas.altas_Operate.ToString();

            // CreateItem advances posX by 116 per button, so it must start from -232 for each
            // batch of five.
            posX = -232f;
            posx = -232f;
            // The same ItemOperateUI asset also serves as the legend button prefab in
            // CheckLegendsBtn.
            ManagerBase<DownLoadManager>.instance.AddDown(Enum_UIAsset.ItemOperateUI.ToString(), Enum_abType.Item, CreateItem);
        }

        /// <summary>
        /// 下载后创建建筑按键
        /// </summary>
        /// <param name="objs"></param>
        private void CreateItem(params System.Object[] obj)
        {
            // Builds exactly five slot buttons from the downloaded prefab, selects the first, runs
            // the first full refresh and subscribes to coin changes.
            GameObject itemPrefab = obj[0] as GameObject;
            ListItemOperate = new List<ItemOperateUI>();
            // Five buttons is the ceiling for slots: UpdateItem indexes ListItemOperate by slot
            // position, so a building may list at most five slot types.
            for (int n = 0; n < 5; n++)
            {
                GameObject itemObj = GameObject.Instantiate(itemPrefab);
                ItemOperateUI itemOperateUi = itemObj.AddComponent<ItemOperateUI>();
                Transform _transform = itemOperateUi.transform;
                GameExtra.Identity(_transform, panel.trs_items);
                // Buttons land at x = -232, -116, 0, 116 and 232.
                _transform.localPosition = new Vector3(posX, 0f, 0f);
                posX = posX + 116f;
                ListItemOperate.Add(itemOperateUi);
                // itemOperateUi is declared inside the loop body, so each listener passes its own
                // button.
                itemOperateUi.btn_diZi.onClick.AddListener(delegate ()
                {
                    OnClickItem(itemOperateUi);
                });
            }
            // A starting selection so RefreshAllData has a button to fall back on when none
            // matches selectedType.
            selectedItem = ListItemOperate[0];
            // The first refresh needs the buttons to exist, so it runs here rather than in
            // InitLogic.
            RefreshAllData();

            // Subscribed after the first refresh; from then on every coin change reruns the slot
            // badge and affordability check.
            ManagerBase<PropManager>.instance.AddCountChangedEvent(Enum_Prop.Coin, OnRoleCoinChanged);

        }
        #region 经营面板创建
        /// <summary>
        /// 切换建筑物刷新经营UI
        /// </summary>
        public void UpdateItem()
        {
            // Both tables are cleared before refilling, so the Add calls below do not hit keys
            // left from the previous building.
            dictType_ItemOperateUI.Clear();
            dictPostID_SItemOperate.Clear();

            Stronghold_Config strongholdConfig = ManagerBase<XmlManager>.instance.GetConfigData<Stronghold_Config>(crtBldID);
            // The three comma-separated lists are parallel: entry i of each describes the same
            // slot. Example: postType "1,2", postLv "5,3" and postImg "a,b" give slot 1 up to
            // level 5 with sprite a and slot 2 up to level 3 with sprite b.
            string[] postTypeArr = strongholdConfig.postType.Split(',');
            string[] postLvArr = strongholdConfig.postLv.Split(',');
            string[] postImgArr = strongholdConfig.postImg.Split(',');
            for (int i = 0; i < postTypeArr.Length; i++)
            {
                // int.Parse throws on a bad entry. The same number is used as the enum value, the
                // table key and the ID offset in row IDs.
                int operatePostType = int.Parse(postTypeArr[i]);
                Enum_OperateType type = (Enum_OperateType)operatePostType;// 操作类型 敌资 马车 运货 房子 侠客
                int operatePostMaxLv = int.Parse(postLvArr[i]);
                string operatePostImg = postImgArr[i];//图片
                // Slot i goes to button i. When a building lists fewer than five types, the
                // remaining buttons are not touched here.
                ItemOperateUI itemOperateUi = ListItemOperate[i];
                itemOperateUi.InitItem(type, operatePostMaxLv, operatePostImg, altas_Operate);
                SItemOperate sItemOperate = new SItemOperate(operatePostType, operatePostMaxLv, type, altas_Operate, operatePostImg);
                // Add throws ArgumentException if one building lists the same type twice.
                dictPostID_SItemOperate.Add(operatePostType, sItemOperate);
                dictType_ItemOperateUI.Add(type, itemOperateUi);
            }
            // Reloads crtBldData from StrongholdManager for the building just set up.
            crtBldData = ManagerBase<StrongholdManager>.instance.GetBuildingDataByID(crtBldID);
            int capacity; int zhanli;
            crtBldData.ComputeBuildingCapacityAndZhanLi(out capacity, out zhanli);

        }
        #endregion

        #region 图纸经营面板创建
        /// <summary>
        /// 切换建筑物刷新相对应的图纸经营UI
        /// </summary>
        public void UpdateLegendItem()
        {
            // Buildings without a legend mapping keep whatever the legend views currently show.
            if (!DicItemLegend.ContainsKey(crtBldID))
                return;
            // A new list on each call.
            _itemLegends = new List<ItemLegend>();
            dicType_ItemLegendMono.Clear();
            dicStruct_ItemLegendModuleStruct.Clear();
            // The mapping gives the LegendBuilding_Config row whose legType, legpostLv and
            // legpostImg lists are parallel, like the slot lists in UpdateItem.
            LegendBuilding_Config legendBuildingCfg = ManagerBase<XmlManager>.instance.GetConfigData<LegendBuilding_Config>(DicItemLegend[crtBldID]);
            string[] legTypeArr = legendBuildingCfg.legType.Split(',');
            string[] legpostLvArr = legendBuildingCfg.legpostLv.Split(',');
            string[] legpostImgArr = legendBuildingCfg.legpostImg.Split(',');
            // Every legend view is hidden first; the loop below re-shows only as many as this
            // building lists.
            for (int j = 0; j < ListItemLegendMonos.Count; j++)
            {
                ListItemLegendMonos[j].gameObject.SetActive(false);
            }
            Debug.Log($"legTypeArr_Length: {legTypeArr.Length}");

            for (int i = 0; i < legTypeArr.Length; i++)
            {
                int operatePostType = int.Parse(legTypeArr[i]);
                Enum_LegendType type = (Enum_LegendType)operatePostType;// 操作类型 敌资 马车 运货 房子 侠客
                int operatePostMaxLv = int.Parse(legpostLvArr[i]);
                string operatePostImg = legpostImgArr[i];//图片

                // Entry i uses view i, so ListItemLegendMonos must hold at least legTypeArr.Length
                // views.
                ItemLegendMono itemLegendUI = ListItemLegendMonos[i];
                itemLegendUI.gameObject.SetActive(true);
                itemLegendUI.InitItem(type, operatePostMaxLv, operatePostImg, altas_Operate);

                ItemLegendModuleStruct legendStruct = new ItemLegendModuleStruct(operatePostType, operatePostMaxLv, type, altas_Operate, operatePostImg);
                // Add throws on a duplicate type within one building's list; both tables were
                // cleared above.
                dicStruct_ItemLegendModuleStruct.Add(operatePostType, legendStruct);
                dicType_ItemLegendMono.Add(type, itemLegendUI);
            }
            crtBldData = ManagerBase<StrongholdManager>.instance.GetBuildingDataByID(crtBldID);
            int capacity; int zhanli;
            crtBldData.ComputeBuildingCapacityAndZhanLi(out capacity, out zhanli);
        }
        #endregion

        /// <summary>
        /// 根据建筑物刷新经营UI
        /// </summary>
        public void RefreshAllData()
        {
            // UpdateItem runs first because RefreshPanel, OnClickItem and OnRoleCoinChanged all
            // read the tables it rebuilds for crtBldID.
            UpdateItem();
            RefreshLegendBtns();
            RefreshPanel();
            // Looks for the button that now holds selectedType, since a new building may place its
            // types on other buttons. With no match, such as after a legend click set None,
            // selectedItem stays as it was.
            foreach (var item in ListItemOperate)
            {
                if (item.itemType == selectedType)
                {
                    selectedItem = item;
                    break;
                }
            }
            // If that button is locked, OnClickItem only shows the unlock tip and returns, leaving
            // the description area as it was.
            OnClickItem(selectedItem);
            // Runs after OnClickItem, so coinNotEnough ends up as computed here from the selected
            // slot's next price.
            OnRoleCoinChanged(ManagerBase<PropManager>.instance.GetPropCount(Enum_Prop.Coin));
            UIMaskPanelCtrl maskCtrl = ManagerBase<CtrlManager>.instance.dict_ctrl[Enum_ui.UIMaskPanel] as UIMaskPanelCtrl;
            // Clears the mask color; ButtonClose sets it back to white.
            maskCtrl?.SetMaskColor(Color.clear);
        }

        /// <summary>
        /// Handler for coin changes, also called from RefreshAllData with the current count. For
        /// each slot it computes the next row's price and sets the corner badge: none at max level
        /// or when unaffordable, plus at level 0, level-up otherwise. The selected slot's result
        /// also sets coinNotEnough.
        /// </summary>
        public void OnRoleCoinChanged(int coin)
        {
            // Reads the role's own saved entry, keyed by the building ID string, so the key must
            // exist for the current building.
            crtBldData = role.roleOperateData.dictBulidingID_Operate[crtBldID.ToString()];
            int selectItemPostID, itemPostMaxLv;
            // Starts true; only the selected slot's unaffordable next level turns it false. A
            // selected slot at its maximum, XiaKe, or no selected slot at all leaves it true.
            bool selectCoinIsEnough = true;
            foreach (var item in dictType_ItemOperateUI)
            {
                // Each case reads a different level field but follows the same steps, with XiaKe
                // as the exception.
                Enum_OperateType type = item.Key;
                switch (type)
                {
                    //敌资
                    case Enum_OperateType.DiZi:
                        // The DiZi level comes from the building's buildingDiZi count.
                        int itemLevel = crtBldData.buildingDiZi;
                        int diZiPostId = (int)Enum_OperateType.DiZi;
                        // Maximum level from the same Stronghold_Config list that built the
                        // buttons.
                        itemPostMaxLv = dictPostID_SItemOperate[diZiPostId].postMaxLv;
                        // At the maximum there is nothing to buy, so the badge is hidden and no
                        // price is read.
                        if (itemLevel >= itemPostMaxLv)//达到该点敌资最大等级
                        {
                            item.Value.HiddenTab();
                        }
                        else
                        {
                            // The next level's row ID is building × 10000 + type value + current
                            // level + 1. Example: building 1001, type value 100, level 2 gives
                            // 10010103.
                            selectItemPostID = crtBldID * 10000 + diZiPostId + itemLevel + 1;
                            int itemPrice = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(selectItemPostID).price;
                            // Price equal to the coin count counts as affordable: price 300 with
                            // 300 coin shows a badge.
                            if (itemPrice <= coin)//玩家可以升级
                            {
                                if (selectedType == item.Key)
                                {
                                    selectCoinIsEnough = true;
                                }

                                // Level 0 gets the plus badge for a first purchase, higher levels
                                // the animated level-up badge.
                                if (itemLevel == 0)
                                {
                                    item.Value.ShowAdd();
                                }
                                else
                                {
                                    item.Value.ShowLvUp();
                                }                                
                            }
                            else//升级条件不足
                            {
                                if (selectedType == item.Key)
                                {
                                    selectCoinIsEnough = false;
                                }
                                
                                // An unaffordable next level shows no badge at all.
                                item.Value.HiddenTab();//不显示角标                               
                            }
                        }
                        break;
                    // Truck reads buildingTruck and follows the DiZi steps.
                    case Enum_OperateType.Truck:
                        itemLevel = crtBldData.buildingTruck;
                        int truckPostId = (int)Enum_OperateType.Truck;
                        itemPostMaxLv = dictPostID_SItemOperate[truckPostId].postMaxLv;

                        if (itemLevel >= itemPostMaxLv)//达到该点敌资最大等级
                        {
                            item.Value.HiddenTab();
                        }
                        else
                        {
                            selectItemPostID = crtBldID * 10000 + truckPostId + itemLevel + 1;
                            int itemPrice = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(selectItemPostID).price;
                            if (itemPrice <= coin)
                            {
                                if (selectedType == item.Key)
                                {
                                    selectCoinIsEnough = true;
                                }

                                if (itemLevel == 0)
                                {
                                    item.Value.ShowAdd();
                                }
                                else
                                {
                                    item.Value.ShowLvUp();
                                }
                            }
                            else//升级条件不足
                            {
                                if (selectedType == item.Key)
                                {
                                    selectCoinIsEnough = false;
                                }

                                item.Value.HiddenTab();//不显示角标 
                            }
                        }
                        break;
                    // YunHuo reads buildingYunHuo and follows the same steps.
                    case Enum_OperateType.YunHuo:
                        itemLevel = crtBldData.buildingYunHuo;
                        int yunHuoPostId = (int)Enum_OperateType.YunHuo;
                        itemPostMaxLv = dictPostID_SItemOperate[yunHuoPostId].postMaxLv;

                        if (itemLevel >= itemPostMaxLv)//达到该点敌资最大等级
                        {
                            item.Value.HiddenTab();
                        }
                        else
                        {
                            selectItemPostID = crtBldID * 10000 + yunHuoPostId + itemLevel + 1;
                            int itemPrice = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(selectItemPostID).price;
                            if (itemPrice <= coin)//接受升级
                            {
                                if (selectedType == item.Key)
                                {
                                    selectCoinIsEnough = true;
                                }

                                if (itemLevel == 0)
                                {
                                    item.Value.ShowAdd();
                                }
                                else
                                {
                                    item.Value.ShowLvUp();
                                }
                            }
                            else//不接受升级
                            {
                                if (selectedType == item.Key)
                                {
                                    selectCoinIsEnough = false;
                                }

                                item.Value.HiddenTab();//不显示角标 
                            }
                        }
                        break;
                    // The house slot uses buildingLv, the building's own level, as its level.
                    case Enum_OperateType.FangZi:
                        itemLevel = crtBldData.buildingLv;
                        int roomPostId = (int)Enum_OperateType.FangZi;
                        itemPostMaxLv = dictPostID_SItemOperate[roomPostId].postMaxLv;

                        if (itemLevel >= itemPostMaxLv)//达到该点敌资最大等级
                        {
                            item.Value.HiddenTab();
                        }
                        else
                        {
                            selectItemPostID = crtBldID * 10000 + roomPostId + itemLevel + 1;
                            int itemPrice = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(selectItemPostID).price;
                            if (itemPrice <= coin)
                            {
                                if (selectedType == item.Key)
                                {
                                    selectCoinIsEnough = true;
                                }

                                if (itemLevel == 0)
                                {
                                    item.Value.ShowAdd();
                                }
                                else
                                {
                                    item.Value.ShowLvUp();
                                }
                                
                            }
                            else//不满足升级条件
                            {
                                if (selectedType == item.Key)
                                {
                                    selectCoinIsEnough = false;
                                }

                                item.Value.HiddenTab();//不显示角标
                            }
                        }
                        break;
                    // XiaKe has no price: a stationed hero hides the badge, otherwise the badge is
                    // left as it was, and selectCoinIsEnough is never changed here.
                    case Enum_OperateType.XiaKe:
                        bool isXiaKe = crtBldData.buildingXiaKe;
                        int xiakePostId = (int)Enum_OperateType.XiaKe;
                        itemPostMaxLv = dictPostID_SItemOperate[xiakePostId].postMaxLv;

                        if (isXiaKe)
                        {
                            item.Value.HiddenTab();
                        }
                        break;
                    // LuHuo reads buildingLuHuo with the same badge and price rules.
                    case Enum_OperateType.LuHuo:
                        itemLevel = crtBldData.buildingLuHuo;
                        int luhuoPostId = (int)Enum_OperateType.LuHuo;
                        itemPostMaxLv = dictPostID_SItemOperate[luhuoPostId].postMaxLv;

                        if (itemLevel >= itemPostMaxLv)//达到该点敌资最大等级
                        {
                            item.Value.HiddenTab();
                        }
                        else
                        {
                            selectItemPostID = crtBldID * 10000 + luhuoPostId + itemLevel + 1;
                            int itemPrice = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(selectItemPostID).price;
                            if (itemPrice <= coin)
                            {
                                if (selectedType == item.Key)
                                {
                                    selectCoinIsEnough = true;
                                }

                                if (itemLevel == 0)
                                {
                                    item.Value.ShowAdd();
                                }
                                else
                                {
                                    item.Value.ShowLvUp();
                                }
                            }
                            else//不满足升级条件
                            {
                                if (selectedType == item.Key)
                                {
                                    selectCoinIsEnough = false;
                                }

                                item.Value.HiddenTab();//不显示角标 
                            }
                        }
                        break;
                    // YaoCai reads buildingYaoCai with the same rules.
                    case Enum_OperateType.YaoCai:
                        itemLevel = crtBldData.buildingYaoCai;
                        int yaocaiPostId = (int)Enum_OperateType.YaoCai;
                        itemPostMaxLv = dictPostID_SItemOperate[yaocaiPostId].postMaxLv;
                        if (itemLevel >= itemPostMaxLv)//达到该点敌资最大等级
                        {
                            item.Value.HiddenTab();
                        }
                        else
                        {
                            selectItemPostID = crtBldID * 10000 + yaocaiPostId + itemLevel + 1;
                            int itemPrice = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(selectItemPostID).price;
                            if (itemPrice <= coin)
                            {
                                if (selectedType == item.Key)
                                {
                                    selectCoinIsEnough = true;
                                }

                                if (itemLevel == 0)
                                {
                                    item.Value.ShowAdd();
                                }
                                else
                                {
                                    item.Value.ShowLvUp();
                                }
                            }
                            else//不满足升级条件
                            {
                                if (selectedType == item.Key)
                                {
                                    selectCoinIsEnough = false;
                                }

                                item.Value.HiddenTab();//不显示角标 
                            }
                        }
                        break;
                    // JiuGang reads buildingJiuGang with the same rules.
                    case Enum_OperateType.JiuGang:
                        itemLevel = crtBldData.buildingJiuGang;
                        int jiugangPostId = (int)Enum_OperateType.JiuGang;
                        itemPostMaxLv = dictPostID_SItemOperate[jiugangPostId].postMaxLv;

                        if (itemLevel >= itemPostMaxLv)//达到该点敌资最大等级
                        {
                            item.Value.HiddenTab();
                        }
                        else
                        {
                            selectItemPostID = crtBldID * 10000 + jiugangPostId + itemLevel + 1;
                            int itemPrice = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(selectItemPostID).price;
                            if (itemPrice <= coin)
                            {
                                if (selectedType == item.Key)
                                {
                                    selectCoinIsEnough = true;
                                }

                                if (itemLevel == 0)
                                {
                                    item.Value.ShowAdd();
                                }
                                else
                                {
                                    item.Value.ShowLvUp();
                                }
                            }
                            else//不满足升级条件
                            {
                                if (selectedType == item.Key)
                                {
                                    selectCoinIsEnough = false;
                                }

                                item.Value.HiddenTab();//不显示角标 
                            }
                        }
                        break;
                    // GuWu reads buildingGuWu with the same rules.
                    case Enum_OperateType.GuWu:
                        itemLevel = crtBldData.buildingGuWu;
                        int guwuPostId = (int)Enum_OperateType.GuWu;
                        itemPostMaxLv = dictPostID_SItemOperate[guwuPostId].postMaxLv;
                        if (itemLevel >= itemPostMaxLv)//达到该点敌资最大等级
                        {
                            item.Value.HiddenTab();
                        }
                        else
                        {
                            selectItemPostID = crtBldID * 10000 + guwuPostId + itemLevel + 1;
                            int itemPrice = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(selectItemPostID).price;
                            if (itemPrice <= coin)
                            {
                                if (selectedType == item.Key)
                                {
                                    selectCoinIsEnough = true;
                                }

                                if (itemLevel == 0)
                                {
                                    item.Value.ShowAdd();
                                }
                                else
                                {
                                    item.Value.ShowLvUp();
                                }
                            }
                            else//不满足升级条件
                            {
                                if (selectedType == item.Key)
                                {
                                    selectCoinIsEnough = false;
                                }

                                item.Value.HiddenTab();//不显示角标 
                            }
                        }
                        break;
                    // LuoGu reads buildingLuoGu with the same rules.
                    case Enum_OperateType.LuoGu:
                        itemLevel = crtBldData.buildingLuoGu;
                        int luoguPostId = (int)Enum_OperateType.LuoGu;
                        itemPostMaxLv = dictPostID_SItemOperate[luoguPostId].postMaxLv;

                        if (itemLevel >= itemPostMaxLv)//达到该点敌资最大等级
                        {
                            item.Value.HiddenTab();
                        }
                        else
                        {
                            selectItemPostID = crtBldID * 10000 + luoguPostId + itemLevel + 1;
                            int itemPrice = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(selectItemPostID).price;
                            if (itemPrice <= coin)
                            {
                                if (selectedType == item.Key)
                                {
                                    selectCoinIsEnough = true;
                                }

                                if (itemLevel == 0)
                                {
                                    item.Value.ShowAdd();
                                }
                                else
                                {
                                    item.Value.ShowLvUp();
                                }
                            }
                            else//不满足升级条件
                            {
                                if (selectedType == item.Key)
                                {
                                    selectCoinIsEnough = false;
                                }

                                item.Value.HiddenTab();//不显示角标 
                            }
                        }
                        break;
                    // WuQiJia reads buildingWuQiJia with the same rules.
                    case Enum_OperateType.WuQiJia:
                        itemLevel = crtBldData.buildingWuQiJia;
                        int wuqijiaPostId = (int)Enum_OperateType.WuQiJia;
                        itemPostMaxLv = dictPostID_SItemOperate[wuqijiaPostId].postMaxLv;
                        if (itemLevel >= itemPostMaxLv)//达到该点敌资最大等级
                        {
                            item.Value.HiddenTab();
                        }
                        else
                        {
                            selectItemPostID = crtBldID * 10000 + wuqijiaPostId + itemLevel + 1;
                            int itemPrice = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(selectItemPostID).price;
                            if (itemPrice <= coin)
                            {
                                if (selectedType == item.Key)
                                {
                                    selectCoinIsEnough = true;
                                }

                                if (itemLevel == 0)
                                {
                                    item.Value.ShowAdd();
                                }
                                else
                                {
                                    item.Value.ShowLvUp();
                                }
                            }
                            else//不满足升级条件
                            {
                                if (selectedType == item.Key)
                                {
                                    selectCoinIsEnough = false;
                                }

                                item.Value.HiddenTab();//不显示角标 
                            }
                        }
                        break;
                    // TieZhan reads buildingTieZhan with the same rules.
                    case Enum_OperateType.TieZhan:
                        itemLevel = crtBldData.buildingTieZhan;
                        int tiezhanPostId = (int)Enum_OperateType.TieZhan;
                        itemPostMaxLv = dictPostID_SItemOperate[tiezhanPostId].postMaxLv;
                        if (itemLevel >= itemPostMaxLv)//达到该点敌资最大等级
                        {
                            item.Value.HiddenTab();
                        }
                        else
                        {
                            selectItemPostID = crtBldID * 10000 + tiezhanPostId + itemLevel + 1;
                            int itemPrice = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(selectItemPostID).price;
                            if (itemPrice <= coin)
                            {
                                if (selectedType == item.Key)
                                {
                                    selectCoinIsEnough = true;
                                }

                                if (itemLevel == 0)
                                {
                                    item.Value.ShowAdd();
                                }
                                else
                                {
                                    item.Value.ShowLvUp();
                                }
                            }
                            else//不满足升级条件
                            {
                                if (selectedType == item.Key)
                                {
                                    selectCoinIsEnough = false;
                                }

                                item.Value.HiddenTab();//不显示角标 
                            }
                        }
                        break;
                    // KuangShi reads buildingKuangShi with the same rules.
                    case Enum_OperateType.KuangShi:
                        itemLevel = crtBldData.buildingKuangShi;
                        int kuangshiPostId = (int)Enum_OperateType.KuangShi;
                        itemPostMaxLv = dictPostID_SItemOperate[kuangshiPostId].postMaxLv;
                        if (itemLevel >= itemPostMaxLv)//达到该点敌资最大等级
                        {
                            item.Value.HiddenTab();
                        }
                        else
                        {
                            selectItemPostID = crtBldID * 10000 + kuangshiPostId + itemLevel + 1;
                            int itemPrice = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(selectItemPostID).price;
                            if (itemPrice <= coin)
                            {
                                if (selectedType == item.Key)
                                {
                                    selectCoinIsEnough = true;
                                }

                                if (itemLevel == 0)
                                {
                                    item.Value.ShowAdd();
                                }
                                else
                                {
                                    item.Value.ShowLvUp();
                                }
                            }
                            else//不满足升级条件
                            {
                                if (selectedType == item.Key)
                                {
                                    selectCoinIsEnough = false;
                                }

                                item.Value.HiddenTab();//不显示角标 
                            }
                        }
                        break;
                    // Types without a case keep their badges unchanged.
                    default:
                        break;
                }
            }
            // coinNotEnough becomes the inverse of the selected slot's affordability.
            if (!selectCoinIsEnough)
            {
                coinNotEnough = true;
            }
            else
            {
                coinNotEnough = false;
            }
        }

        /// <summary>
        /// Legend counterpart of OnRoleCoinChanged: walks the legend views, sets their badges from
        /// the next Post_LegendBuilding_Config price, and lets the view matching selectLegendType
        /// set coinNotEnough. Its row IDs have no building factor: they are the legend type value +
        /// level + 1.
        /// </summary>
        public void OnRoleCoinLegend(int rolecoin)
        {
            // Reads the role's saved entry for the current building, so the building ID string
            // must be a key.
            crtBldData = role.roleOperateData.dictBulidingID_Operate[crtBldID.ToString()];
            int selectItemPostID, itemPostMaxLv;
            // Same rule as in OnRoleCoinChanged: only the selected legend type can turn this
            // false.
            bool selectCoinIsEnough = true;
            foreach (var item in dicType_ItemLegendMono)
            {
                Enum_LegendType type = item.Key;
                switch (type)
                {
                    case Enum_LegendType.LegendModuleOne:
                        // LegendModuleOne's level is stored in buildingLegendOne.
                        int itemLevel = crtBldData.buildingLegendOne;
                        Debug.Log("legendOneCount:" + itemLevel);
                        int legendOnePostId = (int)Enum_LegendType.LegendModuleOne;
                        // Maximum level from the LegendBuilding_Config list stored by
                        // UpdateLegendItem.
                        itemPostMaxLv = dicStruct_ItemLegendModuleStruct[legendOnePostId].legendMaxLv;
                        if (itemLevel >= itemPostMaxLv)//达到该点敌资最大等级
                        {
                            item.Value.HiddenTab();
                        }
                        else
                        {
                            // Example: type value 5100 at level 2 gives next row 5103.
                            selectItemPostID = legendOnePostId + itemLevel + 1;
                            int legendPrice = ManagerBase<XmlManager>.instance.GetConfigData<Post_LegendBuilding_Config>(selectItemPostID).price;
                            // Price equal to the coin count is affordable.
                            if (legendPrice <= rolecoin)
                            {
                                if (selectLegendType == item.Key)
                                {
                                    selectCoinIsEnough = true;
                                }

                                // Plus badge for the first purchase, level-up badge after that.
                                if (itemLevel == 0)
                                {
                                    item.Value.ShowAdd();
                                }
                                else
                                {
                                    item.Value.ShowLvUp();
                                }
                            }
                            else//升级条件不足
                            {
                                if (selectLegendType == item.Key)
                                {
                                    selectCoinIsEnough = false;
                                }

                                item.Value.HiddenTab();//不显示角标                               
                            }
                        }
                        break;
                    case Enum_LegendType.LegendModuleTwo:
                        // LegendModuleTwo reads buildingLegendTwo with the same rules.
                        itemLevel = crtBldData.buildingLegendTwo;
                        int legendTwoPostId = (int)Enum_LegendType.LegendModuleTwo;
                        itemPostMaxLv = dicStruct_ItemLegendModuleStruct[legendTwoPostId].legendMaxLv;

                        if (itemLevel >= itemPostMaxLv)//达到该点敌资最大等级
                        {
                            item.Value.HiddenTab();
                        }
                        else
                        {
                            selectItemPostID = legendTwoPostId + itemLevel + 1;
                            int legendPrice = ManagerBase<XmlManager>.instance.GetConfigData<Post_LegendBuilding_Config>(selectItemPostID).price;
                            if (legendPrice <= rolecoin)
                            {
                                if (selectLegendType == item.Key)
                                {
                                    selectCoinIsEnough = true;
                                }

                                if (itemLevel == 0)
                                {
                                    item.Value.ShowAdd();
                                }
                                else
                                {
                                    item.Value.ShowLvUp();
                                }
                            }
                            else//升级条件不足
                            {
                                if (selectLegendType == item.Key)
                                {
                                    selectCoinIsEnough = false;
                                }

                                item.Value.HiddenTab();//不显示角标
                            }
                        }
                        break;
                    case Enum_LegendType.LegendModuleThree:
                        // LegendModuleThree reads buildingLegendThree.
                        itemLevel = crtBldData.buildingLegendThree;
                        int legendThreePostId = (int)Enum_LegendType.LegendModuleThree;
                        itemPostMaxLv = dicStruct_ItemLegendModuleStruct[legendThreePostId].legendMaxLv;
                        if (itemLevel >= itemPostMaxLv)//达到该点敌资最大等级
                        {
                            item.Value.HiddenTab();
                        }
                        else
                        {
                            selectItemPostID = legendThreePostId + itemLevel + 1;
                            int legendPrice = ManagerBase<XmlManager>.instance.GetConfigData<Post_LegendBuilding_Config>(selectItemPostID).price;
                            if (legendPrice <= rolecoin)
                            {
                                if (selectLegendType == item.Key)
                                {
                                    selectCoinIsEnough = true;
                                }

                                if (itemLevel == 0)
                                {
                                    item.Value.ShowAdd();
                                }
                                else
                                {
                                    item.Value.ShowLvUp();
                                }
                            }
                            else//不接受升级
                            {
                                if (selectLegendType == item.Key)
                                {
                                    selectCoinIsEnough = false;
                                }

                                item.Value.HiddenTab();//不显示角标 
                            }
                        }
                        break;
                    case Enum_LegendType.LegendModuleFour:
                        // LegendModuleFour reads buildingLegendFour.
                        itemLevel = crtBldData.buildingLegendFour;
                        int legendFourPostId = (int)Enum_LegendType.LegendModuleFour;
                        itemPostMaxLv = dicStruct_ItemLegendModuleStruct[legendFourPostId].legendMaxLv;
                        if (itemLevel >= itemPostMaxLv)//达到该点敌资最大等级
                        {
                            item.Value.HiddenTab();
                        }
                        else
                        {
                            selectItemPostID = legendFourPostId + itemLevel + 1;
                            int legendPrice = ManagerBase<XmlManager>.instance.GetConfigData<Post_LegendBuilding_Config>(selectItemPostID).price;
                            if (legendPrice <= rolecoin)
                            {
                                if (selectLegendType == item.Key)
                                {
                                    selectCoinIsEnough = true;
                                }

                                if (itemLevel == 0)
                                {
                                    item.Value.ShowAdd();
                                }
                                else
                                {
                                    item.Value.ShowLvUp();
                                }
                            }
                            else//不满足升级条件
                            {
                                if (selectLegendType == item.Key)
                                {
                                    selectCoinIsEnough = false;
                                }

                                item.Value.HiddenTab();//不显示角标
                            }
                        }
                        break;
                    case Enum_LegendType.LegendModuleFive:
                        // LegendModuleFive reads buildingLegendFive.
                        itemLevel = crtBldData.buildingLegendFive;
                        int legendFivePostId = (int)Enum_LegendType.LegendModuleFive;
                        itemPostMaxLv = dicStruct_ItemLegendModuleStruct[legendFivePostId].legendMaxLv;
                        if (itemLevel >= itemPostMaxLv)//达到该点敌资最大等级
                        {
                            item.Value.HiddenTab();
                        }
                        else
                        {
                            selectItemPostID = legendFivePostId + itemLevel + 1;
                            int legendPrice = ManagerBase<XmlManager>.instance.GetConfigData<Post_LegendBuilding_Config>(selectItemPostID).price;
                            if (legendPrice <= rolecoin)
                            {
                                if (selectLegendType == item.Key)
                                {
                                    selectCoinIsEnough = true;
                                }

                                if (itemLevel == 0)
                                {
                                    item.Value.ShowAdd();
                                }
                                else
                                {
                                    item.Value.ShowLvUp();
                                }
                            }
                            else//不满足升级条件
                            {
                                if (selectLegendType == item.Key)
                                {
                                    selectCoinIsEnough = false;
                                }

                                item.Value.HiddenTab();//不显示角标 
                            }
                        }
                        break;
                    case Enum_LegendType.LegendModuleSix:
                        // LegendModuleSix reads buildingLegendSix.
                        itemLevel = crtBldData.buildingLegendSix;
                        int legendSixPostId = (int)Enum_LegendType.LegendModuleSix;
                        itemPostMaxLv = dicStruct_ItemLegendModuleStruct[legendSixPostId].legendMaxLv;
                        if (itemLevel >= itemPostMaxLv)//达到该点敌资最大等级
                        {
                            item.Value.HiddenTab();
                        }
                        else
                        {
                            selectItemPostID = legendSixPostId + itemLevel + 1;
                            int legendPrice = ManagerBase<XmlManager>.instance.GetConfigData<Post_LegendBuilding_Config>(selectItemPostID).price;
                            if (legendPrice <= rolecoin)
                            {
                                if (selectLegendType == item.Key)
                                {
                                    selectCoinIsEnough = true;
                                }

                                if (itemLevel == 0)
                                {
                                    item.Value.ShowAdd();
                                }
                                else
                                {
                                    item.Value.ShowLvUp();
                                }
                            }
                            else//不满足升级条件
                            {
                                if (selectLegendType == item.Key)
                                {
                                    selectCoinIsEnough = false;
                                }

                                item.Value.HiddenTab();//不显示角标 
                            }
                        }
                        break;
                    case Enum_LegendType.LegendModuleSeven:
                        // LegendModuleSeven reads buildingLegendSeven.
                        itemLevel = crtBldData.buildingLegendSeven;
                        int legendSevenPostId = (int)Enum_LegendType.LegendModuleSeven;
                        itemPostMaxLv = dicStruct_ItemLegendModuleStruct[legendSevenPostId].legendMaxLv;

                        if (itemLevel >= itemPostMaxLv)//达到该点敌资最大等级
                        {
                            item.Value.HiddenTab();
                        }
                        else
                        {
                            selectItemPostID = legendSevenPostId + itemLevel + 1;
                            int legendPrice = ManagerBase<XmlManager>.instance.GetConfigData<Post_LegendBuilding_Config>(selectItemPostID).price;
                            if (legendPrice <= rolecoin)
                            {
                                if (selectLegendType == item.Key)
                                {
                                    selectCoinIsEnough = true;
                                }

                                if (itemLevel == 0)
                                {
                                    item.Value.ShowAdd();
                                }
                                else
                                {
                                    item.Value.ShowLvUp();
                                }
                            }
                            else//不满足升级条件
                            {
                                if (selectLegendType == item.Key)
                                {
                                    selectCoinIsEnough = false;
                                }

                                item.Value.HiddenTab();//不显示角标 
                            }
                        }
                        break;
                    case Enum_LegendType.LegendModuleEight:
                        // LegendModuleEight reads buildingLegendEight.
                        itemLevel = crtBldData.buildingLegendEight;
                        int legendEightPostId = (int)Enum_LegendType.LegendModuleEight;
                        itemPostMaxLv = dicStruct_ItemLegendModuleStruct[legendEightPostId].legendMaxLv;

                        if (itemLevel >= itemPostMaxLv)//达到该点敌资最大等级
                        {
                            item.Value.HiddenTab();
                        }
                        else
                        {
                            selectItemPostID = legendEightPostId + itemLevel + 1;
                            int legendPrice = ManagerBase<XmlManager>.instance.GetConfigData<Post_LegendBuilding_Config>(selectItemPostID).price;
                            if (legendPrice <= rolecoin)
                            {
                                if (selectLegendType == item.Key)
                                {
                                    selectCoinIsEnough = true;
                                }

                                if (itemLevel == 0)
                                {
                                    item.Value.ShowAdd();
                                }
                                else
                                {
                                    item.Value.ShowLvUp();
                                }
                            }
                            else//不满足升级条件
                            {
                                if (selectLegendType == item.Key)
                                {
                                    selectCoinIsEnough = false;
                                }

                                item.Value.HiddenTab();//不显示角标 
                            }
                        }
                        break;
                    case Enum_LegendType.LegendModuleNight:
                        // LegendModuleNight reads buildingLegendNight.
                        itemLevel = crtBldData.buildingLegendNight;
                        int legendNightPostId = (int)Enum_LegendType.LegendModuleNight;
                        itemPostMaxLv = dicStruct_ItemLegendModuleStruct[legendNightPostId].legendMaxLv;

                        if (itemLevel >= itemPostMaxLv)//达到该点敌资最大等级
                        {
                            item.Value.HiddenTab();
                        }
                        else
                        {
                            selectItemPostID = legendNightPostId + itemLevel + 1;
                            int legendPrice = ManagerBase<XmlManager>.instance.GetConfigData<Post_LegendBuilding_Config>(selectItemPostID).price;
                            if (legendPrice <= rolecoin)
                            {
                                if (selectLegendType == item.Key)
                                {
                                    selectCoinIsEnough = true;
                                }

                                if (itemLevel == 0)
                                {
                                    item.Value.ShowAdd();
                                }
                                else
                                {
                                    item.Value.ShowLvUp();
                                }
                            }
                            else//不满足升级条件
                            {
                                if (selectLegendType == item.Key)
                                {
                                    selectCoinIsEnough = false;
                                }

                                item.Value.HiddenTab();//不显示角标 
                            }
                        }
                        break;
                    case Enum_LegendType.LegendModuleTenAddOne:
                        // LegendModuleTenAddOne reads buildingLegendTenAddOne.
                        itemLevel = crtBldData.buildingLegendTenAddOne;
                        int legendTenAddOnePostId = (int)Enum_LegendType.LegendModuleTenAddOne;
                        itemPostMaxLv = dicStruct_ItemLegendModuleStruct[legendTenAddOnePostId].legendMaxLv;

                        if (itemLevel >= itemPostMaxLv)//达到该点敌资最大等级
                        {
                            item.Value.HiddenTab();
                        }
                        else
                        {
                            selectItemPostID = legendTenAddOnePostId + itemLevel + 1;
                            int legendPrice = ManagerBase<XmlManager>.instance.GetConfigData<Post_LegendBuilding_Config>(selectItemPostID).price;
                            if (legendPrice <= rolecoin)
                            {
                                if (selectLegendType == item.Key)
                                {
                                    selectCoinIsEnough = true;
                                }

                                if (itemLevel == 0)
                                {
                                    item.Value.ShowAdd();
                                }
                                else
                                {
                                    item.Value.ShowLvUp();
                                }
                            }
                            else//不满足升级条件
                            {
                                if (selectLegendType == item.Key)
                                {
                                    selectCoinIsEnough = false;
                                }

                                item.Value.HiddenTab();//不显示角标 
                            }
                        }
                        break;
                    case Enum_LegendType.LegendModuleTenAddTwo:
                        // LegendModuleTenAddTwo reads buildingLegendTenAddTwo.
                        itemLevel = crtBldData.buildingLegendTenAddTwo;
                        int legendTenAddTwoPostId = (int)Enum_LegendType.LegendModuleTenAddTwo;
                        itemPostMaxLv = dicStruct_ItemLegendModuleStruct[legendTenAddTwoPostId].legendMaxLv;
                        if (itemLevel >= itemPostMaxLv)//达到该点敌资最大等级
                        {
                            item.Value.HiddenTab();
                        }
                        else
                        {
                            selectItemPostID = legendTenAddTwoPostId + itemLevel + 1;
                            int legendPrice = ManagerBase<XmlManager>.instance.GetConfigData<Post_LegendBuilding_Config>(selectItemPostID).price;
                            if (legendPrice <= rolecoin)
                            {
                                if (selectLegendType == item.Key)
                                {
                                    selectCoinIsEnough = true;
                                }

                                if (itemLevel == 0)
                                {
                                    item.Value.ShowAdd();
                                }
                                else
                                {
                                    item.Value.ShowLvUp();
                                }
                            }
                            else//不满足升级条件
                            {
                                if (selectLegendType == item.Key)
                                {
                                    selectCoinIsEnough = false;
                                }

                                item.Value.HiddenTab();//不显示角标 
                            }
                        }
                        break;
                    case Enum_LegendType.LegendModuleTenAddThree:
                        // LegendModuleTenAddThree reads buildingLegendTenAddThree.
                        itemLevel = crtBldData.buildingLegendTenAddThree;
                        int legendTenAddThreePostId = (int)Enum_LegendType.LegendModuleTenAddThree;
                        itemPostMaxLv = dicStruct_ItemLegendModuleStruct[legendTenAddThreePostId].legendMaxLv;
                        if (itemLevel >= itemPostMaxLv)//达到该点敌资最大等级
                        {
                            item.Value.HiddenTab();
                        }
                        else
                        {
                            selectItemPostID = legendTenAddThreePostId + itemLevel + 1;
                            int legendPrice = ManagerBase<XmlManager>.instance.GetConfigData<Post_LegendBuilding_Config>(selectItemPostID).price;
                            if (legendPrice <= rolecoin)
                            {
                                if (selectLegendType == item.Key)
                                {
                                    selectCoinIsEnough = true;
                                }

                                if (itemLevel == 0)
                                {
                                    item.Value.ShowAdd();
                                }
                                else
                                {
                                    item.Value.ShowLvUp();
                                }
                            }
                            else//不满足升级条件
                            {
                                if (selectLegendType == item.Key)
                                {
                                    selectCoinIsEnough = false;
                                }

                                item.Value.HiddenTab();//不显示角标 
                            }
                        }
                        break;
                    // Types without a case keep their badges.
                    default:
                        break;
                }
            }
            // Same closing rule as OnRoleCoinChanged; whichever of the two runs last decides
            // coinNotEnough.
            if (!selectCoinIsEnough)
            {
                coinNotEnough = true;
            }
            else
            {
                coinNotEnough = false;
            }
        }


        /// <summary>
        /// 刷新下方界面
        /// </summary>
        public void RefreshPanel()
        {
            // Redraws the building summary (name, output per minute, DiZi count, power) and then
            // each slot button's level and lock state.
            crtBldData = ManagerBase<StrongholdManager>.instance.GetBuildingDataByID(crtBldID);
            int capacity; int zhanli;
            crtBldData.ComputeBuildingCapacityAndZhanLi(out capacity, out zhanli);
            panel.text_buildingName.text = crtBldData.buildingName;
            // Example: capacity 120 gives "120/分钟". OnClickItem writes this string back into the
            // same text later.
            detail = $"{capacity}/分钟";//铜币数量暂存字符串
            panel.text_buildingCoin.text = detail;
            Debug.Log($"Capacity: {capacity}");
            Debug.Log($"ZhanLi: {zhanli}");
            panel.text_buildingDiZi.text = crtBldData.buildingDiZi.ToString();
            // Power goes through GameCommon.IntToString while the DiZi count uses plain ToString.
            panel.text_buildingZhanLi.text = GameCommon.IntToString(zhanli);


            // Lock rule shared by most cases: the slot's level-0 row (building × 10000 + type
            // value) carries unLock, the number of unlocked strongholds needed. Example: unLock 3
            // with 2 unlocked strongholds locks the slot.
            int needCfgID, needUnlockBldCount; bool isLock;
            foreach (ItemOperateUI item in ListItemOperate)
            {
                Enum_OperateType type = item.itemType;
                switch (type)
                {
                    //敌资
                    case Enum_OperateType.DiZi:
                        // DiZi only gets its level; it has no lock check.
                        item.SetLevel(crtBldData.buildingDiZi);
                        break;
                    case Enum_OperateType.Truck:
                        item.SetLevel(crtBldData.buildingTruck);
                        // Level 0 of the slot, so the same unlock threshold applies at every
                        // level.
                        needCfgID = crtBldID * 10000 + (int)Enum_OperateType.Truck;
                        needUnlockBldCount = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(needCfgID).unLock;
                        isLock = ManagerBase<StrongholdManager>.instance.GetUnlockStrongholdCount() < needUnlockBldCount;
                        // LockItem also receives the threshold, which OnClickItem shows in its
                        // tip.
                        item.LockItem(isLock, needUnlockBldCount);
                        break;
                    case Enum_OperateType.YunHuo:
                        // YunHuo: level plus the shared lock rule.
                        item.SetLevel(crtBldData.buildingYunHuo);
                        needCfgID = crtBldID * 10000 + (int)Enum_OperateType.YunHuo;
                        needUnlockBldCount = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(needCfgID).unLock;
                        isLock = ManagerBase<StrongholdManager>.instance.GetUnlockStrongholdCount() < needUnlockBldCount;
                        item.LockItem(isLock, needUnlockBldCount);
                        break;
                    case Enum_OperateType.FangZi:
                        // The house slot uses buildingLv and the same lock rule.
                        Debug.Log($"SetLevel: crtBldData.buildingLv{ crtBldData.buildingLv}");

                        item.SetLevel(crtBldData.buildingLv);
                        needCfgID = crtBldID * 10000 + (int)Enum_OperateType.FangZi;
                        needUnlockBldCount = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(needCfgID).unLock;
                        isLock = ManagerBase<StrongholdManager>.instance.GetUnlockStrongholdCount() < needUnlockBldCount;
                        item.LockItem(isLock, needUnlockBldCount);
                        break;
                    // XiaKe gets a lock state but no level, and also prepares addDetail.
                    case Enum_OperateType.XiaKe:
                        needCfgID = crtBldID * 10000 + (int)Enum_OperateType.XiaKe;
                        needUnlockBldCount = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(needCfgID).unLock;
                        isLock = ManagerBase<StrongholdManager>.instance.GetUnlockStrongholdCount() < needUnlockBldCount;
                        item.LockItem(isLock, needUnlockBldCount);

                        // Without a stationed hero the XiaKe text equals the normal output text.
                        addDetail = detail;
                        if (crtBldData.buildingXiaKe)//招募开启
                        {
                            // Splits the output into a base and a bonus, treating capacity as base
                            // × 1.2. Example: capacity 120 gives a base of about 100 and a bonus
                            // of about 20. The numbers are doubles, so the text can show decimals.
                            double numberCount = capacity / 1.2;
                            addDetail = numberCount + "<color=#5AC600>+" + (capacity - numberCount) + "</color>" + $"/分钟";//铜币数量暂存字符串
                        }
                        break;
                    case Enum_OperateType.LuHuo:
                        // LuHuo: level and lock rule.
                        item.SetLevel(crtBldData.buildingLuHuo);
                        needCfgID = crtBldID * 10000 + (int)Enum_OperateType.LuHuo;
                        needUnlockBldCount = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(needCfgID).unLock;
                        isLock = ManagerBase<StrongholdManager>.instance.GetUnlockStrongholdCount() < needUnlockBldCount;
                        item.LockItem(isLock, needUnlockBldCount);
                        break;
                    case Enum_OperateType.YaoCai:
                        // YaoCai: level and lock rule.
                        item.SetLevel(crtBldData.buildingYaoCai);
                        needCfgID = crtBldID * 10000 + (int)Enum_OperateType.YaoCai;
                        needUnlockBldCount = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(needCfgID).unLock;
                        isLock = ManagerBase<StrongholdManager>.instance.GetUnlockStrongholdCount() < needUnlockBldCount;
                        item.LockItem(isLock, needUnlockBldCount);
                        break;

                    case Enum_OperateType.JiuGang:
                        // JiuGang: level and lock rule.
                        item.SetLevel(crtBldData.buildingJiuGang);
                        needCfgID = crtBldID * 10000 + (int)Enum_OperateType.JiuGang;
                        needUnlockBldCount = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(needCfgID).unLock;
                        isLock = ManagerBase<StrongholdManager>.instance.GetUnlockStrongholdCount() < needUnlockBldCount;
                        item.LockItem(isLock, needUnlockBldCount);
                        break;
                    case Enum_OperateType.GuWu:
                        // GuWu: level and lock rule.
                        item.SetLevel(crtBldData.buildingGuWu);
                        needCfgID = crtBldID * 10000 + (int)Enum_OperateType.GuWu;
                        needUnlockBldCount = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(needCfgID).unLock;
                        isLock = ManagerBase<StrongholdManager>.instance.GetUnlockStrongholdCount() < needUnlockBldCount;
                        item.LockItem(isLock, needUnlockBldCount);
                        break;
                    case Enum_OperateType.LuoGu:
                        // LuoGu: level and lock rule.
                        item.SetLevel(crtBldData.buildingLuoGu);
                        needCfgID = crtBldID * 10000 + (int)Enum_OperateType.LuoGu;
                        needUnlockBldCount = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(needCfgID).unLock;
                        isLock = ManagerBase<StrongholdManager>.instance.GetUnlockStrongholdCount() < needUnlockBldCount;
                        item.LockItem(isLock, needUnlockBldCount);
                        break;
                    case Enum_OperateType.WuQiJia:
                        // WuQiJia: level and lock rule.
                        item.SetLevel(crtBldData.buildingWuQiJia);
                        needCfgID = crtBldID * 10000 + (int)Enum_OperateType.WuQiJia;
                        needUnlockBldCount = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(needCfgID).unLock;
                        isLock = ManagerBase<StrongholdManager>.instance.GetUnlockStrongholdCount() < needUnlockBldCount;
                        item.LockItem(isLock, needUnlockBldCount);
                        break;
                    case Enum_OperateType.KuangShi:
                        // KuangShi: level and lock rule.
                        item.SetLevel(crtBldData.buildingKuangShi);
                        needCfgID = crtBldID * 10000 + (int)Enum_OperateType.KuangShi;
                        needUnlockBldCount = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(needCfgID).unLock;
                        isLock = ManagerBase<StrongholdManager>.instance.GetUnlockStrongholdCount() < needUnlockBldCount;
                        item.LockItem(isLock, needUnlockBldCount);
                        break;
                    case Enum_OperateType.TieZhan:
                        // TieZhan: level and lock rule.
                        item.SetLevel(crtBldData.buildingTieZhan);
                        needCfgID = crtBldID * 10000 + (int)Enum_OperateType.TieZhan;
                        needUnlockBldCount = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(needCfgID).unLock;
                        isLock = ManagerBase<StrongholdManager>.instance.GetUnlockStrongholdCount() < needUnlockBldCount;
                        item.LockItem(isLock, needUnlockBldCount);
                        break;
                    // Types without a case keep their previous level and lock display.
                    default:
                        break;
                }
            }

        }

        /// <summary>
        /// Main display step for a slot. It checks the lock, moves the highlight, then per slot
        /// type builds the description strings, chooses which buttons show, moves the camera and
        /// previews decorations; last it writes everything to the panel and sets coinNotEnough.
        /// isZhaomu is true when called after a purchase, and then the house slot skips its
        /// LookPost camera calls.
        /// </summary>
        public void OnClickItem(ItemOperateUI itemUI, bool isZhaomu  = false)
        {
            isClickOne = true;

            // A locked slot only shows "占领N个据点后解锁!" with its threshold and returns; selection and
            // description stay unchanged.
            if (itemUI.isLock)
            {
                string msg = $"占领{itemUI.needUnlockBldCount}个据点后解锁!";
                Debug.Log($"needUnlockBldCount: {itemUI.needUnlockBldCount}");
                GameCommon.ShowTip(new object[] { 0, msg }, null);
                return;
            }
            selectedItem = itemUI;

            // Choosing a slot ends legend mode, so the upgrade button buys for this slot from now
            // on.
            if (nowSelectLegendBtn != null)
            {
                nowSelectLegendBtn.ShowSelectFrame(false);
                nowSelectLegendBtn = null;
            }
            selectedType = itemUI.itemType;
            // Frame style by position in dictType_ItemOperateUI: index 0 Left, index 4 Right, the
            // rest Middle.
            int i = 0;
            foreach (var item in dictType_ItemOperateUI)
            {
                bool isSelected = item.Value == itemUI;
                EItemOperateUIPos pos;
                if (i == 0)
                {
                    pos = EItemOperateUIPos.Left;
                }
                else if (i == 4)
                {
                    pos = EItemOperateUIPos.Right;
                }
                else
                {
                    pos = EItemOperateUIPos.Middle;
                }
                item.Value.ShowSelectFrame(isSelected, pos);
                if (isSelected)
                {
                    // Finds the record with the same type to set the large description icon from
                    // its atlas and sprite.
                    foreach (var val in dictPostID_SItemOperate)
                    {
                        if (val.Value.type == selectedType)
                        {
                            Debug.Log("val.Value.spriteName---->:  " + val.Value.spriteName);
                            Debug.Log("val.Value.altasName---->" + val.Value.altasName);
                            ManagerBase<SpriteManager>.instance.SetImgSprite(panel.img_describeIcon, val.Value.altasName, val.Value.spriteName);
                            panel.img_describeIcon.SetNativeSize();
                        }
                            
                    }
                }
                i++;
            }
            // All legend views lose their highlight; here index 0 is Left and index 2 is Right.
            int j = 0;
            foreach (var _item in dicType_ItemLegendMono)
            {
                EnumItemLegendMono pos;
                if (j == 0)
                {
                    pos = EnumItemLegendMono.Left;
                }
                else if (j == 2)
                {
                    pos = EnumItemLegendMono.Right;
                }
                else
                {
                    pos = EnumItemLegendMono.Middle;
                }
                _item.Value.ShowSelectFrame(false, pos);
                j++;
            }
            // Defaults for types with no case. isLv starts true, so any path that never compares a
            // price leaves coinNotEnough false; isMax and isStrong start false.
            string str_zhaomu = "";
            string str_describeGrade = "";
            string str_describeType = "";
            string str_describeDetail = "";
            string str_describeCoin = "";
            string str_describeZhanLi = "";
            string str_zhaomuCoin = "";
            string str_write = "";
            float fillAmount = 0;
            bool isLv = true;
            bool isMax = false;
            bool isStrong = false;
            // The slot type's integer value is both the key for dictPostID_SItemOperate and the
            // offset in row IDs.
            int postId = (int)selectedType;
            crtBldData = ManagerBase<StrongholdManager>.instance.GetBuildingDataByID(crtBldID);
            // Fills the Capacity and ZhanLi fields for the current building.
            crtBldData.ComputeBuildingCapacityAndZhanLi(out Capacity, out ZhanLi);
            // Restores the plain output text in case a previous XiaKe click showed the hero
            // variant.
            panel.text_buildingCoin.text = detail;//铜币数量暂存字符串

            // The XiaKe slot has no cost, output or power figures, so those three areas are hidden
            // for it.
            panel.coin.gameObject.SetActive(selectedType != Enum_OperateType.XiaKe);
            panel.zhanli.gameObject.SetActive(selectedType != Enum_OperateType.XiaKe);
            panel.img_zhaomu.gameObject.SetActive(selectedType != Enum_OperateType.XiaKe);

            switch (selectedType)
            {
                case Enum_OperateType.DiZi:
                    // Each slot case calls CheckAlphaOthers before it moves the camera or creates
                    // preview decorations.
                    ManagerBase<GameManager>.instance.CheckAlphaOthers();
                    Debug.Log($"DiZi=====>crtBldID_Id: {crtBldID}");
                        if (crtBldID==crtBldID)
                    {
                        Debug.Log($"DiZi_crtBldData.buildingLv_Id{crtBldData.buildingLv}");
                        // The hint text comes from the house row at the building's current level
                        // (building × 10000 + FangZi value + buildingLv). attrText "0" means no
                        // hint; otherwise it is wrapped in a size-25 tag and each literal "/n"
                        // (slash and n, not an escape) becomes a closing tag and a newline.
                        // Example: "A/nB" becomes "<size=25>A</size>\nB".
                        int fangziID1 = crtBldID * 10000 + (int)Enum_OperateType.FangZi + crtBldData.buildingLv;
                        Debug.Log($"DiZi=====>fangziID1{fangziID1}");
                        Post_Config fangzicfg1 = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(fangziID1);
                        if (fangzicfg1.attrText == "0")
                        {
                            str_write = "";
                        }
                        else
                        {
                            str_write = "<size=25>"+fangzicfg1.attrText.Replace("/n", "</size>\n");
                        }
                        Debug.Log(str_write);
                        Debug.Log("DiZi=====>fangzicfg1.attrText: " + fangzicfg1.attrText);
                    }
                    
                    // Example: 2 disciples of a maximum of 5 show "2/5" and fill the bar to 0.4.
                    int diziCount = crtBldData.buildingDiZi;
                    str_describeGrade = diziCount + "/" + dictPostID_SItemOperate[postId].postMaxLv;
                    Debug.Log($"DiZi_dizicount :{diziCount}");

                    fillAmount = diziCount / (float)dictPostID_SItemOperate[postId].postMaxLv;
                    // Row of the current level; its name, text, button type, output and power
                    // describe what the slot has now.
                    int diziID = crtBldID * 10000 + postId + diziCount;
                    Post_Config cfg_name = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(diziID);
                    str_describeType = cfg_name.name;
                    // buttonType 0 labels the button "招募", any other value "升级".
                    str_zhaomu = cfg_name.buttonType == 0 ? "招募" : "升级";
                    str_describeDetail = cfg_name.text;
                    Debug.Log("diziID"+ diziID);
                    int curEfficiency = cfg_name.efficiency;
                    int curZhanLi = cfg_name.zhanli;

                    int nextDiziID = diziID + 1;
                    // At the maximum the current row supplies every figure, isMax hides the
                    // upgrade button in the final step, and the camera goes to the current row.
                    if (diziCount >= dictPostID_SItemOperate[postId].postMaxLv)//据点敌资已经开满
                    {
                        //长迁移
                        ManagerBase<GameManager>.instance.LookAtStronghold(cfg_name.buildingId);
                        // Current figures only, without a gain part, since there is no next row to
                        // compare with.
                        str_describeCoin = GameCommon.IntToString(curEfficiency);//铜币数量暂存字符串
                        str_describeZhanLi = curZhanLi.ToString();
                        str_zhaomuCoin = cfg_name.price.ToString();
                        isMax = true;
                        panel.btn_select.gameObject.SetActive(false);
                        panel.btn_legend.gameObject.SetActive(false);
                        panel.btn_zhaoMu.gameObject.SetActive(false);
                        isStrongClick = false;

                        // At the maximum the player model and camera use the current row ID; below
                        // it, the next row ID.
                        ManagerBase<GameManager>.instance.ShowPlayerNearBuild(diziID);
                        ManagerBase<GameManager>.instance.LookPost(diziID);
                    }
                    else
                    {
                        //short移
                        isStrongClick = false;
                        panel.btn_legend.gameObject.SetActive(false);
                        panel.btn_select.gameObject.SetActive(false);
                        // Below the maximum the next row (current ID + 1) supplies the price and
                        // the gains shown as "+change".
                        Post_Config nextCfg_describeGrade = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(nextDiziID);
                        str_zhaomuCoin = nextCfg_describeGrade.price.ToString();
                        int nextEfficiency = nextCfg_describeGrade.efficiency;
                        int nextZhanLi = nextCfg_describeGrade.zhanli;
                        int changeEfficiency = nextEfficiency - curEfficiency;
                        int changeZhanLi = nextZhanLi - curZhanLi;
                        str_describeCoin = Maketext_describeCoin(curEfficiency, changeEfficiency);//铜币数量暂存字符串
                        str_describeZhanLi = Maketext_describeZhanLi(curZhanLi, changeZhanLi);
                        // Example: price 800 with 1000 coin gives isLv true and later
                        // coinNotEnough false.
                        isLv = (nextCfg_describeGrade.price <= ManagerBase<PropManager>.instance.GetPropCount(Enum_Prop.Coin));
                        ManagerBase<GameManager>.instance.ShowPlayerNearBuild(nextDiziID);
                        ManagerBase<GameManager>.instance.LookPost(nextDiziID);
                    }
                    break;
                    // Truck follows DiZi but shows the carriage near the building with
                    // ShowBiaocheNearBuild and does not call LookPost.
                    case Enum_OperateType.Truck:
                    ManagerBase<GameManager>.instance.CheckAlphaOthers();
                    if (crtBldID == crtBldID)
                    {
                        Debug.Log($"Truck_crtBldData.buildingLv_Id{crtBldData.buildingLv}");
                        int fangziID1 = crtBldID * 10000 + (int)Enum_OperateType.FangZi + crtBldData.buildingLv;
                        Debug.Log($"Truck=====>fangziID1{fangziID1}");
                        Post_Config fangzicfg1 = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(fangziID1);
                        if (fangzicfg1.attrText == "0")
                        {
                            str_write = "";
                        }
                        else
                        {
                            str_write = "<size=25>" + fangzicfg1.attrText.Replace("/n", "</size>\n");
                        }
                        Debug.Log("Truck=====>fangzicfg1.attrText: " + fangzicfg1.attrText);
                    }

                    int truckCount = crtBldData.buildingTruck;
                    str_describeGrade = truckCount + "/" + dictPostID_SItemOperate[postId].postMaxLv;

                    // Same fill rule as DiZi, with buildingTruck as the count.
                    fillAmount = truckCount / (float)dictPostID_SItemOperate[postId].postMaxLv;
                    int truckID = crtBldID * 10000 + postId + truckCount;
                    Post_Config cfg_truckName = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(truckID);
                    str_describeType = cfg_truckName.name;
                    str_zhaomu = cfg_truckName.buttonType == 0 ? "招募" : "升级";
                    str_describeDetail = cfg_truckName.text;
                    Debug.Log("truckID" + truckID);
                    int curEfficiency1 = cfg_truckName.efficiency;
                    int curZhanLi1 = cfg_truckName.zhanli;

                    int nextTruckID = truckID + 1;
                    // At the maximum the carriage shown is the current row's; below it, the next
                    // row's.
                    if (truckCount >= dictPostID_SItemOperate[postId].postMaxLv)//据点敌资已经开满
                    {
                        str_describeCoin = GameCommon.IntToString(curEfficiency1);//铜币数量暂存字符串
                        str_describeZhanLi = curZhanLi1.ToString();
                        str_zhaomuCoin = cfg_truckName.price.ToString();
                        isMax = true;
                        panel.btn_select.gameObject.SetActive(false);
                        panel.btn_legend.gameObject.SetActive(false);
                        panel.btn_zhaoMu.gameObject.SetActive(false);
                        isStrongClick = false;
                        ManagerBase<GameManager>.instance.ShowBiaocheNearBuild(truckID);
                    }
                    else
                    {
                        isStrongClick = false;
                        panel.btn_select.gameObject.SetActive(false);
                        panel.btn_legend.gameObject.SetActive(false);
                        Post_Config nextCfg_truckName = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(nextTruckID);
                        str_zhaomuCoin = nextCfg_truckName.price.ToString();
                        int nextEfficiency = nextCfg_truckName.efficiency;
                        int nextZhanLi = nextCfg_truckName.zhanli;
                        int changeEfficiency = nextEfficiency - curEfficiency1;
                        int changeZhanLi = nextZhanLi - curZhanLi1;
                        str_describeCoin = Maketext_describeCoin(curEfficiency1, changeEfficiency);//铜币数量暂存字符串
                        str_describeZhanLi = Maketext_describeZhanLi(curZhanLi1, changeZhanLi);
                        isLv = (nextCfg_truckName.price <= ManagerBase<PropManager>.instance.GetPropCount(Enum_Prop.Coin));
                        ManagerBase<GameManager>.instance.ShowBiaocheNearBuild(nextTruckID);
                    }
                    break;
                case Enum_OperateType.YunHuo:
                    // YunHuo follows DiZi, and also previews decorations through the local
                    // CreateAlphaDecoration.
                    ManagerBase<GameManager>.instance.CheckAlphaOthers();
                    if (crtBldID == crtBldID)
                    {
                        Debug.Log($"YunHuo_crtBldData.buildingLv_Id{crtBldData.buildingLv}");
                        int fangziID1 = crtBldID * 10000 + (int)Enum_OperateType.FangZi + crtBldData.buildingLv;
                        Debug.Log($"YunHuo=====>fangziID1{fangziID1}");
                        Post_Config fangzicfg1 = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(fangziID1);
                        if (fangzicfg1.attrText == "0")
                        {
                            str_write = "";
                        }
                        else
                        {
                            str_write = "<size=25>" + fangzicfg1.attrText.Replace("/n", "</size>\n");
                        }
                        Debug.Log("YunHuo=====>fangzicfg1.attrText: " + fangzicfg1.attrText);
                    }
                    int yunHuoCount = crtBldData.buildingYunHuo;
                    str_describeGrade = yunHuoCount + "/" + dictPostID_SItemOperate[postId].postMaxLv;

                    fillAmount = yunHuoCount / (float)dictPostID_SItemOperate[postId].postMaxLv;
                    int yunHuoID = crtBldID * 10000 + postId + yunHuoCount;
                    Post_Config cfg_yunHuoName = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(yunHuoID);
                    str_describeType = cfg_yunHuoName.name;
                    str_zhaomu = cfg_yunHuoName.buttonType == 0 ? "招募" : "升级";
                    str_describeDetail = cfg_yunHuoName.text;
                    Debug.Log("yunhuoID" + yunHuoID);
                    int curEfficiency2 = cfg_yunHuoName.efficiency;
                    int curZhanLi2 = cfg_yunHuoName.zhanli;

                    if (yunHuoCount >= dictPostID_SItemOperate[postId].postMaxLv)//据点敌资已经开满
                    {
                        //长移动
                        ManagerBase<GameManager>.instance.LookAtStronghold(cfg_yunHuoName.buildingId);
                        // Current figures only at the maximum.
                        str_describeCoin = GameCommon.IntToString(curEfficiency2);//铜币数量暂存字符串
                        str_describeZhanLi = curZhanLi2.ToString();
                        str_zhaomuCoin = cfg_yunHuoName.price.ToString();
                        isMax = true;
                        panel.btn_select.gameObject.SetActive(false);
                        panel.btn_legend.gameObject.SetActive(false);
                        panel.btn_zhaoMu.gameObject.SetActive(false);
                        isStrongClick = false;

                        // The local helper returns at once unless the count is 0, so at the
                        // maximum it only acts when the maximum itself is 0.
                        CreateAlphaDecoration(yunHuoID, yunHuoCount);
                        ManagerBase<GameManager>.instance.LookPost(yunHuoID);
                    }
                    else
                    {
                        //短移动

                        isStrongClick = false;
                        panel.btn_select.gameObject.SetActive(false);
                        panel.btn_legend.gameObject.SetActive(false);
                        int nextyunHuoID = yunHuoID + 1;
                        Post_Config nextCfg_yunHuoName = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(nextyunHuoID);
                        str_zhaomuCoin = nextCfg_yunHuoName.price.ToString();
                        int nextEfficiency = nextCfg_yunHuoName.efficiency;
                        int nextZhanLi = nextCfg_yunHuoName.zhanli;
                        int changeEfficiency = nextEfficiency - curEfficiency2;
                        int changeZhanLi = nextZhanLi - curZhanLi2;
                        str_describeCoin = Maketext_describeCoin(curEfficiency2, changeEfficiency);//铜币数量暂存字符串
                        str_describeZhanLi = Maketext_describeZhanLi(curZhanLi2, changeZhanLi);
                        isLv = (nextCfg_yunHuoName.price <= ManagerBase<PropManager>.instance.GetPropCount(Enum_Prop.Coin));
                        // Passes the next row ID with the current count, so at count 0 the level-1
                        // decorations are previewed before the first purchase.
                        CreateAlphaDecoration(nextyunHuoID, yunHuoCount);
                        ManagerBase<GameManager>.instance.LookPost(nextyunHuoID);
                    }
                    break;
                    case Enum_OperateType.FangZi:
                    // The house slot has extra steps: an optional legend description, a legend or
                    // select button at the maximum, decoration previews and a timed radial fill
                    // for the building.
                    ManagerBase<GameManager>.instance.CheckAlphaOthers();
                    Debug.Log($"FangZi=====>crtBldID_Id: {crtBldID}");
                    if (crtBldID ==crtBldID)
                    {
                        Debug.Log($"FangZi_crtBldData.buildingLv_Id{crtBldData.buildingLv}");
                        int fangziID1 = crtBldID * 10000 + (int)Enum_OperateType.FangZi + crtBldData.buildingLv;
                        Debug.Log($"FangZi=====>fangziID1{fangziID1}");
                        Post_Config fangzicfg1 = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(fangziID1);
                        if (fangzicfg1.attrText == "0")
                        {
                            str_write = "";
                        }
                        else
                        {
                            str_write = "<size=25>" + fangzicfg1.attrText.Replace("/n", "</size>\n");
                        }
                        Debug.Log("FangZi=====>fangzicfg1.attrText: " + fangzicfg1.attrText);
                    }
                    // The house level is the building's own buildingLv.
                    int roomCount = crtBldData.buildingLv;
                    str_describeGrade = roomCount + "/" + dictPostID_SItemOperate[postId].postMaxLv;

                    fillAmount = roomCount / (float)dictPostID_SItemOperate[postId].postMaxLv;
                    int fangziID = crtBldID * 10000 + postId + roomCount;
                    Post_Config cfg_fangziName = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(fangziID);
                    str_describeType = cfg_fangziName.name;
                    str_describeDetail = cfg_fangziName.text;

                    // A building with a legend mapping replaces the house name and text with the
                    // legend's, and loads the legend image as the description icon.
                    if (DicItemLegend.ContainsKey(crtBldID))
                    {
                        LegendBuilding_Config legendBuildingCfg = ManagerBase<XmlManager>.instance.GetConfigData<LegendBuilding_Config>(DicItemLegend[crtBldID]);
                        Debug.Log("DicItemLegend[crtBldID]: " + DicItemLegend[crtBldID]);
                        str_describeType = legendBuildingCfg.name;
                        str_describeDetail = legendBuildingCfg.detailText;
                        ManagerBase<DownLoadManager>.instance.AddDown(legendBuildingCfg.img, Enum_abType.Texture, delegate (object[] objects)
                        {
                            // The texture arrives asynchronously and becomes a sprite covering the
                            // whole texture with its pivot at the bottom-left; the icon changes
                            // when the callback runs, after this method has returned.
                            Texture2D texture = objects[0] as Texture2D;
                            //动态创建Sprite
                            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
                            if (sprite != null)
                            {
                                this.panel.img_describeIcon.sprite = sprite;
                            }
                        });
                    }
                    // Button label follows the same buttonType rule as the other slots.
                    str_zhaomu = cfg_fangziName.buttonType == 0 ? "招募" : "升级";
                    Debug.Log("fangziID" + fangziID);
                    int curEfficiency3 = cfg_fangziName.efficiency;
                    int curZhanLi3 = cfg_fangziName.zhanli;

                    int nextfangziID = fangziID + 1;
                    if (roomCount >= dictPostID_SItemOperate[postId].postMaxLv)//据点敌资已经开满
                    {
                        //长移动
                        ManagerBase<GameManager>.instance.LookAtStronghold(cfg_fangziName.buildingId);
                        // At the maximum only current figures are shown.
                        str_describeCoin = GameCommon.IntToString(curEfficiency3);//铜币数量暂存字符串
                        str_describeZhanLi = curZhanLi3.ToString();
                        str_zhaomuCoin = cfg_fangziName.price.ToString();
                        isMax = true;
                        // Buildings with function 1 offer btn_select, which OpenStrongHold wires
                        // to the legend choice panel; others show the max image and hide every
                        // legend view.
                        Stronghold_Config config = ManagerBase<XmlManager>.instance.GetConfigData<Stronghold_Config>(crtBldID);
                        if (config.function == 1)
                        {
                            panel.btn_select.gameObject.SetActive(true);
                        }
                        else
                        {
                            panel.btn_select.gameObject.SetActive(false);
                            panel.img_zhaoMuMaxLv.gameObject.SetActive(true);
                        }
                        panel.btn_zhaoMu.gameObject.SetActive(false);
                        panel.btn_legend.gameObject.SetActive(false);
                        if (config.function != 1)
                        {
                            foreach (var item in ListItemLegendMonos)
                            {
                                item.gameObject.SetActive(false);
                            }
                        }
                        // isStrong makes the final step decide btn_Legend and hide both the
                        // upgrade button and the max image.
                        isStrong = true;
                        isStrongClick = true;
                        Post_Config devoteCfg = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(fangziID);
                        Debuger.Log(this, Color.green, "房子ID:{0}", fangziID);
                        // decorateId "0" means no decorations; otherwise it is a comma-separated
                        // list of integers, each previewed through GameManager. int.Parse throws
                        // on a bad entry.
                        if (devoteCfg != null && !devoteCfg.decorateId.Equals("0"))
                        {
                            string[] ids = devoteCfg.decorateId.Split(',');
                            for (int idIndex = 0; idIndex < ids.Length; idIndex++)
                            {
                                ManagerBase<GameManager>.instance.CreateAlphaDecoration(int.Parse(ids[idIndex]));
                            }
                        }
                        // The local helper only acts when roomCount is 0.
                        CreateAlphaDecoration(fangziID, roomCount);
                        
                        // Skipped after a purchase so the camera stays where it is.
                        if (!isZhaomu)
                            ManagerBase<GameManager>.instance.LookPost(fangziID);
                    }
                    else
                    {
                        //短移动
                        
                        foreach (var item in ListItemLegendMonos)
                        {
                            // Below the maximum the legend views are hidden and the upgrade button
                            // is shown for the next house level.
                            item.gameObject.SetActive(false);
                        }
                        panel.btn_legend.gameObject.SetActive(false);
                        panel.btn_zhaoMu.gameObject.SetActive(true);
                        panel.btn_Legend.gameObject.SetActive(false);
                        panel.btn_select.gameObject.SetActive(false);
                        Post_Config nextCfg_fangziName = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(nextfangziID);
                        str_zhaomuCoin = nextCfg_fangziName.price.ToString();
                        int nextEfficiency = nextCfg_fangziName.efficiency;
                        int nextZhanLi = nextCfg_fangziName.zhanli;
                        int changeEfficiency = nextEfficiency - curEfficiency3;
                        int changeZhanLi = nextZhanLi - curZhanLi3;
                        str_describeCoin = Maketext_describeCoin(curEfficiency3, changeEfficiency);//铜币数量暂存字符串
                        str_describeZhanLi = Maketext_describeZhanLi(curZhanLi3, changeZhanLi);
                        isLv = (nextCfg_fangziName.price <= ManagerBase<PropManager>.instance.GetPropCount(Enum_Prop.Coin));
                        {
                            // Re-reads the next house row to preview its decorations, with the
                            // same "0" and comma rules as at the maximum.
                            Post_Config nextDevoteCfg = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(nextfangziID);
                            Debuger.Log(this, Color.green, "房子ID:{0}", fangziID);
                            if (nextDevoteCfg != null && !nextDevoteCfg.decorateId.Equals("0"))
                            {
                                string[] ids = nextDevoteCfg.decorateId.Split(',');
                                for (int idIndex = 0; idIndex < ids.Length; idIndex++)
                                {
                                    ManagerBase<GameManager>.instance.CreateAlphaDecoration(int.Parse(ids[idIndex]));
                                }
                            }
                            // Acts only for a house at level 0, previewing level 1.
                            CreateAlphaDecoration(nextfangziID, roomCount);
                            // Skipped after a purchase so the camera stays where it is.
                            if (!isZhaomu)
                                ManagerBase<GameManager>.instance.LookPost(nextfangziID);
                        }
                    }
                    Debug.Log("fangzicfg.buildingId"+ cfg_fangziName.buildingId+ "fangzicfg.transportTime"+ cfg_fangziName.transportTime);
                    // Runs on both branches with the current row's building ID and transportTime.
                    ManagerBase<GameManager>.instance.SetStrongholdRadialFillWithTime(cfg_fangziName.buildingId, cfg_fangziName.transportTime);
                    break;
                    // The XiaKe slot describes hero stationing: "0/1" or "1/1", with no price and
                    // the "入驻" label.
                    case Enum_OperateType.XiaKe:
                    panel.btn_select.gameObject.SetActive(false);
                    panel.btn_legend.gameObject.SetActive(false);
                    // Shows the output text with the hero bonus part prepared by RefreshPanel.
                    panel.text_buildingCoin.text = addDetail;//铜币数量暂存字符串
                    ManagerBase<GameManager>.instance.CheckAlphaOthers();

                    Debug.Log("+++ 经营界面 OnClickItem 侠客入驻");
                    int count = 0;// 站岗名额当前数量 
                    // The hero slot has only the level-0 row, building × 10000 + type value.
                    int xiaLvPostId = crtBldID * 10000 + postId;
                    Post_Config cfg_xiakeName = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(xiaLvPostId);
                    str_describeType = cfg_xiakeName.name;
                    str_zhaomu = "入驻";
                    isStrongClick = false;
                    OperateBuildingItem xiakeBldData = ManagerBase<StrongholdManager>.instance.GetBuildingDataByID(crtBldID);
                    // With a hero stationed, the detail reads the hero's name plus "使收益提升20%" and
                    // the icon shows the hero face from the list atlas.
                    if (xiakeBldData.buildingXiaKe)//招募开启
                    {
                        panel.btn_select.gameObject.SetActive(false);
                        panel.btn_legend.gameObject.SetActive(false);
                        count = 1;
                        int xiaId = xiakeBldData.XiaKeID;
                        RankList_Config rankListCfg = ManagerBase<XmlManager>.instance.GetConfigData<RankList_Config>(xiaId);
                        str_describeDetail = rankListCfg.name + ",使收益提升20%";
                        ManagerBase<SpriteManager>.instance.SetImgSprite(panel.img_describeIcon, Enum_Altas.altas_List.ToString(), rankListCfg.face);
                        panel.img_describeIcon.SetNativeSize();
                    }
                    else
                    {
                        panel.btn_select.gameObject.SetActive(false);
                        panel.btn_legend.gameObject.SetActive(false);
                        count = 0;
                        str_describeDetail = cfg_xiakeName.text;
                    }
                    // Example: a stationed hero gives "1/1" and a full bar; none gives "0/1" and
                    // an empty bar.
                    str_describeGrade = count + "/" + 1;
                    fillAmount = count / (float)1;
                    ManagerBase<GameManager>.instance.LookAtStronghold(cfg_xiakeName.buildingId);
                    // No price is involved, so the stationing button never reports a coin
                    // shortage.
                    isLv = true;
                    ManagerBase<GameManager>.instance.LookPost(xiaLvPostId);
                    break;
                    case Enum_OperateType.LuHuo:
                    // LuHuo follows YunHuo and adds the timed radial fill after either branch.
                    ManagerBase<GameManager>.instance.CheckAlphaOthers();
                    if (crtBldID == crtBldID)
                    {
                        Debug.Log($"LuHuo_crtBldData.buildingLv_Id{crtBldData.buildingLv}");
                        int fangziID1 = crtBldID * 10000 + (int)Enum_OperateType.FangZi + crtBldData.buildingLv;
                        Debug.Log($"LuHuo=====>fangziID1{fangziID1}");
                        Post_Config fangzicfg1 = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(fangziID1);
                        if (fangzicfg1.attrText == "0")
                        {
                            str_write = "";
                        }
                        else
                        {
                            str_write = "<size=25>" + fangzicfg1.attrText.Replace("/n", "</size>\n");
                        }
                        Debug.Log("LuHuo=====>fangzicfg1.attrText: " + fangzicfg1.attrText);
                    }
                    int luhuoCount = crtBldData.buildingLuHuo;
                    str_describeGrade = luhuoCount + "/" + dictPostID_SItemOperate[postId].postMaxLv;
                    fillAmount = luhuoCount / (float)dictPostID_SItemOperate[postId].postMaxLv;
                    int luhuoID = crtBldID * 10000 + postId + luhuoCount;
                    Post_Config cfg_luhuoName = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(luhuoID);
                    str_describeType = cfg_luhuoName.name;
                    str_zhaomu = cfg_luhuoName.buttonType == 0 ? "招募" : "升级";
                    str_describeDetail = cfg_luhuoName.text;
                    Debug.Log("luhuoID" + luhuoID);
                    int curEfficiency5 = cfg_luhuoName.efficiency;
                    int curZhanLi5 = cfg_luhuoName.zhanli;
                    int nextluhuoID = luhuoID + 1;

                    if (luhuoCount >= dictPostID_SItemOperate[postId].postMaxLv)//据点敌资已经开满
                    {
                        ManagerBase<GameManager>.instance.LookAtStronghold(cfg_luhuoName.buildingId);
                        str_describeCoin = GameCommon.IntToString(curEfficiency5);//铜币数量暂存字符串
                        str_describeZhanLi = curZhanLi5.ToString();
                        str_zhaomuCoin = cfg_luhuoName.price.ToString();
                        isMax = true;
                        panel.btn_select.gameObject.SetActive(false);
                        panel.btn_legend.gameObject.SetActive(false);
                        panel.btn_zhaoMu.gameObject.SetActive(false);
                        isStrongClick = false;
                        // The preview only acts when luhuoCount is 0.
                        CreateAlphaDecoration(luhuoID, luhuoCount);
                        ManagerBase<GameManager>.instance.LookPost(luhuoID);
                    }
                    else
                    {
                        //短移动
                        isStrongClick = false;
                        panel.btn_select.gameObject.SetActive(false);
                        panel.btn_legend.gameObject.SetActive(false);
                        Post_Config nextCfg_luhuoName = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(nextluhuoID);
                        str_zhaomuCoin = nextCfg_luhuoName.price.ToString();
                        int nextEfficiency = nextCfg_luhuoName.efficiency;
                        int nextZhanLi = nextCfg_luhuoName.zhanli;
                        int changeEfficiency = nextEfficiency - curEfficiency5;
                        int changeZhanLi = nextZhanLi - curZhanLi5;
                        str_describeCoin = Maketext_describeCoin(curEfficiency5, changeEfficiency);//铜币数量暂存字符串
                        str_describeZhanLi = Maketext_describeZhanLi(curZhanLi5, changeZhanLi);
                        isLv = (nextCfg_luhuoName.price <= ManagerBase<PropManager>.instance.GetPropCount(Enum_Prop.Coin));
                        CreateAlphaDecoration(nextluhuoID, luhuoCount);
                        ManagerBase<GameManager>.instance.LookPost(nextluhuoID);
                    }
                    Debug.Log("luhuocfg.buildingId" + cfg_luhuoName.buildingId + "luhuocfg.transportTime" + cfg_luhuoName.transportTime);
                    // Radial fill with the current LuHuo row's transportTime.
                    ManagerBase<GameManager>.instance.SetStrongholdRadialFillWithTime(cfg_luhuoName.buildingId, cfg_luhuoName.transportTime);
                    break;
                    case Enum_OperateType.YaoCai:
                    // YaoCai follows the LuHuo pattern with buildingYaoCai.
                    ManagerBase<GameManager>.instance.CheckAlphaOthers();
                    if (crtBldID == crtBldID)
                    {
                        Debug.Log($"YaoCai_crtBldData.buildingLv_Id{crtBldData.buildingLv}");
                        int fangziID1 = crtBldID * 10000 + (int)Enum_OperateType.FangZi + crtBldData.buildingLv;
                        Debug.Log($"YaoCai=====>fangziID1{fangziID1}");
                        Post_Config fangzicfg1 = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(fangziID1);
                        if (fangzicfg1.attrText == "0")
                        {
                            str_write = "";
                        }
                        else
                        {
                            str_write = "<size=25>" + fangzicfg1.attrText.Replace("/n", "</size>\n");
                        }
                        Debug.Log("YaoCai=====>fangzicfg1.attrText: " + fangzicfg1.attrText);
                    }
                    int yaocaiCount = crtBldData.buildingYaoCai;
                    str_describeGrade = yaocaiCount + "/" + dictPostID_SItemOperate[postId].postMaxLv;
                    fillAmount = yaocaiCount / (float)dictPostID_SItemOperate[postId].postMaxLv;
                    int yaocaiID = crtBldID * 10000 + postId + yaocaiCount;
                    Post_Config cfg_yaocaiName = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(yaocaiID);
                    str_describeType = cfg_yaocaiName.name;
                    str_zhaomu = cfg_yaocaiName.buttonType == 0 ? "招募" : "升级";
                    str_describeDetail = cfg_yaocaiName.text;
                    Debug.Log("yaocaiID" + yaocaiID);
                    int curEfficiency6 = cfg_yaocaiName.efficiency;
                    int curZhanLi6 = cfg_yaocaiName.zhanli;
                    int nextyaocaiID = yaocaiID + 1;

                    if (yaocaiCount >= dictPostID_SItemOperate[postId].postMaxLv)//据点敌资已经开满
                    {
                        ManagerBase<GameManager>.instance.LookAtStronghold(cfg_yaocaiName.buildingId);
                        str_describeCoin = GameCommon.IntToString(curEfficiency6);//铜币数量暂存字符串
                        str_describeZhanLi = curZhanLi6.ToString();
                        str_zhaomuCoin = cfg_yaocaiName.price.ToString();
                        isMax = true;
                        panel.btn_select.gameObject.SetActive(false);
                        panel.btn_legend.gameObject.SetActive(false);
                        panel.btn_zhaoMu.gameObject.SetActive(false);
                        isStrongClick = false;
                        CreateAlphaDecoration(yaocaiID, yaocaiCount);
                        ManagerBase<GameManager>.instance.LookPost(yaocaiID);
                    }
                    else
                    {
                        //短移动
                        isStrongClick = false;
                        panel.btn_select.gameObject.SetActive(false);
                        panel.btn_legend.gameObject.SetActive(false);
                        Post_Config nextCfg_yaocaiName = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(nextyaocaiID);
                        str_zhaomuCoin = nextCfg_yaocaiName.price.ToString();
                        int nextEfficiency = nextCfg_yaocaiName.efficiency;
                        int nextZhanLi = nextCfg_yaocaiName.zhanli;
                        int changeEfficiency = nextEfficiency - curEfficiency6;
                        int changeZhanLi = nextZhanLi - curZhanLi6;
                        str_describeCoin = Maketext_describeCoin(curEfficiency6, changeEfficiency);//铜币数量暂存字符串
                        str_describeZhanLi = Maketext_describeZhanLi(curZhanLi6, changeZhanLi);
                        isLv = (nextCfg_yaocaiName.price <= ManagerBase<PropManager>.instance.GetPropCount(Enum_Prop.Coin));
                        CreateAlphaDecoration(nextyaocaiID, yaocaiCount);
                        ManagerBase<GameManager>.instance.LookPost(nextyaocaiID);
                    }
                    Debug.Log("yaocaicfg.buildingId" + cfg_yaocaiName.buildingId + "yaocaicfg.transportTime" + cfg_yaocaiName.transportTime);
                    // Radial fill from the current YaoCai row.
                    ManagerBase<GameManager>.instance.SetStrongholdRadialFillWithTime(cfg_yaocaiName.buildingId, cfg_yaocaiName.transportTime);
                    break;
                    case Enum_OperateType.JiuGang:
                    // JiuGang follows the LuHuo pattern with buildingJiuGang.
                    ManagerBase<GameManager>.instance.CheckAlphaOthers();
                    Debug.Log($"JiuGang=====>crtBldID_Id: {crtBldID}");
                    if (crtBldID == crtBldID)
                    {
                        Debug.Log($"JiuGang_crtBldData.buildingLv_Id{crtBldData.buildingLv}");
                        int fangziID1 = crtBldID * 10000 + (int)Enum_OperateType.FangZi + crtBldData.buildingLv;
                        Debug.Log($"JiuGang=====>fangziID1{fangziID1}");
                        Post_Config fangzicfg1 = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(fangziID1);
                        if (fangzicfg1.attrText == "0")
                        {
                            str_write = "";
                        }
                        else
                        {
                            str_write = "<size=25>" + fangzicfg1.attrText.Replace("/n", "</size>\n");
                        }
                        Debug.Log("JiuGang=====>fangzicfg1.attrText: " + fangzicfg1.attrText);
                    }
                    int jiugangCount = crtBldData.buildingJiuGang;
                    str_describeGrade = jiugangCount + "/" + dictPostID_SItemOperate[postId].postMaxLv;
                    fillAmount = jiugangCount / (float)dictPostID_SItemOperate[postId].postMaxLv;
                    int jiugangID = crtBldID * 10000 + postId + jiugangCount;
                    Post_Config cfg_jiugangName = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(jiugangID);
                    str_describeType = cfg_jiugangName.name;
                    str_zhaomu = cfg_jiugangName.buttonType == 0 ? "招募" : "升级";
                    str_describeDetail = cfg_jiugangName.text;
                    Debug.Log($"jiugangID{jiugangID}");
                    int curEfficiency7 = cfg_jiugangName.efficiency;
                    int curZhanLi7 = cfg_jiugangName.zhanli;
                    int nextjiugangID = jiugangID + 1;

                    if (jiugangCount >= dictPostID_SItemOperate[postId].postMaxLv)//据点敌资已经开满
                    {
                        ManagerBase<GameManager>.instance.LookAtStronghold(cfg_jiugangName.buildingId);
                        str_describeCoin = GameCommon.IntToString(curEfficiency7);//铜币数量暂存字符串
                        str_describeZhanLi = curZhanLi7.ToString();
                        str_zhaomuCoin = cfg_jiugangName.price.ToString();
                        isMax = true;
                        panel.btn_legend.gameObject.SetActive(false);
                        panel.btn_zhaoMu.gameObject.SetActive(false);
                        isStrongClick = false;
                        panel.btn_select.gameObject.SetActive(false);
                        CreateAlphaDecoration(jiugangID, jiugangCount);
                        ManagerBase<GameManager>.instance.LookPost(jiugangID);
                    }
                    else
                    {
                        //短移动
                        isStrongClick = false;
                        panel.btn_select.gameObject.SetActive(false);
                        panel.btn_legend.gameObject.SetActive(false);
                        Post_Config nextCfg_jiugangName = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(nextjiugangID);
                        str_zhaomuCoin = nextCfg_jiugangName.price.ToString();
                        int nextEfficiency = nextCfg_jiugangName.efficiency;
                        int nextZhanLi = nextCfg_jiugangName.zhanli;
                        int changeEfficiency = nextEfficiency - curEfficiency7;
                        int changeZhanLi = nextZhanLi - curZhanLi7;
                        str_describeCoin = Maketext_describeCoin(curEfficiency7, changeEfficiency);//铜币数量暂存字符串
                        str_describeZhanLi = Maketext_describeZhanLi(curZhanLi7, changeZhanLi);
                        isLv = (nextCfg_jiugangName.price <= ManagerBase<PropManager>.instance.GetPropCount(Enum_Prop.Coin));
                        CreateAlphaDecoration(nextjiugangID, jiugangCount);
                        ManagerBase<GameManager>.instance.LookPost(nextjiugangID);
                    }
                    Debug.Log("jiugangcfg.buildingId" + cfg_jiugangName.buildingId + "jiugangcfg.transportTime" + cfg_jiugangName.transportTime);
                    // Radial fill from the current JiuGang row.
                    ManagerBase<GameManager>.instance.SetStrongholdRadialFillWithTime(cfg_jiugangName.buildingId, cfg_jiugangName.transportTime);
                    break;
                    case Enum_OperateType.GuWu:
                    // GuWu follows the LuHuo pattern with buildingGuWu.
                    ManagerBase<GameManager>.instance.CheckAlphaOthers();
                    Debug.Log($"GuWu=====>crtBldID_Id: {crtBldID}");
                    if (crtBldID == crtBldID)
                    {
                        Debug.Log($"GuWu_crtBldData.buildingLv_Id{crtBldData.buildingLv}");
                        int fangziID1 = crtBldID * 10000 + (int)Enum_OperateType.FangZi + crtBldData.buildingLv;
                        Debug.Log($"GuWu=====>fangziID1{fangziID1}");
                        Post_Config fangzicfg1 = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(fangziID1);
                        if (fangzicfg1.attrText == "0")
                        {
                            str_write = "";
                        }
                        else
                        {
                            str_write = "<size=25>" + fangzicfg1.attrText.Replace("/n", "</size>\n");
                        }
                        Debug.Log("GuWu=====>fangzicfg1.attrText: " + fangzicfg1.attrText);
                    }
                    int guwuCount = crtBldData.buildingGuWu;
                    str_describeGrade = guwuCount + "/" + dictPostID_SItemOperate[postId].postMaxLv;
                    fillAmount = guwuCount / (float)dictPostID_SItemOperate[postId].postMaxLv;
                    int guwuID = crtBldID * 10000 + postId + guwuCount;
                    Post_Config cfg_guwuName = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(guwuID);
                    str_describeType = cfg_guwuName.name;
                    str_zhaomu = cfg_guwuName.buttonType == 0 ? "招募" : "升级";
                    str_describeDetail = cfg_guwuName.text;
                    Debug.Log("guwuID" + guwuID);
                    int curEfficiency8 = cfg_guwuName.efficiency;
                    int curZhanLi8 = cfg_guwuName.zhanli;
                    int nextguwuID = guwuID + 1;

                    if (guwuCount >= dictPostID_SItemOperate[postId].postMaxLv)//据点敌资已经开满
                    {
                        ManagerBase<GameManager>.instance.LookAtStronghold(cfg_guwuName.buildingId);
                        str_describeCoin = GameCommon.IntToString(curEfficiency8);//铜币数量暂存字符串
                        str_describeZhanLi = curZhanLi8.ToString();
                        str_zhaomuCoin = cfg_guwuName.price.ToString();
                        isMax = true;
                        panel.btn_select.gameObject.SetActive(false);
                        panel.btn_legend.gameObject.SetActive(false);
                        panel.btn_zhaoMu.gameObject.SetActive(false);
                        isStrongClick = false;
                        CreateAlphaDecoration(guwuID, guwuCount);
                        ManagerBase<GameManager>.instance.LookPost(guwuID);
                    }
                    else
                    {
                        //短移动
                        isStrongClick = false;
                        panel.btn_select.gameObject.SetActive(false);
                        panel.btn_legend.gameObject.SetActive(false);
                        Post_Config nextCfg_guwuName = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(nextguwuID);
                        str_zhaomuCoin = nextCfg_guwuName.price.ToString();
                        int nextEfficiency = nextCfg_guwuName.efficiency;
                        int nextZhanLi = nextCfg_guwuName.zhanli;
                        int changeEfficiency = nextEfficiency - curEfficiency8;
                        int changeZhanLi = nextZhanLi - curZhanLi8;
                        str_describeCoin = Maketext_describeCoin(curEfficiency8, changeEfficiency);//铜币数量暂存字符串
                        str_describeZhanLi = Maketext_describeZhanLi(curZhanLi8, changeZhanLi);
                        isLv = (nextCfg_guwuName.price <= ManagerBase<PropManager>.instance.GetPropCount(Enum_Prop.Coin));
                        CreateAlphaDecoration(nextguwuID, guwuCount);
                        ManagerBase<GameManager>.instance.LookPost(nextguwuID);
                    }
                    Debug.Log("guwucfg.buildingId" + cfg_guwuName.buildingId + "guwucfg.transportTime" + cfg_guwuName.transportTime);
                    // Radial fill from the current GuWu row.
                    ManagerBase<GameManager>.instance.SetStrongholdRadialFillWithTime(cfg_guwuName.buildingId, cfg_guwuName.transportTime);
                    break;
                    case Enum_OperateType.LuoGu:
                    // LuoGu follows the LuHuo pattern with buildingLuoGu.
                    ManagerBase<GameManager>.instance.CheckAlphaOthers();
                    if (crtBldID == crtBldID)
                    {
                        Debug.Log($"LuoGu_crtBldData.buildingLv_Id{crtBldData.buildingLv}");
                        int fangziID1 = crtBldID * 10000 + (int)Enum_OperateType.FangZi + crtBldData.buildingLv;
                        Debug.Log($"LuoGu=====>fangziID1{fangziID1}");
                        Post_Config fangzicfg1 = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(fangziID1);
                        if (fangzicfg1.attrText == "0")
                        {
                            str_write = "";
                        }
                        else
                        {
                            str_write = "<size=25>" + fangzicfg1.attrText.Replace("/n", "</size>\n");
                        }
                        Debug.Log("LuoGu=====>fangzicfg1.attrText: " + fangzicfg1.attrText);
                    }
                    int luoguCount = crtBldData.buildingLuoGu;
                    str_describeGrade = luoguCount + "/" + dictPostID_SItemOperate[postId].postMaxLv;
                    fillAmount = luoguCount / (float)dictPostID_SItemOperate[postId].postMaxLv;
                    int luoguID = crtBldID * 10000 + postId + luoguCount;
                    Post_Config cfg_luoguName = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(luoguID);
                    str_describeType = cfg_luoguName.name;
                    str_zhaomu = cfg_luoguName.buttonType == 0 ? "招募" : "升级";
                    str_describeDetail = cfg_luoguName.text;
                    Debug.Log("luoguID" + luoguID);
                    int curEfficiency9 = cfg_luoguName.efficiency;
                    int curZhanLi9 = cfg_luoguName.zhanli;
                    int nextluoguID = luoguID + 1;

                    if (luoguCount >= dictPostID_SItemOperate[postId].postMaxLv)//据点敌资已经开满
                    {
                        ManagerBase<GameManager>.instance.LookAtStronghold(cfg_luoguName.buildingId);
                        str_describeCoin = GameCommon.IntToString(curEfficiency9);//铜币数量暂存字符串
                        str_describeZhanLi = curZhanLi9.ToString();
                        str_zhaomuCoin = cfg_luoguName.price.ToString();
                        isMax = true;
                        panel.btn_select.gameObject.SetActive(false);
                        panel.btn_legend.gameObject.SetActive(false);
                        panel.btn_zhaoMu.gameObject.SetActive(false);
                        isStrongClick = false;
                        CreateAlphaDecoration(luoguID, luoguCount);
                        ManagerBase<GameManager>.instance.LookPost(luoguID);
                    }
                    else
                    {
                        //短移动
                        isStrongClick = false;
                        panel.btn_select.gameObject.SetActive(false);
                        panel.btn_legend.gameObject.SetActive(false);
                        Post_Config nextCfg_luoguName = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(nextluoguID);
                        str_zhaomuCoin = nextCfg_luoguName.price.ToString();
                        int nextEfficiency = nextCfg_luoguName.efficiency;
                        int nextZhanLi = nextCfg_luoguName.zhanli;
                        int changeEfficiency = nextEfficiency - curEfficiency9;
                        int changeZhanLi = nextZhanLi - curZhanLi9;
                        str_describeCoin = Maketext_describeCoin(curEfficiency9, changeEfficiency);//铜币数量暂存字符串
                        str_describeZhanLi = Maketext_describeZhanLi(curZhanLi9, changeZhanLi);
                        isLv = (nextCfg_luoguName.price <= ManagerBase<PropManager>.instance.GetPropCount(Enum_Prop.Coin));
                        CreateAlphaDecoration(nextluoguID, luoguCount);
                        ManagerBase<GameManager>.instance.LookPost(nextluoguID);
                    }
                    Debug.Log("luogucfg.buildingId" + cfg_luoguName.buildingId + "luogucfg.transportTime" + cfg_luoguName.transportTime);
                    // Radial fill from the current LuoGu row.
                    ManagerBase<GameManager>.instance.SetStrongholdRadialFillWithTime(cfg_luoguName.buildingId, cfg_luoguName.transportTime);
                    break;
                case Enum_OperateType.WuQiJia:
                    // WuQiJia follows the LuHuo pattern with buildingWuQiJia.
                    ManagerBase<GameManager>.instance.CheckAlphaOthers();
                    if (crtBldID == crtBldID)
                    {
                        Debug.Log($"WuQiJia_crtBldData.buildingLv_Id{crtBldData.buildingLv}");
                        int fangziID1 = crtBldID * 10000 + (int)Enum_OperateType.FangZi + crtBldData.buildingLv;
                        Debug.Log($"WuQiJia=====>fangziID1{fangziID1}");
                        Post_Config fangzicfg1 = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(fangziID1);
                        if (fangzicfg1.attrText == "0")
                        {
                            str_write = "";
                        }
                        else
                        {
                            str_write = "<size=25>" + fangzicfg1.attrText.Replace("/n", "</size>\n");
                        }
                        Debug.Log("WuQiJia=====>fangzicfg1.attrText: " + fangzicfg1.attrText);
                    }
                    int wuqijiaCount = crtBldData.buildingWuQiJia;
                    str_describeGrade = wuqijiaCount + "/" + dictPostID_SItemOperate[postId].postMaxLv;
                    fillAmount = wuqijiaCount / (float)dictPostID_SItemOperate[postId].postMaxLv;
                    int wuqijiaID = crtBldID * 10000 + postId + wuqijiaCount;
                    Post_Config cfg_wuqijiaName = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(wuqijiaID);
                    str_describeType = cfg_wuqijiaName.name;
                    str_zhaomu = cfg_wuqijiaName.buttonType == 0 ? "招募" : "升级";
                    str_describeDetail = cfg_wuqijiaName.text;
                    Debug.Log("wuqijiaID" + wuqijiaID);
                    int curEfficiency10 = cfg_wuqijiaName.efficiency;
                    int curZhanLi10 = cfg_wuqijiaName.zhanli;
                    int nextwuqijiaID = wuqijiaID + 1;

                    if (wuqijiaCount >= dictPostID_SItemOperate[postId].postMaxLv)//据点敌资已经开满
                    {
                        ManagerBase<GameManager>.instance.LookAtStronghold(cfg_wuqijiaName.buildingId);
                        str_describeCoin = GameCommon.IntToString(curEfficiency10);//铜币数量暂存字符串
                        str_describeZhanLi = curZhanLi10.ToString();
                        str_zhaomuCoin = cfg_wuqijiaName.price.ToString();
                        isMax = true;
                        panel.btn_select.gameObject.SetActive(false);
                        panel.btn_legend.gameObject.SetActive(false);
                        panel.btn_zhaoMu.gameObject.SetActive(false);
                        isStrongClick = false;
                        CreateAlphaDecoration(wuqijiaID, wuqijiaCount);
                        ManagerBase<GameManager>.instance.LookPost(wuqijiaID);
                    }
                    else
                    {
                        //短移动
                        isStrongClick = false;
                        panel.btn_select.gameObject.SetActive(false);
                        panel.btn_legend.gameObject.SetActive(false);
                        Post_Config nextCfg_wuqijiaName = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(nextwuqijiaID);
                        str_zhaomuCoin = nextCfg_wuqijiaName.price.ToString();
                        int nextEfficiency = nextCfg_wuqijiaName.efficiency;
                        int nextZhanLi = nextCfg_wuqijiaName.zhanli;
                        int changeEfficiency = nextEfficiency - curEfficiency10;
                        int changeZhanLi = nextZhanLi - curZhanLi10;
                        str_describeCoin = Maketext_describeCoin(curEfficiency10, changeEfficiency);//铜币数量暂存字符串
                        str_describeZhanLi = Maketext_describeZhanLi(curZhanLi10, changeZhanLi);
                        isLv = (nextCfg_wuqijiaName.price <= ManagerBase<PropManager>.instance.GetPropCount(Enum_Prop.Coin));
                        CreateAlphaDecoration(nextwuqijiaID, wuqijiaCount);
                        ManagerBase<GameManager>.instance.LookPost(nextwuqijiaID);
                    }
                    Debug.Log("wuqijiacfg.buildingId" + cfg_wuqijiaName.buildingId + "wuqijiacfg.transportTime" + cfg_wuqijiaName.transportTime);
                    // Radial fill from the current WuQiJia row.
                    ManagerBase<GameManager>.instance.SetStrongholdRadialFillWithTime(cfg_wuqijiaName.buildingId, cfg_wuqijiaName.transportTime);
                    break;
                    case Enum_OperateType.KuangShi:
                    // KuangShi follows the LuHuo pattern with buildingKuangShi.
                    ManagerBase<GameManager>.instance.CheckAlphaOthers();
                    if (crtBldID == crtBldID)
                    {
                        Debug.Log($"KuangShi_crtBldData.buildingLv_Id{crtBldData.buildingLv}");
                        int fangziID1 = crtBldID * 10000 + (int)Enum_OperateType.FangZi + crtBldData.buildingLv;
                        Debug.Log($"KuangShi=====>fangziID1{fangziID1}");
                        Post_Config fangzicfg1 = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(fangziID1);
                        if (fangzicfg1.attrText == "0")
                        {
                            str_write = "";
                        }
                        else
                        {
                            str_write = "<size=25>" + fangzicfg1.attrText.Replace("/n", "</size>\n");
                        }
                        Debug.Log("KuangShi=====>fangzicfg1.attrText: " + fangzicfg1.attrText);
                    }
                    int kuangshiCount = crtBldData.buildingKuangShi;
                    str_describeGrade = kuangshiCount + "/" + dictPostID_SItemOperate[postId].postMaxLv;
                    fillAmount = kuangshiCount / (float)dictPostID_SItemOperate[postId].postMaxLv;
                    int kuangshiID = crtBldID * 10000 + postId + kuangshiCount;
                    Post_Config cfg_kuangshiName = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(kuangshiID);
                    str_describeType = cfg_kuangshiName.name;
                    str_zhaomu = cfg_kuangshiName.buttonType == 0 ? "招募" : "升级";
                    str_describeDetail = cfg_kuangshiName.text;
                    Debug.Log("kuangshiID" + kuangshiID);
                    int curEfficiency11 = cfg_kuangshiName.efficiency;
                    int curZhanLi11 = cfg_kuangshiName.zhanli;
                    int nextkuangshiID = kuangshiID + 1;

                    if (kuangshiCount >= dictPostID_SItemOperate[postId].postMaxLv)//据点敌资已经开满
                    {
                        ManagerBase<GameManager>.instance.LookAtStronghold(cfg_kuangshiName.buildingId);
                        str_describeCoin = GameCommon.IntToString(curEfficiency11);//铜币数量暂存字符串
                        str_describeZhanLi = curZhanLi11.ToString();
                        str_zhaomuCoin = cfg_kuangshiName.price.ToString();
                        isMax = true;
                        panel.btn_select.gameObject.SetActive(false);
                        panel.btn_legend.gameObject.SetActive(false);
                        panel.btn_zhaoMu.gameObject.SetActive(false);
                        isStrongClick = false;
                        CreateAlphaDecoration(kuangshiID, kuangshiCount);
                        ManagerBase<GameManager>.instance.LookPost(kuangshiID);
                    }
                    else
                    {
                        //短移动
                        isStrongClick = false;
                        panel.btn_select.gameObject.SetActive(false);
                        panel.btn_legend.gameObject.SetActive(false);
                        Post_Config nextCfg_kuangshiName = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(nextkuangshiID);
                        str_zhaomuCoin = nextCfg_kuangshiName.price.ToString();
                        int nextEfficiency = nextCfg_kuangshiName.efficiency;
                        int nextZhanLi = nextCfg_kuangshiName.zhanli;
                        int changeEfficiency = nextEfficiency - curEfficiency11;
                        int changeZhanLi = nextZhanLi - curZhanLi11;
                        str_describeCoin = Maketext_describeCoin(curEfficiency11, changeEfficiency);//铜币数量暂存字符串
                        str_describeZhanLi = Maketext_describeZhanLi(curZhanLi11, changeZhanLi);
                        isLv = (nextCfg_kuangshiName.price <= ManagerBase<PropManager>.instance.GetPropCount(Enum_Prop.Coin));
                        CreateAlphaDecoration(nextkuangshiID, kuangshiCount);
                        ManagerBase<GameManager>.instance.LookPost(nextkuangshiID);
                    }
                    Debug.Log("kuangshicfg.buildingId" + cfg_kuangshiName.buildingId + "kuangshicfg.transportTime" + cfg_kuangshiName.transportTime);
                    // Radial fill from the current KuangShi row.
                    ManagerBase<GameManager>.instance.SetStrongholdRadialFillWithTime(cfg_kuangshiName.buildingId, cfg_kuangshiName.transportTime);
                    break;
                case Enum_OperateType.TieZhan:
                    // TieZhan follows the LuHuo pattern with buildingTieZhan.
                    ManagerBase<GameManager>.instance.CheckAlphaOthers();
                    if (crtBldID == crtBldID)
                    {
                        Debug.Log($"TieZhan_crtBldData.buildingLv_Id{crtBldData.buildingLv}");
                        int fangziID1 = crtBldID * 10000 + (int)Enum_OperateType.FangZi + crtBldData.buildingLv;
                        Debug.Log($"TieZhan=====>fangziID1{fangziID1}");
                        Post_Config fangzicfg1 = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(fangziID1);
                        if (fangzicfg1.attrText == "0")
                        {
                            str_write = "";
                        }
                        else
                        {
                            str_write = "<size=25>" + fangzicfg1.attrText.Replace("/n", "</size>\n");
                        }
                        Debug.Log("TieZhan=====>fangzicfg1.attrText: " + fangzicfg1.attrText);
                    }
                    int tiezhanCount = crtBldData.buildingTieZhan;
                    str_describeGrade = tiezhanCount + "/" + dictPostID_SItemOperate[postId].postMaxLv;
                    fillAmount = tiezhanCount / (float)dictPostID_SItemOperate[postId].postMaxLv;
                    int tiezhanID = crtBldID * 10000 + postId + tiezhanCount;
                    Post_Config cfg_tiezhanName = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(tiezhanID);
                    str_describeType = cfg_tiezhanName.name;
                    str_zhaomu = cfg_tiezhanName.buttonType == 0 ? "招募" : "升级";
                    str_describeDetail = cfg_tiezhanName.text;
                    Debug.Log("tiezhanID" + tiezhanID);
                    int curEfficiency12 = cfg_tiezhanName.efficiency;
                    int curZhanLi12 = cfg_tiezhanName.zhanli;
                    int nexttiezhanID = tiezhanID + 1;

                    if (tiezhanCount >= dictPostID_SItemOperate[postId].postMaxLv)//据点敌资已经开满
                    {
                        ManagerBase<GameManager>.instance.LookAtStronghold(cfg_tiezhanName.buildingId);
                        str_describeCoin = GameCommon.IntToString(curEfficiency12);//铜币数量暂存字符串
                        str_describeZhanLi = curZhanLi12.ToString();
                        str_zhaomuCoin = cfg_tiezhanName.price.ToString();
                        isMax = true;
                        panel.btn_select.gameObject.SetActive(false);
                        panel.btn_legend.gameObject.SetActive(false);
                        panel.btn_zhaoMu.gameObject.SetActive(false);
                        isStrongClick = false;
                        CreateAlphaDecoration(tiezhanID, tiezhanCount);
                        ManagerBase<GameManager>.instance.LookPost(tiezhanID);
                    }
                    else
                    {
                        //短移动
                        isStrongClick = false;
                        panel.btn_select.gameObject.SetActive(false);
                        panel.btn_legend.gameObject.SetActive(false);
                        Post_Config nextCfg_tiezhanName = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(nexttiezhanID);
                        str_zhaomuCoin = nextCfg_tiezhanName.price.ToString();
                        int nextEfficiency = nextCfg_tiezhanName.efficiency;
                        int nextZhanLi = nextCfg_tiezhanName.zhanli;
                        int changeEfficiency = nextEfficiency - curEfficiency12;
                        int changeZhanLi = nextZhanLi - curZhanLi12;
                        str_describeCoin = Maketext_describeCoin(curEfficiency12, changeEfficiency);//铜币数量暂存字符串
                        str_describeZhanLi = Maketext_describeZhanLi(curZhanLi12, changeZhanLi);
                        isLv = (nextCfg_tiezhanName.price <= ManagerBase<PropManager>.instance.GetPropCount(Enum_Prop.Coin));
                        CreateAlphaDecoration(nexttiezhanID, tiezhanCount);
                        ManagerBase<GameManager>.instance.LookPost(nexttiezhanID);
                    }
                    Debug.Log("tiezhancfg.buildingId" + cfg_tiezhanName.buildingId + "tiezhancfg.transportTime" + cfg_tiezhanName.transportTime);
                    // Radial fill from the current TieZhan row.
                    ManagerBase<GameManager>.instance.SetStrongholdRadialFillWithTime(cfg_tiezhanName.buildingId, cfg_tiezhanName.transportTime);
                    break;
                // Unlisted types keep the default strings, which blank the description texts
                // below.
                default:
                    break;
            }
            // The upgrade button's coin guard follows the next-level check made above.
            if (!isLv)
            {
                coinNotEnough = true;
            }
            else
            {
                coinNotEnough = false;
            }

            // All texts are written together here, so each case only has to fill the locals.
            panel.text_describeGrade.text = str_describeGrade;
            panel.text_describeType.text = str_describeType;
            panel.text_zhaomu.text = str_zhaomu;
            panel.text_describeDetail.text = str_describeDetail;
            Debug.Log("---->: text_describeDetail"+ str_describeDetail);
            panel.text_write.text = str_write;
            panel.text_describeCoin.text = str_describeCoin;
            panel.text_describeZhanLi.text = str_describeZhanLi;
            panel.text_zhaomuCoin.text = str_zhaomuCoin;
            panel.img_progress.fillAmount= fillAmount;

            // Upgrade button and max image are shown alternately.
            panel.btn_zhaoMu.gameObject.SetActive(!isMax);
            panel.img_zhaoMuMaxLv.gameObject.SetActive(isMax);

            Stronghold_Config focusBuilding = ManagerBase<XmlManager>.instance.GetConfigData<Stronghold_Config>(crtBldID);
            if (isStrong)
            {
                // Shown only for a maxed house on a building with function 1 that is not in
                // crtBtnSelect; the two lines after it override the choice made just above.
                panel.btn_Legend.gameObject.SetActive(isStrong && !crtBtnSelect.Contains(crtBldID) && focusBuilding.function == 1);
                panel.img_zhaoMuMaxLv.gameObject.SetActive(false);
                panel.btn_zhaoMu.gameObject.SetActive(false);
            }
            else
                panel.btn_Legend.gameObject.SetActive(false);
        }

        /// <summary>
        /// Rich text with the current value in brown and the gain in green after a literal plus
        /// sign, each number formatted by GameCommon.IntToString; used for output.
        /// </summary>
        public string Maketext_describeCoin(int value, int change)
        {
            string valueStr = GameCommon.IntToString(value);
            string changeStr = GameCommon.IntToString(change);
               
            return string.Format("<color=#85550B>{0}</color><color=#0ACC00>+{1}</color>", valueStr,changeStr);
        }
        /// <summary>
        /// Same layout as Maketext_describeCoin with a dark red current value; used for power.
        /// </summary>
        public string Maketext_describeZhanLi(int value, int change)
        {
            string valueStr = GameCommon.IntToString(value);
            string changeStr = GameCommon.IntToString(change);

            return string.Format("<color=#5C0E09>{0}</color><color=#0ACC00>+{1}</color>", valueStr, changeStr);
        }

        public override void SetImgContent()
        {
        }

        public override void SetTextContent()
        {

        }

        /// <summary>
        /// Looks the main panel controller up once and caches it; the as-cast gives null if the
        /// registered controller has another type.
        /// </summary>
        public UIMainPanelCtrl GetUiMainCtrl()
        {
            if (uiMainPanelCtrl == null)
            {
                uiMainPanelCtrl = ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIMainPanel) as UIMainPanelCtrl;
            }
            return uiMainPanelCtrl;
        }

        /// <summary>
        /// Shrinks the upgrade button to 0.8 while pressed, unless it is not interactable.
        /// </summary>
        public void OnPointerDownDelegate(PointerEventData data)
        {
            if (!panel.btn_zhaoMu.interactable)
            {
                return;
            }
            Vector3 vec = new Vector3(0.8f, 0.8f, 0.8f);
            panel.btn_zhaoMu.transform.localScale = vec;
        }

        /// <summary>
        /// Restores the scale on release, then casts a ray at the release point and runs
        /// OnZhaoMuClick if the upgrade button is among the hits, so dragging off the button before
        /// release cancels this path. It calls OnZhaoMuClick directly, not through the onClick
        /// listener with its coin and legend checks.
        /// </summary>
        public void OnPointerUpDelegate(PointerEventData data)
        {
            if (!panel.btn_zhaoMu.interactable)
            {
                return;
            }
            Vector3 vec = new Vector3(1f, 1f, 1f);
            panel.btn_zhaoMu.transform.localScale = vec;
            List<RaycastResult> raycastResults = new List<RaycastResult>();
            EventSystem.current.RaycastAll(data, raycastResults);//获取射线碰撞物体
            foreach (RaycastResult item in raycastResults)
            {
                if (item.gameObject == panel.btn_zhaoMu.gameObject)
                {
                    OnZhaoMuClick();
                }
            }
        }

        /// <summary>
        /// Adds all button listeners; called once from OnCreat. It also starts the looping arrow
        /// tweens and registers the select button through OpenStrongHold.
        /// </summary>
        public override void SetBtnClick()
        {
            panel.btn_zhaoMu.onClick.AddListener(delegate ()
            {
                // Checked first, so the tip covers both legend and slot purchases.
                if (coinNotEnough)
                {
                    string str = "铜币不足!";
                    GameCommon.ShowTip(new object[] { 0, str }, null);
                    return;
                }
                // With a legend button selected, the upgrade buys that legend's next level and
                // never reaches OnZhaoMuClick.
                if(nowSelectLegendBtn!=null)
                {
                    Post_LegendBuilding_Config config = ManagerBase<XmlManager>.instance.GetConfigData<Post_LegendBuilding_Config>(nowSelectLegendBtn.config.ID + 1);
                    // A null row for ID + 1 means there is no next level; only a log is written.
                    if(config == null)
                    {
                        Debug.Log("沒有下一級:"+ nowSelectLegendBtn.config.ID);
                        return;
                    }
                    // Compares the coin count with the actual price again.
                    if (ManagerBase<PropManager>.instance.GetPropCount(Enum_Prop.Coin) >= config.price)
                    {
                        ManagerBase<PropManager>.instance.Add(Enum_Prop.Coin, -config.price);
                        // Adds the power difference to the role's total. Example: current 40 and
                        // next 55 add 15.
                        role.roleOperateData.AddBuildingsZhanLi(config.zhanli - nowSelectLegendBtn.config.zhanli);
                        // Removes the old ID while config still holds it; after the next line the
                        // old ID is gone from the button.
                        role.strongLegendData.dict_strongLegend[crtBldID.ToString()].listConfig.Remove(nowSelectLegendBtn.config.ID);
                        nowSelectLegendBtn.config = config;
                        nowSelectLegendBtn.level++;
                        nowSelectLegendBtn.RefreshBtnShow();
                        // Redraws the description for the new level and recomputes coinNotEnough
                        // against the row after it.
                        OnClickLegendBtn(nowSelectLegendBtn);
                        role.strongLegendData.dict_strongLegend[crtBldID.ToString()].listConfig.Add(nowSelectLegendBtn.config.ID);
                        // Adds the new ID and sorts the list ascending. RefreshLegendBtns matches
                        // list index i with button i and with arr_legpostLv[i], so this order
                        // decides which slot each ID is shown in.
                        role.strongLegendData.dict_strongLegend[crtBldID.ToString()].listConfig.Sort(delegate (int x, int y) { return x.CompareTo(y); });
                        // Saves the role before the lower panel is redrawn.
                        ManagerBase<RoleManager>.instance.Save();
                        RefreshPanel();
                    }
                    else
                    {
                        string str = "铜币不足!";
                        GameCommon.ShowTip(new object[] { 0, str }, null);
                    }
                    return;
                }
                // Slot mode: OnZhaoMuClick buys the selected slot's next level.
                OnZhaoMuClick();
            });
            panel.btn_Legend.onClick.AddListener(delegate ()
            {
                // Hides the Bottom area before opening the drawing panel for the current building.
                trs.Find("Bottom").gameObject.SetActive(false);
                ManagerBase<UIManager>.instance.OpenUI(ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIDrawingPanel),
                   new object[] { crtBldID }, null, false);

            });
            // Adds the btn_select listener unless FLAG is 1.
            OpenStrongHold();
            panel.btn_return.onClick.AddListener(delegate ()
            {
                // Resets the camera, closes this panel, then rebuilds decorations for hidePostID.
                ManagerBase<GameManager>.instance.ResetCamera();
                ManagerBase<UIManager>.instance.CloseUI(this);
                CreateDecoration(hidePostID);
            });
            
            float defaultx = panel.btn_nextBld.transform.position.x;

            // Bobs the arrow 0.2 world units left and back each second, forever; the start x is
            // the world position when the listener is added.
            panel.btn_nextBld.transform.DOMoveX(defaultx - 0.2f, 1).SetLoops(-1, LoopType.Yoyo);
            panel.btn_nextBld.onClick.AddListener(delegate ()
            {
                        
                // Moves to the next unlocked building, wrapping from the last to the first.
                Dictionary<string, OperateBuildingItem> dictionaries = this.role.roleOperateData.dictBulidingID_Operate;
                // The bounds are the building IDs of the first and last entries in the
                // dictionary's enumeration order.
                KeyValuePair<string, OperateBuildingItem> firstPair = dictionaries.First();
                KeyValuePair<string, OperateBuildingItem> lastPair = dictionaries.Last();
                int startID = firstPair.Value.buildingid;
                int endID =lastPair.Value.buildingid;
                
                var crtID = crtBldID;
                bool searching = true;
                while (searching)
                {
                    // Steps one ID at a time and wraps past endID to startID. Each ID visited must
                    // exist as a string key, or the indexer throws. Example: start 1000, end 1003,
                    // current 1003 next checks 1000. The loop ends at the first unlocked building,
                    // and if the current one is unlocked it is reached again after a full lap.
                    crtID = crtID + 1;
                    if (crtID > endID)
                    {
                        crtID = startID;
                    }
                    if (dictionaries[crtID.ToString()].buildingUnlock)
                    {
                        crtBldID = crtID;
                        searching = false;
                    }
                }
                Debuger.Log(this, Color.magenta, $"+++ 当前选中建筑的ID：{crtBldID}" + $"    time: {Time.time}");
                // A full refresh loads the slots and legends of the new building.
                this.RefreshAllData();
            });
            float defaultPrevX = panel.btn_prevBld.transform.position.x;
            // Mirror of the next arrow: moves 0.2 to the right and back.
            panel.btn_prevBld.transform.DOMoveX(defaultPrevX + 0.2f, 1).SetLoops(-1, LoopType.Yoyo);
            panel.btn_prevBld.onClick.AddListener(delegate ()
            {
                Dictionary<string, OperateBuildingItem> dictionaries = this.role.roleOperateData.dictBulidingID_Operate;
                KeyValuePair<string, OperateBuildingItem> firstPair = dictionaries.First();
                KeyValuePair<string, OperateBuildingItem> lastPair = dictionaries.Last();
                int startID = firstPair.Value.buildingid;
                int endID = lastPair.Value.buildingid;
                var crtid = crtBldID;
                bool searching = true;
                while (searching)
                {
                    // Steps down and wraps below startID to endID, with the same key and
                    // termination rules as the next button.
                    crtid = crtid - 1;
                    if (crtid < startID)
                    {
                        crtid = endID;
                    }
                    if (dictionaries[crtid.ToString()].buildingUnlock)
                    {
                        crtBldID = crtid;
                        searching = false;
                    }
                }
                Debuger.Log(this, Color.magenta, $"+++ 当前选中建筑的ID：{crtBldID}" + $"    time: {Time.time}");
                this.RefreshAllData();
            });
        }
        

        /// <summary>
        /// 招募功能
        /// </summary>
        public void OnZhaoMuClick()
        {
            // Buys one level of the selected slot without checking coin itself; the callers check.
            // Each case finds the current and next rows, raises the level, adds the power and
            // output differences to building and role, takes the next row's price and updates the
            // scene, then the shared tail saves and redraws. Reads the role's saved entry for the
            // building.
            crtBldData = role.roleOperateData.dictBulidingID_Operate[crtBldID.ToString()];
            int postId = (int)selectedType;
            switch (selectedType)
            {
                //敌资
                case Enum_OperateType.DiZi:
                    Debug.Log($"+++ 招募弟子");
                    int diZiCount = crtBldData.buildingDiZi;
                    // Current row building × 10000 + type value + count; the next row is that plus
                    // one.
                    int diZiId = crtBldID * 10000 + postId + diZiCount;
                    Debug.Log($"crtdiziID: {crtBldID}");
                    Post_Config diZiCfg = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(diZiId);
                    int nextDiZiId = diZiId + 1;
                    Debug.Log($"nextdiziID: {nextDiZiId }");
                    Post_Config nextDiZiCfg = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(nextDiZiId);
                    // Raises the disciple count on the building and on the role's total, then
                    // reports one unit of task progress.
                    crtBldData.AddDizi(1);
                    role.roleOperateData.AddDiZi(1);
                    ManagerBase<TaskManager>.instance.AddCurrentTaskProgress(3, 1);
                    // Example: current row power 50 and next row 80 add 30 to the building and to
                    // the role.
                    int changeZhanLi = nextDiZiCfg.zhanli - diZiCfg.zhanli;
                    crtBldData.AddZhanLi(changeZhanLi);
                    role.roleOperateData.AddBuildingsZhanLi(changeZhanLi);
                    int changeEfficiency = nextDiZiCfg.efficiency - diZiCfg.efficiency;
                    crtBldData.AddCapacity(changeEfficiency);
                    // The next row's price is taken by adding its negative to the coin count.
                    int price = nextDiZiCfg.price;
                    ManagerBase<PropManager>.instance.Add(Enum_Prop.Coin, -price);
                    // A disciple model is created for the new level's row.
                    ManagerBase<GameManager>.instance.CreateDisciple(nextDiZiId);
                    break;
                case Enum_OperateType.Truck:
                    Debug.Log($"+++ 升级马车");
                    int truckCount = crtBldData.buildingTruck;
                    int truckID = crtBldID * 10000 + postId + truckCount;
                    Post_Config truckCfg = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(truckID);
                    int nexttruckId = truckID + 1;
                    Post_Config nextTruckCfg = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(nexttruckId);
                    // Raises the truck level and reports task progress.
                    crtBldData.AddTruck(1);
                    ManagerBase<TaskManager>.instance.AddCurrentTaskProgress(4, 1);
                    int truckChangeZhanLi = nextTruckCfg.zhanli - truckCfg.zhanli;
                    crtBldData.AddZhanLi(truckChangeZhanLi);
                    role.roleOperateData.AddBuildingsZhanLi(truckChangeZhanLi);
                    int truckChangeEfficiency = nextTruckCfg.efficiency - truckCfg.efficiency;
                    crtBldData.AddCapacity(truckChangeEfficiency);
                    int truckPrice = nextTruckCfg.price;
                    ManagerBase<PropManager>.instance.Add(Enum_Prop.Coin, -truckPrice);
                    // The first purchase creates the carriage from the level-0 row; later ones
                    // switch it to the next row.
                    if (truckCount == 0)
                    {
                        ManagerBase<GameManager>.instance.CreateCarriage(truckID);
                    }
                    else
                    {
                        ManagerBase<GameManager>.instance.ChangeCarriage(nexttruckId);
                    }
                    break;
                case Enum_OperateType.YunHuo:
                    Debug.Log($"+++ 升级货物");
                    // YunHuo raises its level, updates totals and coin, then shows decorations for
                    // the new level.
                    int yunHuoCount = crtBldData.buildingYunHuo;
                    int yunHuoID = crtBldID * 10000 + postId + yunHuoCount;
                    Post_Config yunHuoCfg = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(yunHuoID);
                    int nextyunHuoId = yunHuoID + 1;
                    Post_Config nextYunHuoCfg = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(nextyunHuoId);
                    crtBldData.AddYunHuo(1);
                    ManagerBase<TaskManager>.instance.AddCurrentTaskProgress(5, 1);
                    int yunHuoChangeZhanLi = nextYunHuoCfg.zhanli - yunHuoCfg.zhanli;
                    crtBldData.AddZhanLi(yunHuoChangeZhanLi);
                    role.roleOperateData.AddBuildingsZhanLi(yunHuoChangeZhanLi);
                    int yunHuoChangeEfficiency = nextYunHuoCfg.efficiency - yunHuoCfg.efficiency;
                    crtBldData.AddCapacity(yunHuoChangeEfficiency);
                    int yunHuoPrice = nextYunHuoCfg.price;
                    ManagerBase<PropManager>.instance.Add(Enum_Prop.Coin, -yunHuoPrice);
                    // The count is read again after AddYunHuo, so the decoration ID matches the
                    // level the building now stores.
                    int yunhuoVisual = crtBldData.buildingYunHuo;
                    int yunhuoVis = crtBldID * 10000 + (int)Enum_OperateType.YunHuo + yunhuoVisual;
                    CreateDecoration(yunhuoVis);
                    break;
                case Enum_OperateType.FangZi:
                    Debug.Log($"+++ 升级建筑");
                    int roomCount = crtBldData.buildingLv;
                    int roomID = crtBldID * 10000 + postId + roomCount;
                    Post_Config roomCfg = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(roomID);
                    int nextroomId = roomID + 1;
                    Post_Config nextroomCfg = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(nextroomId);
                    // The house level is raised through GameManager.UpStronghold rather than a
                    // local add like the other slots.
                    ManagerBase<GameManager>.instance.UpStronghold(crtBldID);
                    ManagerBase<TaskManager>.instance.AddCurrentTaskProgress(6, 1);
                    int roomChangeZhanLi = nextroomCfg.zhanli - roomCfg.zhanli;
                    crtBldData.AddZhanLi(roomChangeZhanLi);
                    role.roleOperateData.AddBuildingsZhanLi(roomChangeZhanLi);
                    int roomChangeEfficiency = nextroomCfg.efficiency - roomCfg.efficiency;
                    crtBldData.AddCapacity(roomChangeEfficiency);
                    int roomPrice = nextroomCfg.price;
                    ManagerBase<PropManager>.instance.Add(Enum_Prop.Coin, -roomPrice);

                    // Builds the new level's decorations and releases the previous level's entity.
                    CreateDecoration(nextroomId);
                    break;
                case Enum_OperateType.XiaKe:
                    Debug.Log($"+++ 点击招募按钮，侠客入驻...打开侠客入驻界面 {uiName}");
                    // Hero stationing opens its own panel here; no level, power or coin changes,
                    // but the shared save and redraw below still run.
                    KillerListController.instance.OpenXiaKeEnterPanel(crtBldID);
                    break;
                    case Enum_OperateType.LuHuo:
                    Debug.Log($"+++ 升级香炉");
                    int luhuoCount = crtBldData.buildingLuHuo;
                    int luhuoID = crtBldID * 10000 + postId + luhuoCount;
                    Post_Config luhuoCfg = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(luhuoID);
                    int nextluhuoId = luhuoID + 1;
                    Post_Config nextluhuoCfg = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(nextluhuoId);
                    // LuHuo raises its level, updates totals and coin, then decorations.
                    crtBldData.AddLuHuo(1);
                    ManagerBase<TaskManager>.instance.AddCurrentTaskProgress(7, 1);
                    int luhuoChangeZhanLi = nextluhuoCfg.zhanli - luhuoCfg.zhanli;
                    crtBldData.AddZhanLi(luhuoChangeZhanLi);
                    role.roleOperateData.AddBuildingsZhanLi(luhuoChangeZhanLi);
                    int luhuoChangeEfficiency = nextluhuoCfg.efficiency - luhuoCfg.efficiency;
                    crtBldData.AddCapacity(luhuoChangeEfficiency);
                    int luhuoPrice = nextluhuoCfg.price;
                    ManagerBase<PropManager>.instance.Add(Enum_Prop.Coin, -luhuoPrice);
                    CreateDecoration(nextluhuoId);
                    // Also refreshes the circulation bar with the new LuHuo level; JiuGang, LuoGu
                    // and TieZhan do the same.
                    ManagerBase<CirculationLoadingGreenBarManager>.instance.RefreshUIOperateBtn(crtBldData.buildingid, (int)Enum_OperateType.LuHuo, crtBldData.buildingLuHuo);
                    break;
                    case Enum_OperateType.YaoCai:
                    Debug.Log($"+++ 升级药材");
                    int yaocaiCount = crtBldData.buildingYaoCai;
                    int yaocaiID = crtBldID * 10000 + postId + yaocaiCount;
                    Post_Config yaocaiCfg = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(yaocaiID);
                    int nextyaocaiId = yaocaiID + 1;
                    Post_Config nextyaocaiCfg = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(nextyaocaiId);
                    // YaoCai reports no task progress, unlike the first five slot types.
                    crtBldData.AddYaoCai(1);
                    int yaocaiChangeZhanLi = nextyaocaiCfg.zhanli - yaocaiCfg.zhanli;
                    crtBldData.AddZhanLi(yaocaiChangeZhanLi);
                    role.roleOperateData.AddBuildingsZhanLi(yaocaiChangeZhanLi);
                    int yaocaiChangeEfficiency = nextyaocaiCfg.efficiency - yaocaiCfg.efficiency;
                    crtBldData.AddCapacity(yaocaiChangeEfficiency);
                    int yaocaiPrice = nextyaocaiCfg.price;
                    ManagerBase<PropManager>.instance.Add(Enum_Prop.Coin, -yaocaiPrice);
                    CreateDecoration(nextyaocaiId);
                    break;
                case Enum_OperateType.JiuGang:
                    Debug.Log($"+++ 升级酒缸");
                    int jiugangCount = crtBldData.buildingJiuGang;
                    int jiugangID = crtBldID * 10000 + postId + jiugangCount;
                    Post_Config jiugangCfg = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(jiugangID);
                    int nextjiugangId = jiugangID + 1;
                    Post_Config nextjiugangCfg = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(nextjiugangId);
                    // JiuGang raises its level, then updates totals, coin, decorations and the
                    // bar.
                    crtBldData.AddJiuGang(1);
                    int jiugangChangeZhanLi = nextjiugangCfg.zhanli - jiugangCfg.zhanli;
                    crtBldData.AddZhanLi(jiugangChangeZhanLi);
                    role.roleOperateData.AddBuildingsZhanLi(jiugangChangeZhanLi);
                    int jiugangChangeEfficiency = nextjiugangCfg.efficiency - jiugangCfg.efficiency;
                    crtBldData.AddCapacity(jiugangChangeEfficiency);
                    int jiugangPrice = nextjiugangCfg.price;
                    ManagerBase<PropManager>.instance.Add(Enum_Prop.Coin, -jiugangPrice);
                    CreateDecoration(nextjiugangId);
                    ManagerBase<CirculationLoadingGreenBarManager>.instance.RefreshUIOperateBtn(crtBldData.buildingid, (int)Enum_OperateType.JiuGang, crtBldData.buildingJiuGang);
                    break;
                    case Enum_OperateType.GuWu:
                    Debug.Log($"+++ 升级谷物");
                    int guwuCount = crtBldData.buildingGuWu;
                    int guwuID = crtBldID * 10000 + postId + guwuCount;
                    Post_Config guwuCfg = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(guwuID);
                    int nextguwuId = guwuID + 1;
                    Post_Config nextguwuCfg = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(nextguwuId);
                    // GuWu raises its level, then totals, coin and decorations.
                    crtBldData.AddGuWu(1);
                    int guwuChangeZhanLi = nextguwuCfg.zhanli - guwuCfg.zhanli;
                    crtBldData.AddZhanLi(guwuChangeZhanLi);
                    role.roleOperateData.AddBuildingsZhanLi(guwuChangeZhanLi);
                    int guwuChangeEfficiency = nextguwuCfg.efficiency - guwuCfg.efficiency;
                    crtBldData.AddCapacity(guwuChangeEfficiency);
                    int guwuPrice = nextguwuCfg.price;
                    ManagerBase<PropManager>.instance.Add(Enum_Prop.Coin, -guwuPrice);
                    CreateDecoration(nextguwuId);
                    break;
                    case Enum_OperateType.LuoGu:
                    Debug.Log($"+++ 升级锣鼓");
                    int luoguCount = crtBldData.buildingLuoGu;
                    int luoguID = crtBldID * 10000 + postId + luoguCount;
                    Post_Config luoguCfg = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(luoguID);
                    int nextluoguId = luoguID + 1;
                    Post_Config nextluoguCfg = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(nextluoguId);
                    // LuoGu raises its level, then totals, coin, decorations and the bar.
                    crtBldData.AddLuoGu(1);
                    int luoguChangeZhanLi = nextluoguCfg.zhanli - luoguCfg.zhanli;
                    crtBldData.AddZhanLi(luoguChangeZhanLi);
                    role.roleOperateData.AddBuildingsZhanLi(luoguChangeZhanLi);
                    int luoguChangeEfficiency = nextluoguCfg.efficiency - luoguCfg.efficiency;
                    crtBldData.AddCapacity(luoguChangeEfficiency);
                    int luoguPrice = nextluoguCfg.price;
                    ManagerBase<PropManager>.instance.Add(Enum_Prop.Coin, -luoguPrice);
                    CreateDecoration(nextluoguId);
                    ManagerBase<CirculationLoadingGreenBarManager>.instance.RefreshUIOperateBtn(crtBldData.buildingid, (int)Enum_OperateType.LuoGu, crtBldData.buildingLuoGu);
                    break;
                    case Enum_OperateType.WuQiJia:
                    Debug.Log($"+++ 升级武器架");
                    int wuqijiaCount = crtBldData.buildingWuQiJia;
                    int wuqijiaID = crtBldID * 10000 + postId + wuqijiaCount;
                    Post_Config wuqijiaCfg = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(wuqijiaID);
                    int nextwuqijiaId = wuqijiaID + 1;
                    Post_Config nextwuqijiaCfg = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(nextwuqijiaId);
                    // WuQiJia raises its level, then totals, coin and decorations.
                    crtBldData.AddWuQiJia(1);
                    int wuqijiaChangeZhanLi = nextwuqijiaCfg.zhanli - wuqijiaCfg.zhanli;
                    crtBldData.AddZhanLi(wuqijiaChangeZhanLi);
                    role.roleOperateData.AddBuildingsZhanLi(wuqijiaChangeZhanLi);
                    int wuqijiaChangeEfficiency = nextwuqijiaCfg.efficiency - wuqijiaCfg.efficiency;
                    crtBldData.AddCapacity(wuqijiaChangeEfficiency);
                    int wuqijiaPrice = nextwuqijiaCfg.price;
                    ManagerBase<PropManager>.instance.Add(Enum_Prop.Coin, -wuqijiaPrice);
                    CreateDecoration(nextwuqijiaId);
                    break;
                    case Enum_OperateType.KuangShi:
                    Debug.Log($"+++ 升级矿石");
                    int kuangshiCount = crtBldData.buildingKuangShi;
                    int kuangshiID = crtBldID * 10000 + postId + kuangshiCount;
                    Post_Config kuangshiCfg = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(kuangshiID);
                    int nextkuangshiId = kuangshiID + 1;
                    Post_Config nextkuangshiCfg = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(nextkuangshiId);
                    // KuangShi raises its level, then totals, coin and decorations.
                    crtBldData.AddKuangShi(1);
                    int kuangshiChangeZhanLi = nextkuangshiCfg.zhanli - kuangshiCfg.zhanli;
                    crtBldData.AddZhanLi(kuangshiChangeZhanLi);
                    role.roleOperateData.AddBuildingsZhanLi(kuangshiChangeZhanLi);
                    int kuangshiChangeEfficiency = nextkuangshiCfg.efficiency - kuangshiCfg.efficiency;
                    crtBldData.AddCapacity(kuangshiChangeEfficiency);
                    int kuangshiPrice = nextkuangshiCfg.price;
                    ManagerBase<PropManager>.instance.Add(Enum_Prop.Coin, -kuangshiPrice);
                    CreateDecoration(nextkuangshiId);
                    break;
                case Enum_OperateType.TieZhan:
                    Debug.Log($"+++ 升级铁砧");
                    int tiezhanCount = crtBldData.buildingTieZhan;
                    int tiezhanID = crtBldID * 10000 + postId + tiezhanCount;
                    Post_Config tiezhanCfg = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(tiezhanID);
                    int nexttiezhanId = tiezhanID + 1;
                    Post_Config nexttiezhanCfg = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(nexttiezhanId);
                    // TieZhan raises its level, then totals, coin, decorations and the bar.
                    crtBldData.AddTieZhan(1);
                    int tiezhanChangeZhanLi = nexttiezhanCfg.zhanli - tiezhanCfg.zhanli;
                    crtBldData.AddZhanLi(tiezhanChangeZhanLi);
                    role.roleOperateData.AddBuildingsZhanLi(tiezhanChangeZhanLi);
                    int tiezhanChangeEfficiency = nexttiezhanCfg.efficiency - tiezhanCfg.efficiency;
                    crtBldData.AddCapacity(tiezhanChangeEfficiency);
                    int tiezhanPrice = nexttiezhanCfg.price;
                    ManagerBase<PropManager>.instance.Add(Enum_Prop.Coin, -tiezhanPrice);
                    CreateDecoration(nexttiezhanId);
                    ManagerBase<CirculationLoadingGreenBarManager>.instance.RefreshUIOperateBtn(crtBldData.buildingid, (int)Enum_OperateType.TieZhan, crtBldData.buildingTieZhan);
                    break;
                default:
                    break;
            }
            // Saves first, then redraws the lower panel, then re-runs OnClickItem with isZhaomu
            // true so the description and coinNotEnough move to the next level without moving the
            // house camera.
            ManagerBase<RoleManager>.instance.Save();
            RefreshPanel();
            OnClickItem(selectedItem, true);
        }

        /// <summary>
        /// Replaces the decorations of the previous level with those of postid.
        /// </summary>
        private void CreateDecoration(int postid)
        {
            // 0 means there is nothing to build.
            if (postid == 0)
                return;
            Post_Config cfg = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(postid);
            if (cfg != null && !cfg.decorateId.Equals("0"))
            {
                // Releases the entity keyed by the previous row ID, then creates each listed
                // decoration keyed by postid so the next upgrade can release it. Example: postid
                // 10010303 releases "10010302".
                EntityFactory.ReleaseEntity((postid - 1).ToString());
                string[] ids = cfg.decorateId.Split(',');
                for (int i = 0; i < ids.Length; i++)
                {
                    ManagerBase<GameManager>.instance.CreateDecoration(int.Parse(ids[i]), postid.ToString());
                }
            }
        }

        /// <summary>
        /// Previews the decorations of postid only when lv is 0 or less; any positive level returns
        /// at once.
        /// </summary>
        private void CreateAlphaDecoration(int postid,int lv)
        {
            if (lv > 0)
            {
                return;
            }
            Post_Config cfg = ManagerBase<XmlManager>.instance.GetConfigData<Post_Config>(postid);
            if (cfg != null && !cfg.decorateId.Equals("0"))
            {
                // Releases the previous row's entity before previewing, as CreateDecoration does.
                EntityFactory.ReleaseEntity((postid - 1).ToString());
                string[] ids = cfg.decorateId.Split(',');
                for (int i = 0; i < ids.Length; i++)
                {
                    ManagerBase<GameManager>.instance.CreateAlphaDecoration(int.Parse(ids[i]));
                }
            }
        }

        /// <summary>
        /// Receives the open arguments: objs[0] the building ID as a string, and an optional
        /// objs[1] slot type.
        /// </summary>
        public override void SetInfo(object[] objs = null, Action<object[]> callBack = null)
        {
            base.SetInfo(objs,callBack);
            // With no arguments the building falls back to ID 1000 and selectedType is left
            // unchanged.
            if (objs.Length == 0)
            {
                Debug.LogError("+++ objs.Length == 0");
                crtBldID = 1000;
                return;
            }
            // objs[0] must be a string holding an integer.
            crtBldID = (objs[0] as string).ToInt32();
            if (objs.Length == 2)
            {
                // A second argument that is not an Enum_OperateType selects DiZi.
                selectedType = objs[1] is Enum_OperateType ? (Enum_OperateType)objs[1] : Enum_OperateType.DiZi;
                Debug.Log("+++ SetInfo selectedType : " + selectedType);
            }

        }
        /// <summary>
        /// Hides the frame, the hint text and the legend button.
        /// </summary>
        public void HideBottomUI()
        {
            panel.img_frame.gameObject.SetActive(false);
            panel.text_write.gameObject.SetActive(false);
            panel.btn_Legend.gameObject.SetActive(false);
        }
        #region 相应图纸功能
        /// <summary>
        /// Switches the lower area to the legend view: btn_select for function-1 buildings, the max
        /// image for others, the legend coin widgets shown, the upgrade button hidden.
        /// </summary>
        public void TextView()
        {
            Stronghold_Config focusBuilding = ManagerBase<XmlManager>.instance.GetConfigData<Stronghold_Config>(crtBldID);
            panel.btn_Legend.gameObject.SetActive(false);
            if (focusBuilding.function == 1)
            {
                panel.btn_select.gameObject.SetActive(true);
            }
            else
            {
                panel.btn_select.gameObject.SetActive(false);
                panel.img_zhaoMuMaxLv.gameObject.SetActive(true);
            }
            panel.img_legendCoin.gameObject.SetActive(true);
            panel.text_legendCoin.gameObject.SetActive(true);
            panel.btn_zhaoMu.gameObject.SetActive(false);
        }
        /// <summary>
        /// Hides all three purchase and legend buttons.
        /// </summary>
        public void legendSetActive()
        {
            panel.btn_legend.gameObject.SetActive(false);
            panel.btn_zhaoMu.gameObject.SetActive(false);
            panel.btn_Legend.gameObject.SetActive(false);
        }
        /// <summary>
        /// Marks the current building so OnClickItem no longer shows btn_Legend for it; adding the
        /// same ID again has no further effect on that check.
        /// </summary>
        public void UpdateSwitch()
        {
            crtBtnSelect.Add(crtBldID);
        }
        #endregion



        /// <summary>
        /// Adds the btn_select listener unless FLAG is 1. The listener darkens the mask and opens
        /// the legend choice panel, passing this controller.
        /// </summary>
        public void OpenStrongHold()
        {
            if (FLAG == 1)
                return;
            panel.btn_select.onClick.AddListener(delegate ()
            {
                UIMaskPanelCtrl maskCtrl = ManagerBase<CtrlManager>.instance.dict_ctrl[Enum_ui.UIMaskPanel] as UIMaskPanelCtrl;
                maskCtrl?.SetMaskColor(Color.black);
                ManagerBase<UIManager>.instance.OpenUI(ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIStrongLegendPanel),
                   new object[] { this }, null, false);

            });
        }
        private static UIOperatePanelCtrl _Instance;
        public static UIOperatePanelCtrl Instance;

        bool isClickOne = false;
        public Sprite sprite = null;

        private static int flagN;
        private static int flag;
        private static int FLAG;
    }
}
