/*
 * Shows the battle list for one stronghold. SetInfo stores the stronghold id. OnEnter gathers
 * every Fuben_Config that belongs to that id, records the total on the player's operate entry and
 * animates a progress bar. CreatItem then lays out the rows once the row prefab is available. Rows
 * are pooled in items and addressed by itemIndex, so reopening the panel reuses earlier
 * GameObjects before it instantiates new ones. While the panel is open, an event runs AddItem,
 * which either appends the next unfinished battle or closes the panel and unlocks the stronghold.
 * ButtonClose hides the rows and removes the listeners, timer and event that OnEnter added.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

namespace HotFix_Project
{
    public class UIContinuousBattlePanelCtrl : CtrlBase
    {
        private UIContinuousBattlePanel panel;
        /// <summary>
        /// Stronghold id set by SetInfo. A value of 0 makes OnEnter return before anything is
        /// built.
        /// </summary>
        private int id;
        /// <summary>
        /// Row prefab, kept after the first download so that later openings can build rows at once.
        /// </summary>
        GameObject itemRes;
        /// <summary>
        /// Every fuben config whose strongholdId equals id. It is rebuilt on each OnEnter.
        /// </summary>
        List<Fuben_Config> fubenConfigs;
        /// <summary>
        /// Rebuilt by CreatItem. Holds battles present in buildingActDic with a value other than 1,
        /// which the code comments mark as completed and claimed.
        /// </summary>
        List<Fuben_Config> doneCfgs = new List<Fuben_Config>();
        /// <summary>
        /// Rebuilt by CreatItem. Holds battles with no key in buildingActDic. AddItem draws its new
        /// row from the first entry.
        /// </summary>
        List<Fuben_Config> doneNotCfgs = new List<Fuben_Config>();
        /// <summary>
        /// Rebuilt by CreatItem. Holds battles whose buildingActDic value is 1, marked as completed
        /// but not claimed.
        /// </summary>
        List<Fuben_Config> doneNotGetCfgs = new List<Fuben_Config>();
        /// <summary>
        /// The player's operate entry for this stronghold. Its buildingActDic maps fuben ID strings
        /// to a state, and CreatItem sorts the rows by that state.
        /// </summary>
        OperateBuildingItem strong;
        /// <summary>
        /// Pool of row GameObjects. It only grows; surplus rows stay hidden after ButtonClose
        /// deactivates them.
        /// </summary>
        List<GameObject> items;
        /// <summary>
        /// Next pool slot to fill. CreatItem resets it to 0, and each placed row advances it.
        /// </summary>
        int itemIndex;
        /// <summary>
        /// Drives the progress-bar fill. It is disposed in ButtonClose.
        /// </summary>
        Timer timer;

        /// <summary>
        /// The first call sets the layer type, scale transitions and mask before base.Init. Later
        /// calls only re-run base.Init when the panel GameObject no longer exists.
        /// </summary>
        public override void Init(Enum_uiOpenApi _uiOpenApi)
        {
            uiOpenApi = _uiOpenApi;
            if (!isInit)
            {
                uiType = Enum_uiType.ui;
                uiOpenWith = Enum_uiSwitchType.scale;
                uiCloseWith = Enum_uiSwitchType.scale;
                hasMask = true;
                base.Init(_uiOpenApi);
                isInit = true;
            }
            else
            {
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
        public override void OnEnter()
        {
            base.OnEnter();
            // Without an id from SetInfo there is no stronghold to show, so nothing is built or
            // registered.
            if (id == 0) return;
            if (items is null)
            {
                items = new List<GameObject>();
            }
            // Scans the whole Fuben_Config list and keeps only the entries of this stronghold.
            // Their count becomes the target for completion.
            fubenConfigs = new List<Fuben_Config>();
            Stronghold_Config strongholdConfig = ManagerBase<XmlManager>.instance.GetConfigData<Stronghold_Config>(id);
            List<IConfig> fubens = ManagerBase<XmlManager>.instance.GetConfigList<Fuben_Config>();
            for (int i = 0; i < fubens.Count; i++)
            {
                Fuben_Config fuben = fubens[i] as Fuben_Config;
                if (fuben.strongholdId == id)
                {
                    fubenConfigs.Add(fuben);
                }
            }
            if (strongholdConfig == null) return;
            panel.title.text = strongholdConfig.name;
            // Marks the entry as this kind of activity and stores the battle total. AddItem later
            // compares the finished count against that total.
            strong = ManagerBase<RoleManager>.instance.role.roleOperateData.dictBulidingID_Operate[id.ToString()];
            if (strong == null) return;
            strong.buildingActType = 1;
            strong.buildingActCount = fubenConfigs.Count;
            if (strong.buildingActDic is null)
            {
                strong.buildingActDic = new Dictionary<string, int>();
            }
            panel.bg2.gameObject.SetActive(true);
            panel.doneBtn.gameObject.SetActive(false);
            // Shows finished/total, where finished is the number of keys in buildingActDic, for
            // example 2/5.
            panel.progress.text = string.Format("占领进度\n{0}/{1}", strong.buildingActDic.Count, fubenConfigs.Count);
            // Share of battles already recorded, for example 2 of 5 gives 0.4. A value of exactly
            // 1 later hides bg2.
            float doneRatio = (float)strong.buildingActDic.Count / (float)fubenConfigs.Count;
            // One-unit timer. Its completion callback hides bg2 only when every battle is
            // recorded.
            timer = ManagerBase<TimerManager>.instance.AddTimer(1, () =>
            {
                if (doneRatio != 1) return;
                panel.bg2.gameObject.SetActive(false);
            });
            // Scales the timer's progress by doneRatio. With 3 of 4 done, a progress of 1 gives a
            // fill of 0.75.
            timer.OnProgress = (float timerProgress) =>
             {
                 panel.slider.fillAmount = timerProgress / 1f * doneRatio;
             };

            // Builds the rows at once if the prefab is cached. Otherwise it downloads the prefab
            // and builds them in CreatItemCallback.
            if (itemRes != null)
            {
                CreatItem();
            }
            else
            {
                ManagerBase<DownLoadManager>.instance.AddDown("ItemBattleItem", Enum_abType.Item, CreatItemCallback);
            }

            // Both close buttons go back to the previous UI. ButtonClose removes these listeners,
            // so reopening does not stack handlers.
            panel.closeBtn.onClick.AddListener(() =>
            {
                ManagerBase<UIManager>.instance.BackUI();
            });

            panel.closeBtn_2.onClick.AddListener(() =>
            {
                ManagerBase<UIManager>.instance.BackUI();
            });
            // Lets other code request the next battle row while the panel is open. ButtonClose
            // unregisters it.
            ManagerBase<EventManager>.instance.AddEvent("UIContinuousBattlePanelCtrlAddItem", AddItem, false);
        }
        /// <summary>
        /// Handles the add-item event. It re-reads the operate entry and closes the panel when
        /// nothing is recorded or when every battle is finished. It then reuses or creates a row in
        /// state 0 for the first unfinished battle and slides it in.
        /// </summary>
        void AddItem(object[] obj)
        {
            var strong = ManagerBase<RoleManager>.instance.role.roleOperateData.dictBulidingID_Operate[id.ToString()];
            if (strong != null)
            {
                if (strong.buildingActDic is null)
                {
                    ManagerBase<UIManager>.instance.CloseUI(this);
                    return;
                }
                // Completion is reached when the number of recorded keys equals the total that
                // OnEnter stored. In that case the stronghold is unlocked and its radial fill is
                // created.
                if (strong.buildingActDic.Count == strong.buildingActCount)
                {
                    ManagerBase<UIManager>.instance.CloseUI(this);
                    ManagerBase<StrongholdManager>.instance.UnlockStronghold(id);
                    ManagerBase<GameManager>.instance.CreatStrongholdRadialFill(id);

                    //刷新据点解锁状态
                }
            }

            if (doneNotCfgs.Count == 0) return;
            GameObject itemGo;
            // Uses the first unfinished entry computed by the last CreatItem run.
            Fuben_Config cfg = doneNotCfgs[0];
            // Reuses the pooled row at itemIndex when one exists. Otherwise it instantiates the
            // prefab under content and adds the ItemBattleUI component.
            if (items.Count >= itemIndex + 1 && items.Count != 0)
            {
                itemGo = items[itemIndex];
                itemGo.gameObject.SetActive(true);
                ItemBattleUI item = itemGo.GetComponent<ItemBattleUI>();
                item.state = 0;
                item.Create(cfg);
            }
            else
            {
                itemGo = GameObject.Instantiate(itemRes);
                items.Add(itemGo);
                itemGo.transform.SetParent(panel.content, false);

                ItemBattleUI item = itemGo.AddComponent<ItemBattleUI>();
                item.state = 0;
                item.Create(cfg);
            }
            //动画进入
            RectTransform trans = itemGo.transform.Find("panel").GetComponent<RectTransform>();

            // The slide-in starts 500 units to the left and moves to x = 0 over 0.5 s.
            trans.localPosition = new Vector3(-500f, 0, 0);
            trans.DOLocalMove(new Vector3(0, 0f, 0), 0.5f);

            itemIndex++;
            // From the fifth row on, content is moved to 5000 * (items.Count - 3). This happens at
            // once and again after 0.1 s. With 6 pooled rows the position is y = 15000.
            if (itemIndex > 3)
            {
                Sequence seq = DOTween.Sequence();
                seq.SetDelay(0.1f);
                seq.AppendCallback(() =>
                {
                    Debuger.Log(this, Color.green, "verticalScrollbar_2: ", seq);
                    panel.content.localPosition = new Vector3(0, 5000 * (items.Count - 3), 0);
                });

                Debug.Log("items.Count_Cal" + 5000 * (items.Count - 3));
                Debug.Log("items.Count====>: " + items.Count);
                panel.content.localPosition = new Vector3(0, 5000 * (items.Count - 3), 0);

            }
        }
        /// <summary>
        /// Download callback. It keeps the prefab from obj[0] for later openings and builds the
        /// rows. An empty result leaves the panel without rows.
        /// </summary>
        void CreatItemCallback(object[] obj)
        {
            if (obj.Length == 0) return;
            itemRes = obj[0] as GameObject;
            CreatItem();
        }

        /// <summary>
        /// Sorts the stronghold's battles by their buildingActDic value. It lays out claimed rows
        /// (state 2), then unclaimed rows (state 1), and adds a single unfinished row (state 0)
        /// only when nothing is waiting to be claimed. For example, with 5 battles and {a:2, b:1},
        /// the rows are a and b, and itemIndex ends at 2.
        /// </summary>
        void CreatItem()
        {
            doneCfgs = new List<Fuben_Config>();
            doneNotCfgs = new List<Fuben_Config>();
            doneNotGetCfgs = new List<Fuben_Config>();

            itemIndex = 0;

            // A missing key means not finished, a value of 1 means finished but unclaimed, and any
            // other value means claimed.
            for (int i = 0; i < fubenConfigs.Count; i++)
            {
                Fuben_Config cfg = fubenConfigs[i];
                if (strong.buildingActDic.ContainsKey(cfg.ID.ToString()))
                {
                    if (strong.buildingActDic[cfg.ID.ToString()] == 1)
                    {
                        doneNotGetCfgs.Add(cfg);
                    }
                    else
                    {
                        doneCfgs.Add(cfg);
                    }
                }
                else
                {
                    doneNotCfgs.Add(cfg);
                }
            }

            //已完成-已领取
            for (int i = 0; i < doneCfgs.Count; i++)
            {
                GameObject go;
                Fuben_Config cfg = doneCfgs[i];
                // Reuses the pooled row at itemIndex when one exists. Otherwise it instantiates
                // and parents a new row, keeping local layout values.
                if (items.Count >= itemIndex + 1 && items.Count != 0)
                {
                    go = items[itemIndex];
                    go.gameObject.SetActive(true);
                    ItemBattleUI item = go.GetComponent<ItemBattleUI>();
                    item.state = 2;
                    item.Create(cfg);
                }
                else
                {
                    go = GameObject.Instantiate(itemRes);
                    items.Add(go);
                    go.transform.SetParent(panel.content, false);
                    ItemBattleUI item = go.AddComponent<ItemBattleUI>();
                    item.state = 2;
                    item.Create(cfg);
                }

                itemIndex++;
            }
            //已完成-未领取
            for (int i = 0; i < doneNotGetCfgs.Count; i++)
            {
                GameObject go;
                Fuben_Config cfg = doneNotGetCfgs[i];
                // Same pooling rule as the claimed rows, with state 1.
                if (items.Count >= itemIndex + 1 && items.Count != 0)
                {
                    go = items[itemIndex];
                    go.gameObject.SetActive(true);
                    ItemBattleUI item = go.GetComponent<ItemBattleUI>();
                    item.state = 1;
                    item.Create(cfg);
                }
                else
                {
                    go = GameObject.Instantiate(itemRes);
                    items.Add(go);
                    go.transform.SetParent(panel.content, false);
                    ItemBattleUI item = go.AddComponent<ItemBattleUI>();
                    item.state = 1;
                    item.Create(cfg);
                }
                itemIndex++;
            }
            //未完成

            if (doneNotGetCfgs.Count <= 0)
            {
                // Runs once and takes the first unfinished battle, so only one state-0 row is
                // shown at a time. AddItem supplies the next one.
                for (int i = 0; i < 1; i++)
                {
                    GameObject go;
                    Fuben_Config cfg = doneNotCfgs[i];
                    if (items.Count >= itemIndex + 1 && items.Count != 0)
                    {
                        go = items[itemIndex];
                        go.gameObject.SetActive(true);
                        ItemBattleUI item = go.GetComponent<ItemBattleUI>();
                        item.state = 0;
                        item.Create(cfg);
                    }
                    else
                    {
                        go = GameObject.Instantiate(itemRes);
                        items.Add(go);
                        go.transform.SetParent(panel.content, false);
                        ItemBattleUI item = go.AddComponent<ItemBattleUI>();
                        item.state = 0;
                        item.Create(cfg);
                    }
                    itemIndex++;
                }
            }

            // With more than four rows placed, content is scrolled using the pool size
            // items.Count, not itemIndex. The move happens at once and again after a 0.1 s delay.
            if (itemIndex > 3)
            {
                Sequence seq = DOTween.Sequence();
                seq.SetDelay(0.1f);
                seq.AppendCallback(() =>
                {
                    Debuger.Log(this, Color.green, "verticalScrollbar_2: ", seq);
                    panel.content.localPosition = new Vector3(0, 5000 * (items.Count - 3), 0);
                });

                Debug.Log("items.Count_Cal" + 5000 * (items.Count - 3));
                Debug.Log("items.Count====>: " + items.Count);
                panel.content.localPosition = new Vector3(0, 5000 * (items.Count - 3), 0);
            }
        }
        public override void OnLeave()
        {
            base.OnLeave();
        }
        public override void ButtonOpen()
        {
            base.ButtonOpen();
        }
        /// <summary>
        /// Hides every row under content so that pooled rows left over from this opening stay
        /// invisible. It then undoes what OnEnter added: the button listeners, the timer and the
        /// event. It also re-shows the map's stronghold items.
        /// </summary>
        public override void ButtonClose()
        {
            base.ButtonClose();
            for (int i = 0; i < panel.content.childCount; i++)
            {
                panel.content.GetChild(i).gameObject.SetActive(false);
            }
            panel.closeBtn.onClick.RemoveAllListeners();
            panel.closeBtn_2.onClick.RemoveAllListeners();
            timer?.Dispose();

            ManagerBase<GameManager>.instance.SetActiveItemStrongholds(true);
            ManagerBase<EventManager>.instance.RemoveEvent("UIContinuousBattlePanelCtrlAddItem");
        }
        /// <summary>
        /// Attaches the panel component to the created GameObject and keeps a typed reference in
        /// panel. It then runs the base setup steps in a fixed order.
        /// </summary>
        public override void OnCreat(object[] objs)
        {
            base.OnCreat(objs);

            ui = go.AddComponent<UIContinuousBattlePanel>();
            ui.InitPanel(this);
            panel = ui as UIContinuousBattlePanel;

            //显示面板
            ShowUI();

            //按钮点击事件包
            SetBtnClick();

            //文本赋值
            SetTextContent();

            //图片赋值
            SetImgContent();

            //逻辑处理层
            InitLogic();
        }

        public override void InitLogic()
        {
        }

        public override void SetImgContent() { }
        public override void SetTextContent() { }
        public override void SetBtnClick() { }


        /// <summary>
        /// Takes the stronghold id from objs[0]. An empty array keeps the previous id.
        /// </summary>
        public override void SetInfo(object[] objs = null, Action<object[]> callBack = null)
        {
            base.SetInfo(objs, callBack);
            if (objs.Length == 0) return;
            id = (int)objs[0];
        }
    }
}
