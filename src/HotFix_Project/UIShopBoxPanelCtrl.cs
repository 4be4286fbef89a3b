/*
 * Builds a shop panel with one entry per Treasure_Config row and handles claiming or buying each
 * entry. InitLogic clones one of two template objects per row, positions it in a grid and wraps it
 * in a nested ShopBox, which finds its child widgets and wires its buttons. RefreshUI redraws an
 * entry from its config and from the current role's saved shopBoxData record. A click rechecks
 * CheckCanClick and stores the entry in the controller's nowShopBox. It then shows a rewarded ad
 * for moneyType 0, or otherwise opens the reward panel, whose callback RewardGetCallBack charges
 * the cost or updates the dated counter, saves, refreshes every entry and grants the rewards.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using DG.Tweening;
using ILRuntime.Mono.Cecil;
using ILRuntime.Runtime;
using ILRuntime.Runtime.Enviorment;
using HotFix_Project;
using ByteDance.Union;

namespace HotFix_Project
{
    public class UIShopBoxPanelCtrl : CtrlBase
    {
        /// <summary>
        /// Set in OnCreat by casting ui; SetBtnClick and InitLogic read its template, grid and
        /// close-button fields, so they must run after that cast.
        /// </summary>
        UIShopBoxPanel panel;
        TopRoleData topRoleData;

        /// <summary>
        /// On the first call this sets the UI type, no open or close transition and a mask, then
        /// runs base.Init and marks isInit. On later calls it reruns base.Init only when go is
        /// null, so an existing panel object is reused.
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
        }

        public override void OnLeave()
        {
            base.OnLeave();
        }

        /// <summary>
        /// Every entry is redrawn on each opening so counters, greyed buttons and "claimed" labels
        /// match the saved data and the current balances; a rewarded ad is then requested ahead of
        /// any free-entry click.
        /// </summary>
        public override void ButtonOpen()
        {
            base.ButtonOpen();
            foreach (var item in dict_ShopBox)
            {
                item.Value.RefreshUI();
            }
            Demo_RewardVideoAd.Instance.FunctionDispatch("load_reward_ad_v");
        }

        public override void ButtonClose()
        {
            base.ButtonClose();
        }

        /// <summary>
        /// The UIShopBoxPanel component must be added and cast into panel before the setup calls
        /// below, since they read its fields.
        /// </summary>
        public override void OnCreat(object[] objs)
        {
            base.OnCreat(objs);
            ui = go.AddComponent<UIShopBoxPanel>();
            ui.InitPanel(this);
            panel = ui as UIShopBoxPanel;
            SetBtnClick();
            SetTextContent();
            SetImgContent();
            InitLogic();
            ShowUI();
        }

        /// <summary>
        /// Lays entries out top to bottom and stores one ShopBox per config ID. A goods row takes a
        /// full row, and the next row starts 195 lower. Boxes go three per row at x = 0, 185 and
        /// 370, and the next row starts 230 lower. countY counts boxes in the current row. Example
        /// sequence goods, box, box, box, box: goods at y 0; boxes at (0,-195), (185,-195),
        /// (370,-195); the fourth box finds countY 3 and wraps to (0,-425).
        /// </summary>
        public override void InitLogic()
        {
            if (dict_ShopBox == null)
            {
                dict_ShopBox = new Dictionary<int, ShopBox>();
            }
            // Reuses the dictionary across rebuilds; Add below throws if two config rows share an
            // ID.
            dict_ShopBox.Clear();
            var list = ManagerBase<XmlManager>.instance.GetConfigList<Treasure_Config>();
            Treasure_Config prevConfig = null;
            Treasure_Config config = null;
            GameObject itemGo = null;
            float offsetY = 0f;
            int countY = 0;
            for (int i = 0; i < list.Count; i++)
            {
                config = list[i] as Treasure_Config;
                if (config.type == (int)Enum_GoodType.goods)
                {
                    itemGo = GameObject.Instantiate(panel.trs_demo1.gameObject);
                }
                else if (config.type == (int)Enum_GoodType.box)
                {
                    itemGo = GameObject.Instantiate(panel.trs_demo2.gameObject);
                }
                GameExtra.Identity(itemGo.transform, panel.trs_grid);
                itemGo.SetActive(true);


                // The first row always sits at y 0; if it is a box it counts as the first box of
                // that row.
                if (prevConfig == null)
                {
                    itemGo.transform.localPosition = new Vector3(0, offsetY, 0);
                    if (config.type == (int)Enum_GoodType.box)
                    {
                        countY++;
                    }
                }
                else
                {
                    // After a goods row every item drops 195, and a box here starts a new row at x
                    // 0.
                    if (prevConfig.type == (int)Enum_GoodType.goods)
                    {
                        offsetY -= 195f;
                        if (config.type == (int)Enum_GoodType.goods)
                        {
                            itemGo.transform.localPosition = new Vector3(0, offsetY, 0);
                            countY = 0;
                        }
                        else if (config.type == (int)Enum_GoodType.box)
                        {
                            itemGo.transform.localPosition = new Vector3(0, offsetY, 0);
                            countY++;
                        }
                    }
                    else if (prevConfig.type == (int)Enum_GoodType.box)
                    {
                        if (config.type == (int)Enum_GoodType.goods)
                        {
                            offsetY -= 230;
                            itemGo.transform.localPosition = new Vector3(0, offsetY, 0);
                            countY = 0;
                        }
                        else if (config.type == (int)Enum_GoodType.box)
                        {

                            // countY never exceeds 3 here, so the modulo always yields 0 and the
                            // row wraps to its first column.
                            if (countY >= 3)
                            {
                                offsetY -= 230;
                                countY = (countY) % 3;

                            }
                            itemGo.transform.localPosition = new Vector3(countY * 185, offsetY, 0);
                            countY++;
                        }
                    }

                }
                // prevConfig drives the spacing choice for the next row, so it must be updated
                // before the next iteration.
                prevConfig = config;

                ShopBox shopBox = new ShopBox(config, itemGo.transform);
                dict_ShopBox.Add(config.ID, shopBox);
            }
            // offsetY is the y of the last row, so the grid's height becomes its absolute value
            // (425 in the example above).
            panel.trs_grid.rectTransform().sizeDelta = new Vector2(0, -offsetY);
            // The top role bar is attached to this panel, and its menu callback goes to
            // OnTopMenuDown.
            topRoleData = GameExtra.AddTopRoleData(trs, OnTopMenuDown);
            //按UI比例匹配各个设备
            GameExtra.AutoScaleWithScreen(panel.trs_full, Enum_uiAutoScaleWith.all);
        }

        public override void SetImgContent()
        {

        }

        public override void SetTextContent()
        {

        }

        public override void SetBtnClick()
        {
            panel.btn_close.onClick.AddListener(() => { CloseUI(); });
        }

        public override void SetInfo(object[] objs = null, Action<object[]> callBack = null)
        {
            base.SetInfo(objs, callBack);
        }
        /// <summary>
        /// 控制精灵Ui点击
        /// </summary>
        /// <param name="objs"></param>
        void OnTopMenuDown(object[] objs)
        {
            // objs[0] is expected to be an ItemTopRoleData. Its sorting order becomes this
            // canvas's order plus its sibling index, so it draws relative to this panel. It is
            // then rescaled to the screen, and its powerCircle child is hidden.
            ItemTopRoleData itd = objs[0] as ItemTopRoleData;
            GameExtra.AddUIDepth(itd.transform, canvas.sortingOrder + itd.transform.GetSiblingIndex(), true);
            GameExtra.AutoScaleWithScreen(itd.transform, Enum_uiAutoScaleWith.all);//在自己上面的另外一个渲染器设置其大小
            itd.transform.Find("trs/powerCircle").gameObject.SetActive(false);
        }

        /// <summary>
        /// Set by ShopBox.OnClickBtn just before the ad or the reward panel opens;
        /// RewardGetCallBack and LookADCallBack read it, so it is null until the first click.
        /// </summary>
        ShopBox nowShopBox;

        /// <summary>
        /// Runs when the reward panel finishes and charges for nowShopBox according to its
        /// moneyType. Type 0 counts ad claims per day, types 1 and 2 deduct coin or gold, and type
        /// 3 stamps a claim date. All entries are then redrawn and the rewards in objs[0] are
        /// granted.
        /// </summary>
        public void RewardGetCallBack(object[] objs)
        {
            Debug.Log("领取完奖励回调");
            //消耗货币
            switch (nowShopBox.config.moneyType)
            {
                case 0:
                    // Records live under the current role (dictRole keyed by lastUserName) and are
                    // keyed by the config ID as a string; a missing role entry throws.
                    if (!ManagerBase<RoleManager>.instance.localData.dictRole[ManagerBase<RoleManager>.instance.localData.lastUserName].shopBoxData.dict_shopBox.ContainsKey(nowShopBox.config.ID.ToString()))
                    {
                        ShopBoxItem item = new ShopBoxItem();
                        DateTime now = DateTime.Now;
                        // Dates are stored as year-month-day with no zero padding. They are
                        // matched by string equality here and in RefreshUI, and compared with
                        // GameCommon.CompareDate in CheckCanClick.
                        string date = now.Year + "-" + now.Month + "-" + now.Day;
                        item.date = date;
                        item.adNum++;
                        ManagerBase<RoleManager>.instance.localData.dictRole[ManagerBase<RoleManager>.instance.localData.lastUserName].shopBoxData.dict_shopBox.Add(nowShopBox.config.ID.ToString(), item);
                    }
                    else
                    {
                        var item = ManagerBase<RoleManager>.instance.localData.dictRole[ManagerBase<RoleManager>.instance.localData.lastUserName].shopBoxData.dict_shopBox[nowShopBox.config.ID.ToString()];
                        DateTime now = DateTime.Now;
                        string newdate = now.Year + "-" + now.Month + "-" + now.Day;
                        // A record from an earlier day restarts the count at 1, so the daily limit
                        // resets with the date.
                        if (item.date == newdate)
                        {
                            item.adNum++;
                        }
                        else
                        {
                            item.adNum = 1;
                        }
                        item.date = newdate;
                        ManagerBase<RoleManager>.instance.localData.dictRole[ManagerBase<RoleManager>.instance.localData.lastUserName].shopBoxData.dict_shopBox[nowShopBox.config.ID.ToString()] = item;
                    }
                    // Saves the changed record so the count survives a restart.
                    ManagerBase<RoleManager>.instance.Save();

                    break;
                case 1:
                    // Negative Add deducts the price; CheckCanClick has already confirmed the
                    // balance covers it.
                    ManagerBase<PropManager>.instance.Add(Enum_Prop.Coin, -nowShopBox.config.moneyNum);
                    break;
                case 2:
                    ManagerBase<PropManager>.instance.Add(Enum_Prop.Gold, -nowShopBox.config.moneyNum);
                    break;
                case 3:
                    // For type 3, CheckCanClick reads only the stored date, so stamping today
                    // blocks another claim until the date changes; adNum is written but not read
                    // by that check.
                    if (!ManagerBase<RoleManager>.instance.localData.dictRole[ManagerBase<RoleManager>.instance.localData.lastUserName].shopBoxData.dict_shopBox.ContainsKey(nowShopBox.config.ID.ToString()))
                    {
                        DateTime dateTime = DateTime.Now;
                        string date = dateTime.Year + "-" + dateTime.Month + "-" + dateTime.Day;
                        ShopBoxItem item = new ShopBoxItem();
                        item.date = date;
                        item.adNum = 3;
                        ManagerBase<RoleManager>.instance.localData.dictRole[ManagerBase<RoleManager>.instance.localData.lastUserName].shopBoxData.dict_shopBox.Add(nowShopBox.config.ID.ToString(), item);
                    }
                    else
                    {
                        DateTime dateTime = DateTime.Now;
                        string date = dateTime.Year + "-" + dateTime.Month + "-" + dateTime.Day;
                        var item = ManagerBase<RoleManager>.instance.localData.dictRole[ManagerBase<RoleManager>.instance.localData.lastUserName].shopBoxData.dict_shopBox[nowShopBox.config.ID.ToString()];
                        item.date = date;
                        item.adNum++;
                        ManagerBase<RoleManager>.instance.localData.dictRole[ManagerBase<RoleManager>.instance.localData.lastUserName].shopBoxData.dict_shopBox[nowShopBox.config.ID.ToString()] = item;

                    }
                    ManagerBase<RoleManager>.instance.Save();
                    break;
            }
            // Entries are redrawn before the rewards are added, after the charge or record update,
            // so buttons and counters show the new state.
            foreach (var item in dict_ShopBox)
            {
                item.Value.RefreshUI();
            }
            //领取奖励
            var shopData = objs[0] as List<Drop_Config.ItemRewardClass>;
            // objs[0] is expected to be the List<Drop_Config.ItemRewardClass> given to the reward
            // panel; each item is added by its id and count.
            for (int i = 0; i < shopData.Count; i++)
            {
                Drop_Config.ItemRewardClass specifyReward = shopData[i];
                ManagerBase<PropManager>.instance.Add(specifyReward.id, shopData[i].count);
            }

        }

        /// <summary>
        /// Requests the next rewarded ad, then opens the reward panel for nowShopBox's rewards with
        /// RewardGetCallBack as the completion callback; nowShopBox must already be set.
        /// </summary>
        public void LookADCallBack()
        {
            Demo_RewardVideoAd.Instance.FunctionDispatch("load_reward_ad_v");
            ManagerBase<UIManager>.instance.OpenUI(ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIRewardGetPanel), new object[] { nowShopBox.config.getReward }, RewardGetCallBack, false);
        }


        /// <summary>
        /// Keyed by Treasure_Config.ID and rebuilt by InitLogic; ButtonOpen and RewardGetCallBack
        /// refresh every value in it.
        /// </summary>
        public Dictionary<int, ShopBox> dict_ShopBox;
        /// <summary>
        /// Wraps one cloned entry. The constructor looks up children by fixed paths, so each
        /// template must contain them, or GetComponent on a null Find result throws.
        /// </summary>
        public class ShopBox
        {
            public Treasure_Config config;
            public Transform trs;
            public Image imgIconBg;
            public Image imgIcon;
            public Image imgNameBg;
            public Text textName;
            public Text textTip;
            public Button btnTip;
            public Button btnLingqu;
            public Button btnMianfei;
            public Button btnRes;
            public Text textLingqu;
            public Text textRes;
            public Image imgRes;
            public Image imgSign;
            public ShopBox(Treasure_Config _config, Transform _trs)
            {
                config = _config;
                trs = _trs;
                imgIconBg = trs.Find("imgIconBg").GetComponent<Image>();
                imgIcon = trs.Find("imgIcon").GetComponent<Image>();
                imgNameBg = trs.Find("imgNameBg").GetComponent<Image>();
                textName = trs.Find("textName").GetComponent<Text>();
                textTip = trs.Find("textTip").GetComponent<Text>();
                btnTip = trs.Find("btnTip").GetComponent<Button>();
                btnLingqu = trs.Find("btnLingqu").GetComponent<Button>();
                btnMianfei = trs.Find("btnMianfei").GetComponent<Button>();
                btnRes = trs.Find("btnRes").GetComponent<Button>();
                textLingqu = trs.Find("btnLingqu/textLingqu").GetComponent<Text>();
                textRes = trs.Find("btnRes/textRes").GetComponent<Text>();
                imgRes = trs.Find("btnRes/imgRes").GetComponent<Image>();
                imgSign = trs.Find("imgSign").GetComponent<Image>();

                // The tip button only logs the entry's ID and name.
                btnTip.onClick.AddListener(() =>
                {
                    Debug.Log("点击" + config.ID + config.name);
                });
                // Claim, free and price buttons all route to OnClickBtn; RefreshUI shows only the
                // one that matches moneyType.
                btnLingqu.onClick.AddListener(() =>
                {
                    Debug.Log("点击领取");
                    OnClickBtn();
                });
                btnMianfei.onClick.AddListener(() =>
                {
                    Debug.Log("点击免费");
                    OnClickBtn();
                });
                btnRes.onClick.AddListener(() =>
                {
                    Debug.Log("点击资源");
                    OnClickBtn();
                });

            }

            /// <summary>
            /// iconBG "0" and the literal text "null" in signImg hide their images; other values
            /// load sprites from the shop atlas at native size.
            /// </summary>
            public void RefreshUI()
            {
                //初始化界面数据
                if (config.iconBG == "0")
                {
                    imgIconBg.gameObject.SetActive(false);
                }
                else
                {
                    ManagerBase<SpriteManager>.instance.SetImgSprite(imgIconBg, Enum_Altas.altas_ShopBox.ToString(), config.iconBG);
                    imgIconBg.gameObject.SetActive(true);
                    imgIconBg.SetNativeSize();
                }
                if (config.signImg == "null")
                {
                    imgSign.gameObject.SetActive(false);
                }
                else
                {
                    imgSign.gameObject.SetActive(true);
                    ManagerBase<SpriteManager>.instance.SetImgSprite(imgSign, Enum_Altas.altas_ShopBox.ToString(), config.signImg);
                    imgSign.SetNativeSize();
                }
                ManagerBase<SpriteManager>.instance.SetImgSprite(imgIcon, Enum_Altas.altas_ShopBox.ToString(), config.img);
                imgIcon.SetNativeSize();
                ManagerBase<SpriteManager>.instance.SetImgSprite(imgNameBg, Enum_Altas.altas_ShopBox.ToString(), config.nameBG);
                imgNameBg.SetNativeSize();
                textName.text = config.name;
                // Availability is computed once and drives the text and greyed material of the
                // type 0 and type 3 branches.
                bool canClick = CheckCanClick();

                switch (config.moneyType)
                {
                    case 0:
                        // This text is replaced in both branches below.
                        textTip.text = string.Format("今日剩余次数{0}", 111);
                        btnLingqu.gameObject.SetActive(false);
                        btnMianfei.gameObject.SetActive(true);
                        btnRes.gameObject.SetActive(false);
                        if (canClick)
                        {
                            int num = 0;

                            // Today's count comes only from a record dated today; a missing or
                            // older record counts as 0. Example: adNum 5 with 2 claims today shows
                            // 3.
                            if (ManagerBase<RoleManager>.instance.localData.dictRole[ManagerBase<RoleManager>.instance.localData.lastUserName].shopBoxData.dict_shopBox.ContainsKey(config.ID.ToString()))
                            {
                                var item = ManagerBase<RoleManager>.instance.localData.dictRole[ManagerBase<RoleManager>.instance.localData.lastUserName].shopBoxData.dict_shopBox[config.ID.ToString()];
                                var now = DateTime.Now;
                                string date = now.Year + "-" + now.Month + "-" + now.Day;
                                if (item.date == date)
                                {
                                    num = item.adNum;
                                }

                            }
                            textTip.text = string.Format("今日剩余次数:{0}", config.adNum - num);
                            btnMianfei.GetComponent<Image>().material = null;
                        }
                        else
                        {
                            textTip.text = string.Format("今日剩余次数{0}", 0);
                            // The grey material only marks the button; clicks still reach
                            // OnClickBtn, which rechecks.
                            btnMianfei.GetComponent<Image>().material = ManagerBase<MaterialManager>.instance.GetMaterial("material_grey");
                        }
                        break;
                    case 1:
                        textTip.text = "";
                        btnLingqu.gameObject.SetActive(false);
                        btnMianfei.gameObject.SetActive(false);
                        btnRes.gameObject.SetActive(true);
                        // Types 1 and 2 differ only in the coin or gold icon; the price text is
                        // moneyNum.
                        ManagerBase<SpriteManager>.instance.SetImgSprite(imgRes, Enum_Altas.altas_Common.ToString(), "Common_img_money");
                        imgRes.SetNativeSize();
                        textRes.text = config.moneyNum.ToString();
                        break;
                    case 2:
                        textTip.text = "";
                        btnLingqu.gameObject.SetActive(false);
                        btnMianfei.gameObject.SetActive(false);
                        btnRes.gameObject.SetActive(true);
                        ManagerBase<SpriteManager>.instance.SetImgSprite(imgRes, Enum_Altas.altas_Common.ToString(), "Common_img_gold");
                        imgRes.SetNativeSize();
                        textRes.text = config.moneyNum.ToString();
                        break;
                    case 3:
                        textTip.text = "";
                        btnLingqu.gameObject.SetActive(true);
                        btnMianfei.gameObject.SetActive(false);
                        btnRes.gameObject.SetActive(false);
                        // Type 3 allows one claim per calendar day and labels the button as
                        // claimed otherwise.
                        if (canClick)
                        {
                            btnLingqu.GetComponent<Image>().material = null;
                            textLingqu.text = "领   取";
                        }
                        else
                        {
                            btnLingqu.GetComponent<Image>().material = ManagerBase<MaterialManager>.instance.GetMaterial("material_grey");
                            textLingqu.text = "已领取";

                        }
                        break;
                }
            }
            /// <summary>
            /// Rechecks availability at click time, because balances or counts may have changed
            /// since the last redraw. The entry is stored in the controller fetched from
            /// CtrlManager, which receives the callbacks.
            /// </summary>
            void OnClickBtn()
            {
                if (CheckCanClick())
                {
                    if (config.moneyType == 0)
                    {

                        (ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIShopBoxPanel) as UIShopBoxPanelCtrl).nowShopBox = this;
                        Debug.Log("点击观看广告");
                        // Type 0 shows an ad only when the network is available; otherwise a tip
                        // asks the player to check the network, and nothing is charged.
                        if (UIRoot.NetAvailable)
                        {
                            Demo_RewardVideoAd.Instance.FunctionDispatch("show_express_reward_ad");
                        }
                        else
                        {
                            GameCommon.ShowTip(new object[] { 0, "广告加载中，请检查网络情况" }, null);
                        }
                    }
                    else
                    {
                        var ctrl = ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIShopBoxPanel) as UIShopBoxPanelCtrl;
                        ctrl.nowShopBox = this;
                        // Opens the reward panel directly; the charge happens afterwards in
                        // RewardGetCallBack.
                        ManagerBase<UIManager>.instance.OpenUI(ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIRewardGetPanel), new object[] { config.getReward }, ctrl.RewardGetCallBack, false);
                    }
                }
                else
                {
                    // Only coin and gold shortages show a tip; types 0 and 3 fail silently.
                    switch (config.moneyType)
                    {
                        case 1:
                            GameCommon.ShowTip(new object[] { 0, "铜币不足！" }, null);
                            break;
                        case 2:
                            GameCommon.ShowTip(new object[] { 0, "元宝不足！" }, null);
                            break;
                    }
                }
            }
            /// <summary>
            /// Type 0: true with no record, or with a record from an earlier day, or with one from
            /// today whose adNum is below config.adNum. Types 1 and 2: true when the balance is at
            /// least moneyNum. Type 3: true with no record or a record from an earlier day. Any
            /// other type returns false.
            /// </summary>
            public bool CheckCanClick()
            {
                switch (config.moneyType)
                {
                    case 0:

                        if (!ManagerBase<RoleManager>.instance.localData.dictRole[ManagerBase<RoleManager>.instance.localData.lastUserName].shopBoxData.dict_shopBox.ContainsKey(config.ID.ToString()))
                        {
                            return true;
                        }
                        else
                        {
                            string date = ManagerBase<RoleManager>.instance.localData.dictRole[ManagerBase<RoleManager>.instance.localData.lastUserName].shopBoxData.dict_shopBox[config.ID.ToString()].date;
                            var now = DateTime.Now;
                            string newdate = (now.Year) + "-" + DateTime.Now.Month + "-" + DateTime.Now.Day;
                            int res = GameCommon.CompareDate(date, newdate);
                            // A negative result means the stored date is earlier, so the daily
                            // limit has reset; a date later than today blocks claims.
                            if (res < 0)
                            {
                                return true;
                            }
                            else if (res == 0)
                            {
                                if (ManagerBase<RoleManager>.instance.localData.dictRole[ManagerBase<RoleManager>.instance.localData.lastUserName].shopBoxData.dict_shopBox[config.ID.ToString()].adNum < config.adNum)
                                {
                                    return true;
                                }
                                return false;
                            }
                            return false;
                        }
                    case 1:

                        if (ManagerBase<PropManager>.instance.GetPropCount(Enum_Prop.Coin) >= config.moneyNum)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    case 2:
                        if (ManagerBase<PropManager>.instance.GetPropCount(Enum_Prop.Gold) >= config.moneyNum)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    case 3:

                        if (!ManagerBase<RoleManager>.instance.localData.dictRole[ManagerBase<RoleManager>.instance.localData.lastUserName].shopBoxData.dict_shopBox.ContainsKey(config.ID.ToString()))
                        {
                            return true;
                        }
                        else
                        {
                            string date = ManagerBase<RoleManager>.instance.localData.dictRole[ManagerBase<RoleManager>.instance.localData.lastUserName].shopBoxData.dict_shopBox[config.ID.ToString()].date;

                            var now = DateTime.Now;
                            string newdate = (now.Year) + "-" + DateTime.Now.Month + "-" + DateTime.Now.Day;
                            int res = GameCommon.CompareDate(date, newdate);
                            if (res < 0)
                            {
                                return true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                    default:

                        return false;

                }

            }

        }
    }
}
