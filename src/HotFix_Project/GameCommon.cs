/*
 * Shared static helpers that other UI and game code call for common chores, with most state read
 * from PlayerPrefs or from the manager singletons reached through ManagerBase. One grey material
 * is created lazily and shared by every image that gets greyed. The language setting in
 * PlayerPrefs decides which atlas name is returned, and the two refresh methods push text and
 * images back into every tracked panel. Scroll-list setup first sizes the grid content for the
 * full item count, then creates only enough cells to cover the viewport and hands them to a
 * ToolLoopScroll that recycles them.
 */
using ILRuntime.Runtime;
using DG.Tweening;
using DG.Tweening.Core;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using ILRuntime.Runtime.Enviorment;

namespace HotFix_Project
{
    public class GameCommon
    {
        /// <summary>
        /// Built on first use by GetGrayMat and then shared by every greyed Image and RawImage, so
        /// all of them use this one material instance.
        /// </summary>
        private static Material grayMat = null;

        public static void Destroy(GameObject go)
        {
            Debug.Log("AAA");
        }
        public static void ShowTip(object[] objs = null, Action<object[]> callBack = null)
        {
            ManagerBase<UIManager>.instance.OpenUI(ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UITipPanel), objs, callBack);
        }
        #region 变灰
        /// <summary>
        /// Creates the material only once and caches it. If the shader cannot be found it returns
        /// null without caching, so the next call looks the shader up again.
        /// </summary>
        static Material GetGrayMat()
        {
            if(grayMat == null)
            {
                Shader grayShader = Shader.Find("Custom/Grey");
                if(grayShader == null)
                {
                    Debug.Log("null");
                    return null;
                }
                grayMat = new Material(grayShader);
            }
            return grayMat;
        }
        /// <summary>
        /// SetMaterialDirty makes the UI graphic rebuild its material now, so the grey shows
        /// without waiting for some other change.
        /// </summary>
        public static void SetImgGrey(Image img)
        {
            img.material = GetGrayMat();
            img.SetMaterialDirty();
        }
        /// <summary>
        /// Setting the material to null makes the Image fall back to its default UI material, which
        /// undoes SetImgGrey.
        /// </summary>
        public static void RecoveryImg(Image img)
        {
            img.material = null;
        }
        public static void SetRImgGrey(RawImage rImg)
        {
            rImg.material = GetGrayMat();
            rImg.SetMaterialDirty();
        }
        public static void RecoveryImg(RawImage rImg)
        {
            rImg.material = null;
        }
        #endregion
        #region 语言
        public static string GetLanguageWithID(int _id)
        {
            string language = Enum_playerPrefs.language.ToString();
            if(PlayerPrefs.HasKey(language))
            {
                int _language = PlayerPrefs.GetInt(language);
                if(_language == 0)//中文
                {
                    return ManagerBase<XmlManager>.instance.GetConfigData<String_cn_Config>(_id).text;
                }
                else
                {
                    return ManagerBase<XmlManager>.instance.GetConfigData<String_cn_Config>(_id).text;
                }
            }
            else
            {
                return ManagerBase<XmlManager>.instance.GetConfigData<String_cn_Config>(_id).text;
            }
        }
        /// <summary>
        /// 根据语言设置图集
        /// </summary>
        /// <returns></returns>
        public static string GetAltasWithLanguage()
        {
            if(PlayerPrefs.HasKey(Enum_playerPrefs.language.ToString()))
            {
                if(PlayerPrefs.GetInt(Enum_playerPrefs.language.ToString())==0)
                {
                    return "altas_languagecn";
                }
                else if(PlayerPrefs.GetInt(Enum_playerPrefs.language.ToString())==1)
                {
                    return "altas_languageen";
                }
                else
                {
                    return "altas_languagecn";
                }
            }
            else
            {
                return "altas_languagecn";
            }
        }
        /// <summary>
        /// Walks every panel the UIManager tracks and skips entries whose GameObject is null.
        /// GetComponentsInChildren without includeInactive returns only active children, so text on
        /// hidden objects is not refreshed here.
        /// </summary>
        public static void RefreshAllUIPanelText()
        {
            GameObject panel = null;
            foreach (var item in ManagerBase<UIManager>.instance.allUI)
            {
                panel = item.Value.go;
                if(panel!=null)
                {
                    TextLanguage[] texts = panel.GetComponentsInChildren<TextLanguage>();
                    foreach (var text in texts)
                    {
                        text.SetInfo(text.id);
                    }
                }
            }
        }
        /// <summary>
        /// Works the same way as the text refresh but for ImageLanguage components, reapplying each
        /// one's stored image name so sprites follow the current language.
        /// </summary>
        public static void RefreshAllUIPanelImg()
        {
            GameObject panel = null;
            foreach (var item in ManagerBase<UIManager>.instance.allUI)
            {
                panel = item.Value.go;
                if(panel!=null)
                {
                    ImageLanguage[] imgs = panel.GetComponentsInChildren<ImageLanguage>();
                    foreach (var img in imgs)
                    {
                        img.SetInfo(img.imgName);
                    }
                }
            }
        }
        #endregion
        #region NowLockLevel
        /// <summary>
        /// Returns 1 when nothing has been saved yet, so a fresh install starts at level 1.
        /// </summary>
        public static int GetNowLockLevel()
        {
            if(PlayerPrefs.HasKey(Enum_playerPrefs.lockLevel.ToString()))
            {
                return PlayerPrefs.GetInt(Enum_playerPrefs.lockLevel.ToString());
            }
            else
            {
                return 1;
            }
        }
        #endregion
        #region NowChooseLevel
        /// <summary>
        /// Also returns 1 when no choice has been saved.
        /// </summary>
        public static int GetNowChooseLevel()
        {
            if(PlayerPrefs.HasKey(Enum_playerPrefs.chooseLevel.ToString()))
            {
                return PlayerPrefs.GetInt(Enum_playerPrefs.chooseLevel.ToString());
            }
            else
            {
                return 1;
            }
        }
        #endregion
        /// <summary>
        /// Does nothing when the building ID is not in the role's operate dictionary. Unlocked
        /// buildings open the operate panel with the ID as a string. Locked ones open a panel
        /// chosen by attack type and pass the ID parsed to an int, so a non-numeric ID throws here.
        /// </summary>
        public static void CheckAndOpenUIOperatePanel(string buildID)
        {
            if(ManagerBase<RoleManager>.instance.role.roleOperateData.dictBulidingID_Operate.ContainsKey(buildID))
            {
                if(ManagerBase<RoleManager>.instance.role.roleOperateData.dictBulidingID_Operate[buildID].buildingUnlock)
                {
                    //打开建筑详情面板
                    ManagerBase<UIManager>.instance.OpenUI(ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIOperatePanel), new object[]{buildID});
                }
                else
                {
                    // Only types 0 and 1 open a panel; any other attack type leaves the UI
                    // unchanged.
                    switch (ManagerBase<StrongholdManager>.instance.GetBuildingAtkType(int.Parse(buildID)))
                    {
                        case 0:
                            ManagerBase<UIManager>.instance.OpenUI(ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIWatchPanel),new object[]{int.Parse(buildID)});
                            break;
                        case 1:
                            ManagerBase<UIManager>.instance.OpenUI(ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIContinuousBattlePanel),new object[]{int.Parse(buildID)});
                            //打开建筑详情中连续攻击副本的面板，默认是通关界面的样子
                            break;
                    }
                }
            }
        }
        #region 判断建筑内是否有此岗位
        /// <summary>
        /// 是否包含职位
        /// </summary>
        /// <param name="postMaxLV">岗位当前等级</param>
        /// <param name="bldID">建筑ID</param>
        /// <param name="postID">岗位ID</param>
        /// <returns></returns>
        public static bool BuildingHavePost(out int postMaxLV, int bldID, int postID)
        {
            // Stays 0 when the post is not found, so callers always get a defined value.
            postMaxLV = 0;
            Stronghold_Config stronghold_ = ManagerBase<XmlManager>.instance.GetConfigData<Stronghold_Config>(bldID);
            string _postIDs = stronghold_.postType;
            string _postLVs = stronghold_.postLv;

            // postType and postLv are read as parallel comma lists, where the level at index i
            // belongs to the post at index i. For example, postType "3,5" with postLv "2,4" and
            // postID 5 gives postMaxLV 4 and returns true.
            string[] _posts = _postIDs.Split(',');
            string[] _postLv = _postLVs.Split(',');

            for (int i = 0; i < _posts.Length; i++)
            {
                if (_posts[i].ToInt32() == postID)
                {
                    postMaxLV = _postLv[i].ToInt32();
                    return true;
                }
            }

            return false;
        }
        #endregion
        #region 循环滚动列表
        /// <summary>
        /// 创建循环滚动列表
        /// 该列表默认ScrollRect.Content使用垂直布局组，且Content必须是anchor中心的点，且Content的父节点也要有RectTransform组件且SetInfo()四个参数设置——同单列布局，垂直滚动循环滚动布局
        /// </summary>
        /// <param name="_tempGo"></param>
        /// <param name="_scrollRect"></param>
        /// <param name="_gridLayoutGroup"></param>
        /// <param name="_itemCount"></param>
        public static List<T> SetScrollLoop<T>(GameObject _tempGo, ScrollRect _scrollRect, GridLayoutGroup _gridLayoutGroup, int _itemCount) where T : ItemBase, new()
        {
            // The content is sized for the full item count, so the scrollbar spans every item even
            // though far fewer cells are created.
            SetGridLayoutGroupSizeDelta(_gridLayoutGroup, _itemCount);
            float _contentWidth = _scrollRect.rectTransform().rect.width;
            float _contentHeight = _scrollRect.rectTransform().rect.height;
            // Counts how many rows fit in the scroll view's height, rounding up. For example, a
            // height of 500 with cell height 100 and spacing 20 gives ceil(500/120) = 5.
            int _rowCount = Mathf.CeilToInt(_contentHeight / (_gridLayoutGroup.cellSize.y + _gridLayoutGroup.spacing.y));
            // One extra row is added so a partly visible row at each edge is still covered while
            // scrolling. With 5 rows and constraintCount 2, that makes (5+1)*2 = 12 cells.
            int createItemNum = (_rowCount + 1) * _gridLayoutGroup.constraintCount;
            List<ItemBase> _cells = new List<ItemBase>();
            GameObject _instanceGo = null;
            T _cell = null;
            for (int i = 0; i < createItemNum; i++)
            {
                // Existing children of the grid are reused first, and only the shortfall is
                // instantiated from the template.
                if (i >= _gridLayoutGroup.transform.childCount)
                {
                    _instanceGo = GameObject.Instantiate(_tempGo);
                    _instanceGo.transform.Identity(_gridLayoutGroup.transform);
                    _instanceGo.name = i.ToString();
                }
                else
                {
                    _instanceGo = _gridLayoutGroup.transform.GetChild(i).gameObject;
                }
                _cell = new T();
                _cell.trs = _instanceGo.transform;
                _cell.Init();
                // The starting index equals the cell's slot, and ToolLoopScroll later reassigns
                // indexes as cells are recycled.
                _cell.ChangeIndexID(i);//IndexID 物品真正的下标index
                _cells.Add(_cell);
            }
            //开启循环列表
            ToolLoopScroll toolLoopScroll = _scrollRect.gameObject.AddComponent<ToolLoopScroll>();
            if(createItemNum < _itemCount)
            {
                toolLoopScroll.SetInfo(_cells, _scrollRect, _gridLayoutGroup, _itemCount, true, createItemNum, _rowCount+1);//以最多可见一行，创建列数+1
            }
            else
            {
                toolLoopScroll.SetInfo(_cells, _scrollRect, _gridLayoutGroup, _itemCount, true, createItemNum, _rowCount+1);
            }
            // The cells were created as T, so the cast back to T always succeeds.
            return _cells.Cast<T>().ToList();
        }

        /// <summary>
        /// 根据列表条目数，
        /// 测试：逻辑ok
        /// </summary>
        /// <param name="_gridLayoutGroup"></param>
        /// <param name="_itemCount">条目数量</param>
        public static void SetGridLayoutGroupSizeDelta(GridLayoutGroup _gridLayoutGroup, int _itemCount)
        {
            int _lineCount = 0;
            int _spacingCount = 0;
            // With constraintCount 3, 6 items give 2 lines and 1 gap, while 7 items give ceil(7/3)
            // = 3 lines and floor(7/3) = 2 gaps. In both branches there is one fewer gap than
            // lines.
            if (_itemCount % _gridLayoutGroup.constraintCount == 0)
            {
                _lineCount = _itemCount / _gridLayoutGroup.constraintCount;
                _spacingCount = _lineCount - 1;
            }
            else
            {
                _lineCount = Mathf.CeilToInt((float)_itemCount / (float)_gridLayoutGroup.constraintCount);
                _spacingCount = Mathf.FloorToInt((float)_itemCount / (float)_gridLayoutGroup.constraintCount);
            }
            // The height is vertical padding plus gaps plus rows. Only the height of sizeDelta
            // changes; the width is kept as it was.
            float h = _gridLayoutGroup.padding.top + _gridLayoutGroup.padding.bottom + (_spacingCount * _gridLayoutGroup.spacing.y) + (_lineCount * _gridLayoutGroup.cellSize.y);
            _gridLayoutGroup.rectTransform().sizeDelta = new Vector2(_gridLayoutGroup.rectTransform().sizeDelta.x, h);
        }
        #endregion
        #region 数字转换规则
        /// <summary>
        /// 十万以内不变，十万及以上转成小数点后保留一位的万表示
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public static string IntToString(int number)
        {
            string str = "";
            // Zero and negative numbers both show as "0".
            if(number <= 0)
            {
                str = "0";
            }
            else if(number < 100000)
            {
                str = number.ToString();
            }
            else
            {
                // For example, 123456 becomes 12.3456 and then "12.3万", and 125000 becomes
                // "12.5万". AwayFromZero makes a value like 12.35 round up to 12.4.
                str = Math.Round(Convert.ToDecimal(number / 10000.0), 1, MidpointRounding.AwayFromZero).ToString() + "万";
            }
            return str;
        }
        #endregion
        #region 获取建筑效率的次数
        public static void ConsumptionCoin(int _buildingID)
        {
            // The second comma-separated field of attackRequire is taken as the coin cost. Adding
            // it as a negative amount takes it off the player's coins.
            int consumptionCoinNum = ManagerBase<XmlManager>.instance.GetConfigData<Stronghold_Config>(_buildingID).attackRequire.Split(',')[1].ToInt32();
            ManagerBase<PropManager>.instance.Add(Enum_Prop.Coin, -consumptionCoinNum);
        }
        /// <summary>
        /// Sums the capacity output of every unlocked building. The power value that comes out
        /// alongside it is not added to the total.
        /// </summary>
        public static int GetAllPower()
        {
            int _allPowerTemp = 0;
            foreach (var item in ManagerBase<StrongholdManager>.instance.GetBuildingData())
            {
                if(item.Value.buildingUnlock)
                {
                    int _tempCapacity;
                    int _tempPower;
                    item.Value.ComputeBuildingCapacityAndZhanLi(out _tempCapacity,out _tempPower);
                    Debug.Log("GetAllPower: "+item.Key+":" + _tempCapacity);
                    _allPowerTemp += _tempCapacity;
                }
            }
            return _allPowerTemp;
        }
        #endregion
        #region 比较日期
        /// <summary>
        /// Returns a negative number, zero or a positive number as the first date is earlier than,
        /// equal to or later than the second. Convert.ToDateTime throws a FormatException on a
        /// string it cannot parse.
        /// </summary>
        public static int CompareDate(string dateStr1, string dateStr2)
        {
            var date1 = Convert.ToDateTime(dateStr1);
            var date2 = Convert.ToDateTime(dateStr2);
            return DateTime.Compare(date1, date2);
        }
        #endregion
    }
}
