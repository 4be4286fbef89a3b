/*
 * Tracks every panel controller by name and decides which one is current, how panels stack and
 * which canvas order each gets. OpenUI and ForwardUI record the previous current panel as the new
 * one's backUI, open the new one and make it current. ForwardUI also closes the old panel when
 * both share a panel type. CloseUI and BackUI follow backUI to restore an earlier panel, and
 * SetDepthUI then reorders canvases, places the shared mask and may close the loading panel.
 * Controllers whose go is still null go through their own Init instead.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using HotFix_Project;
using System;
using ILRuntimeDemo.Hotfix.Factory;

/// <summary>
/// UI管理
/// </summary>
namespace HotFix_Project
{
    public class UIManager : ManagerBase<UIManager>
    {
        /// <summary> UI的父节点物体 </summary>
        private Transform _uiParent;
        /// <summary>
        /// Bundle paths that ClearAllUI spares. Panels are compared as
        /// "assets/hotupdateresources/prefab/uipanel/&lt;object name&gt;.ab".
        /// </summary>
        public List<string> exceptList;
        /// <summary>
        /// SetDepthUI looks up UIParent children here by object name, so only panels whose object
        /// name equals their key get a canvas order.
        /// </summary>
        public Dictionary<string, CtrlBase> allUI; // 所有UI
        /// <summary>
        /// Scratch reference reused by SetDepthUI and BackUI.
        /// </summary>
        public CtrlBase tempUI;
        public CtrlBase currentUI;
        public Transform tempTrs;
        private Camera _cam2D;
        /// <summary>
        /// Cleared on entering the main scene so that SetDepthUI leaves the loading panel open.
        /// Within this class nothing sets it back to true.
        /// </summary>
        private bool isCloseLoading = true;
        public float safeAreaHeight = 0;
        GameObject pauseClickMask;
        /// <summary>
        /// Must run before any open or close call, because allUI and exceptList are created here.
        /// </summary>
        public override void Init()
        {
            base.Init();
            allUI = new Dictionary<string, CtrlBase>();
            exceptList = new List<string>();
            // ClearAllUI compares panel paths against the mask, loading and mouse-effect entries.
            // The material and shader paths are kept in the same list.
            exceptList.Add("assets/hotupdateresources/prefab/uipanel/" + Enum_ui.UIMaskPanel.ToString() + ".ab");
            exceptList.Add("assets/hotupdateresources/prefab/uipanel/" + Enum_ui.UILoadingPanel.ToString() + ".ab");
            exceptList.Add("assets/hotupdateresources/prefab/uipanel/" + Enum_ui.UIMouseEffectPanel.ToString() + ".ab");
            exceptList.Add("assets/hotupdateresources/materials/material_grey.ab");
            exceptList.Add("assets/hotupdateresources/materials/material_sprite_1.ab");
            exceptList.Add("assets/hotupdateresources/shader/material_grey/shader_grey.ab");

            Debuger.Log(this, Color.magenta, Screen.safeArea);
            {
                safeAreaHeight = Screen.safeArea.height;
            }
            Debuger.Log(this, Color.magenta, safeAreaHeight);
        }
        /// <summary>
        /// Duplicates are ignored, so the list holds each path once.
        /// </summary>
        public void Add2ExceptList(string fullABName)
        {
            if (!exceptList.Contains(fullABName))
                exceptList.Add(fullABName);
        }

        public void RemoveFromExceptList(string fullABName)
        {
            if (exceptList.Contains(fullABName))
                exceptList.Remove(fullABName);
        }

        /// <summary> 2DUI的相机 </summary>
        public Camera Cam2D
        {
            get
            {
                if (this._cam2D == null)
                {
                    // Looked up once by hierarchy path and then cached. If the object is missing,
                    // GetComponent throws a NullReferenceException.
                    _cam2D = GameObject.Find("UIRoot/UICamera").GetComponent<Camera>();
                }
                return _cam2D;
            }
        }

        /// <summary> UI的父节点物体 </summary>
        public Transform UIParent
        {
            get
            {
                if (_uiParent == null)
                {
                    // Cached after the first lookup. PauseClick reads _uiParent directly, so it
                    // sees null unless this getter has already run.
                    _uiParent = GameObject.Find("UIRoot").transform;
                }
                return _uiParent;
            }
        }

        public void Show3DTip(string str, Vector3 target)
        {
            // Creates a floating text entity of the Hub type and gives it the text and world
            // target before Create.
            var uiHubTextControll = EntityFactory.InstanceEntity<UIHubTextControll>(Enum_Entity.Hub.ToString());
            uiHubTextControll.text = str;
            uiHubTextControll.target = target;
            uiHubTextControll.Create();
        }

        /// <summary>
        /// 打开窗口，当前窗口不变，只有当中心窗口为null时，才添加中心窗口
        /// </summary>
        /// <param name="uiCtrl"></param>
        /// <param name="objs"></param>
        public void OpenForeverUI(CtrlBase uiCtrl, object[] objs = null, Action<object[]> callBack = null)
        {
            //1，添加对象到list
            //2，实例化myui
            //3，当前窗口为空就设置当前窗口
            uiCtrl.SetInfo(objs, callBack);
            // A null go means the panel is not built yet. Init with openForever handles that case,
            // so the stacking logic below is skipped.
            if (uiCtrl.go == null)
            {
                uiCtrl.Init(Enum_uiOpenApi.openForever);
            }
            else
            {
                // Reopening the current panel does nothing. Unlike OpenUI, this path never changes
                // currentUI or backUI.
                if (currentUI != null && currentUI == uiCtrl)
                {
                    return;
                }
                if (allUI.ContainsKey(uiCtrl.uiName))
                {
                    // Only inactive panels are reopened. SetDepthUI(false) then reorders canvases
                    // without closing the loading panel.
                    if (allUI[uiCtrl.uiName].go.gameObject.activeSelf == false)
                    {//重复打开
                        allUI[uiCtrl.uiName].ButtonOpen();
                    }
                    SetDepthUI(false);
                }
                else
                {
                    Debug.LogError("UI为空:" + uiCtrl.uiName);
                }

            }

        }

        public void OpenUI(CtrlBase uiCtrl, object[] objs = null, Action<object[]> callBack = null, bool forceOpen = false)
        {
            // While GameData.isFire is set, only forced opens go through.
            if (GameData.isFire && !forceOpen)
            {//战斗中状态
                return;
            }
            uiCtrl.isForceOpen = forceOpen;
            uiCtrl.SetInfo(objs, callBack);
            if (uiCtrl.go == null)
            {
                uiCtrl.Init(Enum_uiOpenApi.open);
            }
            else
            {
                // Skips only when the same panel is current, visible and not forced. A forced call
                // reopens it.
                if (currentUI != null && currentUI == uiCtrl && forceOpen == false && currentUI.isShow() == true)
                {
                    return;
                }


                if (allUI.ContainsKey(uiCtrl.uiName))
                {
                    // Links the outgoing panel as backUI for BackUI. If the panel being opened is
                    // already current, it keeps its existing backUI so it does not point at
                    // itself.
                    if (currentUI != null)
                    {
                        //如果正在打开的界面已经是back界面,则重新替换back关联。
                        if (allUI[uiCtrl.uiName] == currentUI)
                            allUI[uiCtrl.uiName].backUI = currentUI.backUI;
                        else
                            allUI[uiCtrl.uiName].backUI = currentUI;
                        // The old panel gets OnLeave here, not ButtonClose.
                        currentUI.OnLeave();
                    }
                    allUI[uiCtrl.uiName].ButtonOpen();
                    // Set as current before SetDepthUI, which orders the canvases and calls
                    // OnEnter on currentUI.
                    currentUI = allUI[uiCtrl.uiName];
                    SetDepthUI(false);
                }
                else
                {
                    Debug.LogError("UI为空:" + uiCtrl.uiName);
                }
            }
        }


        /// <summary>
        /// 带有前后关系的
        /// 以后ui之间关闭打开只能调用这个方法
        /// currentCtrl.ButtonClose();
        /// </summary>
        /// <param name="uiCtrl"></param>
        public void ForwardUI(CtrlBase uiCtrl, object[] objs = null, Action<object[]> callBack = null, bool forceOpen = false)
        {
            if (GameData.isFire && !forceOpen)
            {//战斗中状态
                return;
            }
            uiCtrl.isForceOpen = forceOpen;
            uiCtrl.SetInfo(objs, callBack);
            if (uiCtrl.go == null)
            {
                Debug.Log(uiCtrl.uiName + "   ForwardUI + 空的2222");
                uiCtrl.Init(Enum_uiOpenApi.forward);
            }
            else
            {
                if (currentUI != null && currentUI == uiCtrl && forceOpen == false && currentUI.isShow() == true)
                {
                    return;
                }
                if (allUI.ContainsKey(uiCtrl.uiName))
                {
                    if (currentUI != null)
                    {
                        //如果正在打开的界面已经是back界面,则重新替换back关联。
                        if (allUI[uiCtrl.uiName] == currentUI)
                            allUI[uiCtrl.uiName].backUI = currentUI.backUI;
                        else
                            allUI[uiCtrl.uiName].backUI = currentUI;

                        //替换界面
                        if (currentUI.uiType == allUI[uiCtrl.uiName].uiType)
                        {//同种类型
                            // A panel of the same uiType is closed and replaced. A panel of
                            // another type only gets OnLeave.
                            currentUI.ButtonClose();
                        }
                        else
                        {
                            currentUI.OnLeave();
                        }
                    }

                    allUI[uiCtrl.uiName].ButtonOpen();
                    currentUI = allUI[uiCtrl.uiName];
                    // Passing true lets SetDepthUI close the loading panel too.
                    SetDepthUI(true);
                }
                else
                {
                    Debug.LogError("UI为空:" + uiCtrl.uiName);
                }
            }

        }
        /// <summary>
        /// 关闭窗口
        /// </summary>
        /// <param name="uiCtrl"></param>
        public void CloseUI(CtrlBase uiCtrl)
        {
            //当前窗口隐藏
            if (allUI.ContainsKey(uiCtrl.uiName))
            {
                // Closes only a panel that is shown.
                if (allUI[uiCtrl.uiName].isShow())
                {
                    allUI[uiCtrl.uiName].ButtonClose();
                }

                // If the closed panel was current, its backUI takes over only while that panel is
                // still showing. Otherwise nothing is current.
                if (currentUI == uiCtrl)
                {
                    if (currentUI.backUI != null && currentUI.backUI.isShow())
                    {//充当返回
                        currentUI = currentUI.backUI;
                    }
                    else
                    {
                        currentUI = null;
                    }
                }
                // setAtLast false keeps the sibling order unchanged.
                SetDepthUI(true, false);
            }
            else
            {
                Debug.LogError("UI为空:" + uiCtrl.uiName);
            }
            if (currentUI != null)
            {
                Debug.Log("+++ CloseUI currentUI.uiName:  " + currentUI.uiName);
            }
            // May call OnEnter on the main panel when no other panel is active.
            RefreshMainPanel();

        }
        /// <summary>
        /// 回退
        /// </summary>
        public void BackUI()
        {
            // Does nothing when no panel is current.
            if (currentUI == null) return;
            currentUI.ButtonClose();
            if (currentUI.backUI != null)
            {
                // A back panel of the same type is reopened, matching ForwardUI, which closes
                // same-type panels. A back panel of another type is only made current.
                if (currentUI.backUI.uiType == currentUI.uiType)
                {
                    currentUI.backUI.ButtonOpen();
                }
                // Breaks a two-panel loop (A back to B, B back to A) so later BackUI calls cannot
                // bounce between them.
                if (currentUI.backUI.backUI == currentUI)
                    currentUI.backUI.backUI = null;
                tempUI = currentUI;
                currentUI = currentUI.backUI;
                // The closed panel drops its back link.
                tempUI.backUI = null;
                SetDepthUI(true, false);
            }
            else
            {
                // With no back panel, the shared mask is hidden if this panel used it. In the main
                // scene the main panel is then forwarded.
                if (currentUI.hasMask)
                {
                    allUI[Enum_ui.UIMaskPanel.ToString()].ButtonClose();
                }
                currentUI = null;
                if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == Enum_scene.Flow_main.ToString())
                    ForwardUI(CtrlManager.instance.GetCtrl(Enum_ui.UIMainPanel));
                SetDepthUI(true, false);
            }
            RefreshMainPanel();
        }

        /// <summary>
        /// Destroys the objects of every non-main panel whose bundle path is not in exceptList,
        /// then forgets the current and scratch panels. The controllers themselves stay in allUI.
        /// </summary>
        public void ClearAllUI()
        {
            if (allUI != null)
            {
                foreach (KeyValuePair<string, CtrlBase> KV in allUI)
                {
                    if (KV.Value.uiType == Enum_uiType.main)
                        continue;

                    if (KV.Value != null && KV.Value.go != null)
                    {
                        if (exceptList.Contains("assets/hotupdateresources/prefab/uipanel/" + KV.Value.go.name + ".ab"))
                            continue;
                        else
                            GameObject.DestroyImmediate(KV.Value.go);
                    }
                }
                tempUI = null;
                currentUI = null;
            }
        }

        /// <summary>
        /// Calls OnEnter on the main panel when no other active UIParent child has "Panel" in its
        /// name, ignoring the mouse-effect and main panels. Example: with only UIMainPanel and
        /// UIMouseEffectPanel active, the main panel is entered.
        /// </summary>
        void RefreshMainPanel()
        {
            // Returns early while the main panel is unbuilt. Throws KeyNotFoundException if it is
            // not registered in allUI.
            if (allUI[Enum_ui.UIMainPanel.ToString()].go == null)
                return;
            if (UIParent != null)
            {
                bool otherPanelShown = false;
                for (int i = 0; i < UIParent.childCount; i++)
                {
                    Transform tran = UIParent.GetChild(i);
                    if (tran.name.Contains("Panel") && !tran.name.Contains(Enum_ui.UIMouseEffectPanel.ToString()) && !tran.name.Contains(Enum_ui.UIMainPanel.ToString()) && tran.gameObject.activeSelf)
                    {
                        otherPanelShown = true;
                    }
                }
                if (!otherPanelShown)
                    allUI[Enum_ui.UIMainPanel.ToString()].OnEnter();
            }
        }

        /// <summary>
        /// Closes every built non-main panel but leaves currentUI unchanged.
        /// </summary>
        public void CloseAllUI()
        {
            Debuger.Log(this, UnityEngine.Color.green, "关闭所有UI");
            foreach (KeyValuePair<string, CtrlBase> KV in allUI)
            {
                if (KV.Value.uiType == Enum_uiType.main)
                    continue;

                if (KV.Value != null && KV.Value.go != null)
                {
                    KV.Value.ButtonClose();
                }
            }
            RefreshMainPanel();
        }

        /// <summary>
        /// 设置所有UI的depth
        /// </summary>
        public void SetDepthUI(bool closeLoading = true, bool setAtLast = true)
        {
            // The mask is closed first and reopened below only for a shown panel that uses it.
            CtrlBase maskCtrl = CtrlManager.instance.GetCtrl(Enum_ui.UIMaskPanel);
            maskCtrl.ButtonClose();
            if (currentUI != null)
            {
                // Main panels keep their place among siblings. Any other panel moves to the end so
                // it gets the highest order handed out in the loop.
                if (setAtLast && currentUI.uiType != Enum_uiType.main)
                    currentUI.trs.SetAsLastSibling();
                // Orders are given in sibling order from 1000 in steps of 100. For example, three
                // shown ordinary panels get 1000, 1100 and 1200, order3000 panels get 3000, and
                // mask-type panels are skipped.
                int index = 1000;
                int tran_count = UIParent.childCount;
                for (int i = 0; i < tran_count; i++)
                {
                    tempTrs = UIParent.transform.GetChild(i);
                    if (allUI.ContainsKey(tempTrs.name))
                    {
                        tempUI = allUI[tempTrs.name];
                        if (tempUI.isShow())
                        {
                            if (tempUI.uiType == Enum_uiType.order3000)
                            {
                                tempUI.SetCanvasOrder(3000);
                            }
                            else if (tempUI.uiType != Enum_uiType.mask)
                            {
                                tempUI.SetCanvasOrder(index);
                                index += 100;
                                if (tempUI.hasMask && tempUI.isShow())
                                {//打开了遮罩
                                    // The mask sits 50 below a masked panel. With several masked
                                    // panels, the last one in sibling order wins.
                                    maskCtrl.ButtonOpen();
                                    maskCtrl.SetCanvasOrder(tempUI.canvas.sortingOrder - 50);
                                }
                            }
                        }
                    }
                }

                // Applied after the loop, so the current panel's mask placement overrides any
                // earlier one.
                if (currentUI.hasMask && currentUI.isShow())
                {
                    if (maskCtrl.go != null)
                    {
                        maskCtrl.ButtonOpen();
                        maskCtrl.SetCanvasOrder(currentUI.canvas.sortingOrder - 50);
                    }
                }
                else if ((currentUI.uiType == Enum_uiType.main || (currentUI.backUI != null && currentUI.uiType == currentUI.backUI.uiType)))
                {
                    // Reached when the current panel shows no mask and is either a main panel or
                    // shares its type with its back panel.
                    maskCtrl.ButtonClose();
                }
                // The loading panel closes only if the caller allows it and the main-scene pause
                // is not set. It also stays open when it is itself current.
                if (closeLoading && this.isCloseLoading)
                {
                    var loadPanel = CtrlManager.instance.GetCtrl(Enum_ui.UILoadingPanel);
                    if (loadPanel != null && loadPanel != currentUI)
                        loadPanel.ButtonClose();
                }
                // With no current panel, this method only closes the mask.
                currentUI.OnEnter();
            }
        }

        /// <summary>
        /// Blocks input with a full-screen transparent Image on its own canvas at sorting order
        /// 5000, above the 3000 tier. It is built once, and later calls just reactivate it.
        /// </summary>
        public void PauseClick()
        {
            if (pauseClickMask == null)
            {
                pauseClickMask = new GameObject("PauseClickMask");

                GameObject mask = new GameObject("Mask");
                mask.transform.SetParent(pauseClickMask.transform, false);
                pauseClickMask.transform.SetParent(_uiParent, false);
                RectTransform maskrt = pauseClickMask.AddComponent<RectTransform>();
                RectTransform rectTransform = mask.AddComponent<RectTransform>();
                Canvas canvas = pauseClickMask.AddComponent<Canvas>();
                GraphicRaycaster graphicRaycaster = pauseClickMask.AddComponent<GraphicRaycaster>();
                maskrt.sizeDelta = new Vector2(Screen.width, Screen.height);
                rectTransform.sizeDelta = new Vector2(Screen.width, Screen.height);
                canvas.overrideSorting = true;
                canvas.sortingOrder = 5000;
                // Layer 5 is Unity's built-in UI layer.
                pauseClickMask.layer = 5;
                Image img = mask.AddComponent<Image>();
                img.color = Color.clear;
            }
            else
            {
                pauseClickMask.SetActive(true);
            }
        }

        public void ContinueClick()
        {
            // Needs an earlier PauseClick call, because until then the field is null.
            pauseClickMask.SetActive(false);
        }

        private void PauseCloseLoading()
        {
            this.isCloseLoading = false;
        }
        private void CloseLoading()
        {
            var loadPanel = CtrlManager.instance.GetCtrl(Enum_ui.UILoadingPanel);
            if (loadPanel != null && loadPanel != currentUI)
                loadPanel.ButtonClose();
        }

        /// <summary>
        /// Opens the entry panel for the scene just loaded through ForwardUI.
        /// </summary>
        public void RefreshSceneUI(Enum_scene enumScene)
        {
            switch (enumScene)
            {
                case Enum_scene.Flow_loading:
                    ManagerBase<UIManager>.instance.ForwardUI(CtrlManager.instance.GetCtrl(Enum_ui.UILoadingPanel));
                    break;
                case Enum_scene.Flow_login:
                    ManagerBase<UIManager>.instance.ForwardUI(CtrlManager.instance.GetCtrl(Enum_ui.UILoginPanel));
                    break;
                case Enum_scene.Flow_main:
                    // Keeps SetDepthUI from closing the loading panel while the main panels open.
                    // CloseLoading closes it at the end of this case.
                    PauseCloseLoading();
                    ManagerBase<UIManager>.instance.ForwardUI(CtrlManager.instance.GetCtrl(Enum_ui.UIMainPanel), new object[] { "11223344", "55667788" });
                    var role = ManagerBase<RoleManager>.instance.role;
                    // The offline reward check runs only once the initial guide is done.
                    if (role.guideData != null && role.guideData.IsDoneInitGuide())
                    {
                        System.DateTime now = DateTime.Now;
                        now = now.ToUniversalTime();
                        // Unix seconds: 621355968000000000 is the .NET tick count at the Unix
                        // epoch, and one second is 10,000,000 ticks.
                        long nowTime = (now.Ticks - 621355968000000000L) / 10000000;

                        // Row 4 of Adbutton_Config gives the minimum offline gap, in the same
                        // seconds unit.
                        var adbutton_Config = ManagerBase<XmlManager>.instance.GetConfigData<Adbutton_Config>(4);
                        string exitTimeStr = GameCtrl.LastExitTimeStr;
                        Debuger.Log(this, UnityEngine.Color.yellow, "退出时间：{0}", exitTimeStr);
                        if (!string.IsNullOrEmpty(exitTimeStr))
                        {
                            // long.Parse throws on a non-numeric saved value.
                            long exitTime = long.Parse(exitTimeStr);
                            long offlineTime = nowTime - exitTime;
                            Debuger.Log(this, UnityEngine.Color.yellow, "离线时间：{0}", offlineTime);
                            Debuger.Log(this, UnityEngine.Color.yellow, "间隔时间：{0}", adbutton_Config.intervalTime);
                            Debuger.Log(this, UnityEngine.Color.yellow, "当前时间：{0}", nowTime);

                            // Example: exit 1000, now 4600 and interval 3600 give an offline time
                            // of 3600. That meets the threshold, so the reward panel opens with
                            // 3600.
                            if (exitTime != 0 && offlineTime >= adbutton_Config.intervalTime)
                            {
                                OpenUI(CtrlManager.instance.GetCtrl(Enum_ui.UIOfflineRewardPanel), new object[] { offlineTime });
                            }
                            // Clears the ExitTime preference once it has been used.
                            PlayerPrefs.SetString("ExitTime", "");
                        }
                        else//奔溃情况下，退出时存储的时间会为空，加此判断情况
                        {
                            // Without an exit time, the gap is measured from the last recorded
                            // start time instead.
                            string startTimeStr = PlayerPrefs.GetString("LastStartTime");
                            if (!string.IsNullOrEmpty(startTimeStr))
                            {
                                long startTime = long.Parse(startTimeStr);
                                long offlineTime = nowTime - startTime;
                                if (startTime != 0 && offlineTime >= adbutton_Config.intervalTime)
                                {
                                    OpenUI(CtrlManager.instance.GetCtrl(Enum_ui.UIOfflineRewardPanel), new object[] { offlineTime });
                                }
                            }
                        }
                        // The start time is stored on each main-scene entry after the guide is
                        // done.
                        PlayerPrefs.SetString("LastStartTime", nowTime.ToString());
                    }
                    ManagerBase<GuideManager>.instance.Enter();
                    this.CloseLoading();
                    break;
                case Enum_scene.Flow_battle:
                    ManagerBase<UIManager>.instance.ForwardUI(CtrlManager.instance.GetCtrl(Enum_ui.UIBattlePanel));
                    break;
                case Enum_scene.Flow_checkPoint:
                    ManagerBase<UIManager>.instance.ForwardUI(CtrlManager.instance.GetCtrl(Enum_ui.UICheckPointPanel));
                    break;
                case Enum_scene.Flow_editor:
                    ManagerBase<UIManager>.instance.ForwardUI(CtrlManager.instance.GetCtrl(Enum_ui.UIEditorPanel));
                    break;

            }
        }
    }
}
