/*
 * Drives the killer list screen. It shows a scroll list of every killer config, ordered by rankId,
 * and a recruit flow that spends Linpai tokens to offer recruitable killers in a row of fixed
 * slots. OnCreat attaches the panel view and wires the buttons. InitLogic then wraps each child of
 * trs_content in an ItemKiller slot and requests the ItemKiller prefab, whose callback builds the
 * scroll list. Pressing the recruit button fills the slots and selects the first one;
 * SetSelectedItem records selectedKillerID, which the confirm button unlocks, spawns as a disciple
 * and refreshes in the scroll list. The token counter text is refreshed on enter, on init and
 * after each spend.
 */
using DG.Tweening;
using ILRuntime.Runtime;
using Spine.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
namespace HotFix_Project
{
    public class UIKillerListPanelCtrl : CtrlBase
    {
        private UIKillerListPanel panel;
        /// <summary>
        /// Slot objects under trs_content. zhaoMuKillers holds the ItemKiller wrapper for the same
        /// index, so both lists must keep the same length and order.
        /// </summary>
        private List<GameObject> zhaoMuItems;
        private List<ItemKiller> zhaoMuKillers;
        /// <summary>
        /// Config ID of the slot last chosen in SetSelectedItem; the confirm button unlocks this
        /// ID.
        /// </summary>
        private int selectedKillerID;
        private GameObject gameObject { get; set; }
        // 经营杀手逻辑
        private GameObject jyGo;
        private SkeletonAnimation jySkeAnim;
        private RankList_Config rankCfg;
        //已解锁的杀手表格
        private List<RankList_Config> ListUnlockRankConfigs;

        //下载类
        private GameObject itemKillerPrefab;
        public List<RankList_Config> rankListCfg;
        private ItemKiller nowSelect;
        /// <summary>
        /// Rows built by ToolA in DownItemCallBack; null until that download callback has run.
        /// </summary>
        private List<ItemKiller> listItemLoop;
        /// <summary>
        /// Every RankList_Config ID in rankId order, handed to ToolA to fill the scroll rows.
        /// </summary>
        public List<int> listID;
        private int itemCount;
        private ToolA toolA;
        /// <summary>
        /// Screen options and base.Init run only on first use. On later calls base.Init runs again
        /// only when the view object go is gone, so a destroyed panel is rebuilt.
        /// </summary>
        public override void Init(Enum_uiOpenApi _uiOpenApi)
        {
            this.uiOpenApi = _uiOpenApi;
            if (!isInit)
            {
                //这里做初始化
                this.uiType = Enum_uiType.ui;
                this.uiOpenWith = Enum_uiSwitchType.none;
                this.uiCloseWith = Enum_uiSwitchType.none;
                this.hasMask = true;

                base.Init(_uiOpenApi);
                this.isInit = true;
            }
            else
            {
                if (this.go == null)
                {
                    base.Init(_uiOpenApi);
                }
            }

        }

        public override void RegisterEvent()
        {
            base.RegisterEvent();
        }
        public override void OnEnter()
        {
            base.OnEnter();
            // Shows tokens held over tokens needed per recruit; with 3 held and 5 needed it reads
            // 3/5.
            int needVal = ManagerBase<XmlManager>.instance.GetConfigData<Const_Config>((int)Enum_ConstConfigItem.AmmoForKillerCount).value.ToInt32();
            int nowCount = ManagerBase<PropManager>.instance.GetPropCount(Enum_Prop.Linpai);
            panel.text_btnzmGold.text = string.Format("{0}/{1}", nowCount, needVal.ToString());
        }
        public override void OnLeave()
        {
            base.OnLeave();
        }
        public override void ButtonOpen()
        {
            base.ButtonOpen();
            // 因为这个界面的数据可能发生更新 所以每次打开界面都要从新读取，对应的ItemKiller.cs有一个启用时的刷新
            KillerListController.instance.RefreshKillerListData();

            // Each opening starts on the main view with the recruit and gain views hidden.
            panel.trs_main.gameObject.SetActive(true);
            panel.trs_zhaomu.gameObject.SetActive(false);
            panel.trs_gain.gameObject.SetActive(false);
            var maskCtrl = ManagerBase<CtrlManager>.instance.dict_ctrl[Enum_ui.UIMaskPanel] as UIMaskPanelCtrl;
            // Clears the shared mask colour while this screen is open; ButtonClose sets it back to
            // white. If the entry is not a UIMaskPanelCtrl, the cast gives null and the call is
            // skipped.
            maskCtrl?.SetMaskColor(Color.clear);
        }
        public override void ButtonClose()
        {
            base.ButtonClose();
            var maskCtrl = ManagerBase<CtrlManager>.instance.dict_ctrl[Enum_ui.UIMaskPanel] as UIMaskPanelCtrl;
            maskCtrl?.SetMaskColor(Color.white);
        }
        public override void OnCreat(object[] objs)
        {
            base.OnCreat(objs);

            // The view component must exist before the setup calls below, because they all read
            // panel.
            this.ui = go.AddComponent<UIKillerListPanel>();
            ui.InitPanel(this);

            this.panel = this.ui as UIKillerListPanel;
            this.ShowUI();
            this.SetBtnClick();
            this.SetTextContent();
            this.SetImgContent();
            InitLogic();
        }
        public override void InitLogic()
        {
            panel.transform.localScale = new Vector3(GameRoot.uiroot.showWidthScale, GameRoot.uiroot.showWidthScale, 1);
            // The scroll list is built later, in DownItemCallBack, once the ItemKiller asset
            // arrives.
            ManagerBase<DownLoadManager>.instance.AddDown("ItemKiller", Enum_abType.Item, DownItemCallBack);
            this.zhaoMuItems = new List<GameObject>();
            this.zhaoMuKillers = new List<ItemKiller>();
            for (int i = 0; i < panel.trs_content.childCount; i++)
            {
                var item = panel.trs_content.GetChild(i).gameObject;
                this.zhaoMuItems.Add(item);
                var itemKiller = new ItemKiller();
                this.zhaoMuKillers.Add(itemKiller);
                itemKiller.trs = item.transform;
                itemKiller.Init();
                itemKiller.ChangeIndexID(i);
                // itemKiller is declared inside the loop, so each click closure selects its own
                // slot's wrapper.
                itemKiller.btn_killer.onClick.AddListener(() =>
                {
                    this.SetSelectedItem(itemKiller);
                });
            }
            int needVal = ManagerBase<XmlManager>.instance.GetConfigData<Const_Config>((int)Enum_ConstConfigItem.AmmoForKillerCount).value.ToInt32();
            int nowCount = ManagerBase<PropManager>.instance.GetPropCount(Enum_Prop.Linpai);
            panel.text_btnzmGold.text = string.Format("{0}/{1}", nowCount, needVal.ToString());

            panel.closeBtn.onClick.AddListener(() =>
            {
                ManagerBase<UIManager>.instance.CloseUI(this);
            });
        }

        /// <summary>
        /// Marks only the given wrapper as selected and clears the others, taking selectedKillerID
        /// from its rankCfg. An item not in zhaoMuKillers clears every slot and leaves
        /// selectedKillerID unchanged.
        /// </summary>
        public void SetSelectedItem(ItemKiller item)
        {
            foreach (var killer in zhaoMuKillers)
            {
                bool select = killer == item;
                killer.SetSelect(select);
                if (select)
                {
                    selectedKillerID = item.rankCfg.ID;
                }
            }
        }

        //下载经营杀手
        private void DownJingYing(object[] obj)
        {
            // obj[0] is the loaded prefab. The copy is parented under trs_jy at 2.5x scale and
            // placed at the local origin.
            var jyObj = obj[0] as GameObject;
            this.jyGo = GameObject.Instantiate(jyObj);
            jyGo.transform.SetParent(panel.trs_jy);
            jyGo.transform.localScale = new Vector3(2.5f, 2.5f, 1f);
            jyGo.transform.localPosition = Vector3.zero;
            this.jySkeAnim = jyGo.transform.Find("obj").GetComponent<SkeletonAnimation>();
            // The entry animation rankCfg.dftAnim plays once; SetJYIdle then switches to a looping
            // Stand.
            jySkeAnim.loop = false;
            jySkeAnim.AnimationName = rankCfg.dftAnim;
            panel.go_fxMagicAural.SetActive(true);
            //播放魔法光环
            panel.go_fxMagicAural.GetComponent<ParticleSystem>().Play();
            ManagerBase<CoroutineManager>.instance.StartCor("SetJYIdle", SetJYIdle());
        }

        /// <summary>
        /// Waits one second, then loops Stand. It stops early if the skeleton reference is null by
        /// then.
        /// </summary>
        public IEnumerator SetJYIdle()
        {
            yield return new WaitForSeconds(1f);
            if (this.jySkeAnim == null)
            {
                yield break;
            }
            this.jySkeAnim.loop = true;
            this.jySkeAnim.AnimationName = "Stand";
            yield return null;
        }
        public override void SetImgContent() { }
        public override void SetTextContent() { }
        public override void SetBtnClick()
        {
            panel.btn_mainclose.onClick.AddListener(() =>
            {
                ManagerBase<UIManager>.instance.CloseUI(this);
            });
            panel.btn_mainclose1.onClick.AddListener(() =>
            {
                ManagerBase<UIManager>.instance.CloseUI(this);
            });
            // Recruit button: it checks for recruitable killers and enough tokens, spends the
            // cost, then fills the slots and selects the first.
            panel.btn_mainzhaomu.onClick.AddListener(() =>
            {
                //找出所有可招募的杀手表格，按类型排序
                List<RankList_Config> allByConfig =
                    KillerListController.instance.GetCanHaveKillers().Select(s => s).ToList();
                // Ordered by typeId, so the slots show killers grouped by type.
                var listCanHaveKillers = allByConfig.OrderBy(s => s.typeId).ToList();

                //如果没有处于锁定状态的杀手那么就没法招募了
                if (listCanHaveKillers.Count == 0)
                {
                    Debug.Log("+++ 已拥有所有杀手，不能再招募了");
                    return;
                }

                Debug.Log("+++ 消耗元宝招募杀手。。。");
                //需要消耗的钱
                var needVal =
                    ManagerBase<XmlManager>.instance.GetConfigData<Const_Config>((int)Enum_ConstConfigItem
                        .AmmoForKillerCount).value.ToInt32();

                var nowCount = ManagerBase<PropManager>.instance.GetPropCount(Enum_Prop.Linpai);
                // Nothing is deducted when tokens fall short; only the tip is shown and the slots
                // stay as they were.
                if (nowCount < needVal)
                {
                    Debug.Log("+++ 元宝不够！！！");
                    GameCommon.ShowTip(new object[] { 0, "令牌不足，请到宝箱商城处购买" });
                    return;
                }

                // The cost is taken here, before a killer is chosen; the confirm button does not
                // charge again.
                ManagerBase<PropManager>.instance.Add(Enum_Prop.Linpai, -needVal);

                var nowCount1 = ManagerBase<PropManager>.instance.GetPropCount(Enum_Prop.Linpai);
                panel.text_btnzmGold.text = string.Format("{0}/{1}", nowCount1, needVal.ToString());
                panel.trs_zhaomu.gameObject.SetActive(true);

                Debug.Log($"listCanHaveKillers_Count:{listCanHaveKillers.Count}");
                // With more than five candidates, only the first four are taken and the first
                // three shown in slots 0 to 2, while other slots keep their earlier active state.
                // For example, eight candidates show the three lowest typeIds. Exactly five falls
                // through to the branch below.
                if (listCanHaveKillers.Count > 5)
                {
                    var rankCfgs = listCanHaveKillers.Select(s => s).ToList().GetRange(0,4).OrderBy(s => s.typeId).ToList();
                    for (int i = 0; i < 3; i++)
                    {
                        var r = rankCfgs[i];
                        zhaoMuItems[i].SetActive(true);
                        zhaoMuKillers[i].UpdateDataByCfg(r);
                        zhaoMuKillers[i].UpdateMaterial();
                    }

                    this.SetSelectedItem(zhaoMuKillers[0]);
                }
                else
                {
                    //按可用杀手数量显示元素
                    for (var i = 0; i < zhaoMuItems.Count; i++)
                    {
                        // Hides the slots past the last candidate. With 2 candidates and 3 slots,
                        // slots 0 and 1 are filled and slot 2 is hidden.
                        if (i > listCanHaveKillers.Count - 1)
                        {
                           zhaoMuItems[i].SetActive(false); 
                           continue;
                        }
                        zhaoMuItems[i].SetActive(true);
                        var r = listCanHaveKillers[i];
                        zhaoMuKillers[i].UpdateDataByCfg(r);
                        zhaoMuKillers[i].UpdateMaterial();
                    }
                    
                    // Preselects slot 0 so the confirm button has an ID even if the player clicks
                    // no slot.
                    SetSelectedItem(zhaoMuKillers[0]);
                }

            });

            panel.btn_zhaomu.onClick.AddListener(() =>
            {
                Debug.Log($"+++ 招募了这个角色：{selectedKillerID}  并且重新计算玩家战力");
                // Unlocks the ID set by SetSelectedItem, then spawns that killer as a disciple.
                KillerListController.instance.UnlockKiller(selectedKillerID);


                var disciple=ManagerBase<GameManager>.instance.CreateRankDisciple(selectedKillerID,0);
                // Points the camera at the new disciple's position shifted 3 units down in y.
                GameCamera.LookAt(new Vector3(disciple.pos.x,disciple.pos.y-3f), 8);
                disciple.Patrol();
                ManagerBase<UIManager>.instance.CloseUI(this);
                
                // Re-applies the row's own index to the scroll row holding the recruited ID so
                // that row redraws. listItemLoop comes from DownItemCallBack, so this loop needs
                // that download to have finished.
                foreach (var rankItem in listItemLoop)
                {
                    if (rankItem.id == selectedKillerID)
                    {
                        rankItem.ChangeIndexID(rankItem.index); 
                    }
                }
            });
        }


        public override void SetInfo(object[] objs = null, Action<object[]> callBack = null)
        {
            base.SetInfo(objs, callBack);
        }
        /// <summary>
        /// Download callback for the ItemKiller prefab. It collects every killer config ID sorted
        /// by rankId, then hands the prefab, count and IDs to a ToolA added on trs_killer, which
        /// returns the row wrappers.
        /// </summary>
        private void DownItemCallBack(object[] obj)
        {
            listID = new List<int>();
            itemKillerPrefab = obj[0] as GameObject;
            // itemCount is the full config count, the same as listID's length.
            itemCount = ManagerBase<XmlManager>.instance.GetConfigList<RankList_Config>().Count;
            Debug.Log(itemCount);
            List<RankList_Config> itemConfigList =
                ManagerBase<XmlManager>.instance.GetConfigList<RankList_Config>().Select(s => s as RankList_Config)
                    .OrderBy(s => s.rankId).ToList();
            foreach (var item in itemConfigList)
            {
                listID.Add(item.ID);
            }

            toolA = panel.trs_killer.gameObject.AddComponent<ToolA>();
            listItemLoop = toolA.InitInfo<ItemKiller>(178f, 328f, 10f, itemKillerPrefab, panel.ScrollView_killer,
                itemCount, listID);
        }
    }
}
