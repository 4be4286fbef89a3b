/*
 * Controls a popup that offers a rewarded video ad for coin or gold. SetInfo must run before
 * ButtonOpen, because it loads the Adbutton_Config that every later step reads from adCfg. Opening
 * fills the text, image and reward amount from that config and asks Demo_RewardVideoAd to load an
 * ad. The accept button shows the ad only when UIRoot.NetAvailable is true. GetADReward grants the
 * resource and closes the popup. Closing hides the matching ad entry on the main panel and sets a
 * timer to show that entry again after the config's intervalTime.
 */
using System;
using UnityEngine;
using ByteDance.Union;
using UnityEngine.UI;

namespace HotFix_Project
{
    /// <summary>
    /// ADPanel控制器
    /// </summary>
    public class UIADPanelCtrl : CtrlBase
    {
        private UIADPanel panel;
        private Adbutton_Config adCfg;
        
        #region 重写方法
        /// <summary>
        /// 初始化方法,目的是为Init赋值
        /// </summary>
        /// <param name="_uiOpenApi">打开方式</param>
        public override void Init(Enum_uiOpenApi _uiOpenApi)
        {
            // uiOpenApi is refreshed on every call, so the same controller can be reopened through
            // a different API.
            uiOpenApi = _uiOpenApi;
            // The fixed settings are applied only once. A later Init reloads the prefab only when
            // go is null, meaning the panel object no longer exists.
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
        /// <summary>
        /// 注册事件
        /// </summary>
        public override void RegisterEvent()
        {
            base.RegisterEvent();
        }
        /// <summary>
        /// 进来之前的动画
        /// </summary>
        public override void OnEnter()
        {
            base.OnEnter();
        }
        /// <summary>
        /// 离开后的动画
        /// </summary>
        public override void OnLeave()
        {
            base.OnLeave();
        }
        #region 控制器会有开启和关闭的过程，展示一个缓动UI打开或关闭过程
        /// <summary>
        /// 按钮点击动画打开
        /// </summary>
        public override void ButtonOpen()
        {
            base.ButtonOpen();
            RefreshShow();
            // The load request is sent each time the popup opens, after the content has been
            // refreshed.
            Singeton<Demo_RewardVideoAd>.Instance.FunctionDispatch("load_reward_ad_v");
        }
        /// <summary>
        /// 按钮点击动画关闭
        /// </summary>
        public override void ButtonClose()
        {
            base.ButtonClose();
            // The cast yields null if the main panel controller is not a UIMainPanelCtrl, and the
            // Hide calls would then throw.
            UIMainPanelCtrl uiMainPanelCtrl = ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIMainPanel) as UIMainPanelCtrl;
            // Only config IDs 1 to 3 map to a main-panel ad entry; any other ID hides nothing.
            if (adCfg.ID == 1)
            {
                uiMainPanelCtrl.HideAD1();
            }
            else if (adCfg.ID==2)
            {
                uiMainPanelCtrl.HideAD2();
            }
            else if (adCfg.ID==3)
            {
                uiMainPanelCtrl.HideAD3();
            }
            // The re-show timer is scheduled on every close, including after a reward has been
            // granted, because GetADReward also ends in CloseUI.
            CheckNextShow();
        }
        #endregion

        /// <summary>
        /// 设置prefab完成时
        /// </summary>
        /// <param name="objs"></param>
        public override void OnCreat(object[] objs)
        {
            // The base call must come first, since it creates go, which the view component is
            // added to.
            base.OnCreat(objs);
            ui = go.AddComponent<UIADPanel>();
            ui.InitPanel(this);
            panel = ui as UIADPanel;
            // ShowUI runs before the listeners are attached, so the panel is handed to UIManager
            // while its buttons still have no handlers.
            ShowUI();
            SetBtnClick();
            SetTextContent();
            SetImgContent();
            InitLogic();
        }
        /// <summary>
        /// 初始化逻辑
        /// </summary>
        public override void InitLogic()
        {
            
        }
        /// <summary>
        /// 设置图片内容
        /// </summary>
        public override void SetImgContent()
        {

        }
        /// <summary>
        /// 设置文本内容
        /// </summary>
        public override void SetTextContent()
        {
        }
        /// <summary>
        /// 设置事件点击
        /// </summary>
        public override void SetBtnClick()
        {
            // The listeners are added to the buttons of the freshly instantiated prefab, so each
            // rebuilt panel gets exactly one set.
            panel.btn_close.onClick.AddListener(() => { CloseUI(); });
            panel.btn_accept.onClick.AddListener(() => {
                Debug.Log("点击观看广告");
                // Without network the ad is not requested, and a tip with code 0 tells the player
                // to check the connection.
                if (UIRoot.NetAvailable)
                {
                    Singeton<Demo_RewardVideoAd>.Instance.FunctionDispatch("show_express_reward_ad");

                }
                else
                {
                    GameCommon.ShowTip(new object[] { 0, "广告加载中，请检查网络情况" });
                }
            });
        }

        /// <summary>
        /// 设置一些比较稳定的参数
        /// </summary>
        public override void SetInfo(object[] objs = null, Action<object[]> callBack = null)
        {
            base.SetInfo(objs, callBack);
            // objs[0] must be a boxed int config ID. A null array throws NullReferenceException
            // and a non-int throws InvalidCastException.
            int id = (int)objs[0];
            adCfg = ManagerBase<XmlManager>.instance.GetConfigData<Adbutton_Config>(id);
        }

        private void RefreshShow()
        {
            if (adCfg != null)
            {
                panel.text_title.text = adCfg.adName;
                panel.text_content.text = adCfg.text;
                ManagerBase<SpriteManager>.instance.SetImgSprite(panel.img_ad, adCfg.altasName, adCfg.imgName);
                // imgPos must hold at least three comma-separated numbers, x,y,z, for example
                // "0,120,0"; fewer parts make the indexing throw.
                string[] poss = adCfg.imgPos.Split(',');
                panel.img_ad.transform.localPosition = new Vector3(float.Parse(poss[0]), float.Parse(poss[1]), float.Parse(poss[2]));

                // money 1 selects the Common_img_money sprite and 2 the Common_img_gold sprite;
                // other values leave img_res as it was.
                switch (adCfg.money)
                {
                    case 1:
                        ManagerBase<SpriteManager>.instance.SetImgSprite(panel.img_res, Enum_Altas.altas_Common.ToString(), "Common_img_money");
                        break;
                    case 2:
                        ManagerBase<SpriteManager>.instance.SetImgSprite(panel.img_res, Enum_Altas.altas_Common.ToString(), "Common_img_gold");
                        break;
                }
                // SetNativeSize runs after the sprites are assigned, so each image takes its new
                // sprite's pixel size.
                panel.img_ad.SetNativeSize();
                panel.img_res.SetNativeSize();

                CalculateRes();
            }
            else
            {
                Debug.LogError("adCfg不应该为空");
            }
        }

        private void CalculateRes()
        {
            if (adCfg != null)
            {
                float val = 0;
                // type 1 gives the flat amount num, and type 2 scales num by
                // GameCommon.GetAllPower(). type 3 and any other value leave the amount at 0.
                switch (adCfg.type)
                {
                    case 1:
                        val = adCfg.num;
                        break;
                    case 2:
                        val = GameCommon.GetAllPower() * adCfg.num;
                        break;
                    case 3:
                        break;
                }
                panel.text_res.text = GetResStr(val);
            }
        }

        /// <summary>
        /// Values from ten thousand up are shown in units of 万 (10,000), truncated rather than
        /// rounded, with two decimals below 100,000, one decimal below 1,000,000 and none above.
        /// </summary>
        private string GetResStr(float _num)
        {
            int num = Mathf.FloorToInt(_num);
            if (num < 10000)
            {
                return num.ToString();
            }
            else if (num < 100000)
            {
                // For 12345: part1 = 1, part2 = 2345 / 1000 = 2 and part3 = 345 / 100 = 3, giving
                // "1.23万".
                int part1 = num / 10000;
                int part2 = num % 10000 / 1000;
                int part3 = num % 1000 / 100;
                return $"{part1}.{part2}{part3}万";
            }
            else if (num < 1000000)
            {
                // For 123456: part1 = 1, part2 = 23456 / 10000 = 2 and part3 = 3456 / 1000 = 3,
                // giving "12.3万".
                int part1 = num / 100000;
                int part2 = num % 100000 / 10000;
                int part3 = num % 10000 / 1000;
                return $"{part1}{part2}.{part3}万";
            }
            else
            {
                // For 1234567, integer division gives 123, so the text is "123万". Negative amounts
                // fall into the first branch and print as is.
                return (num / 10000) + "万";
            }
        }

        private void CheckNextShow()
        {
            // intervalTime is passed unchanged as the TimerManager delay.
            int time = adCfg.intervalTime;
            UIMainPanelCtrl uiMainPanelCtrl = ManagerBase<CtrlManager>.instance.GetCtrl(Enum_ui.UIMainPanel) as UIMainPanelCtrl;

            if (adCfg.ID == 1)
            {
                ManagerBase<TimerManager>.instance.AddTimer(time, uiMainPanelCtrl.ShowAD1);
            }
            else if (adCfg.ID == 2)
            {
                ManagerBase<TimerManager>.instance.AddTimer(time, uiMainPanelCtrl.ShowAD2);
            }
            else if (adCfg.ID == 3)
            {
                ManagerBase<TimerManager>.instance.AddTimer(time, uiMainPanelCtrl.ShowAD3);
            }
        }

        /// <summary>
        /// 领取奖励
        /// </summary>
        public void GetADReward()
        {
            // This repeats the CalculateRes rule, so the granted amount matches the one displayed,
            // before truncation.
            float val = 0;
            switch (adCfg.type)
            {
                case 1:
                    val = adCfg.num;
                    break;
                case 2:
                    val = GameCommon.GetAllPower() * adCfg.num;
                    break;
                case 3:
                    break;
            }

            switch (adCfg.money)
            {
                case 1:
                    // (int)val truncates toward zero, so a displayed 12.3万 from 123456.7 grants
                    // 123456.
                    ManagerBase<PropManager>.instance.Add(Enum_Prop.Coin, (int)val);
                    GameCommon.ShowTip(new object[] { 2, "Coin" });
                    break;
                case 2:
                    ManagerBase<PropManager>.instance.Add(Enum_Prop.Gold, (int)val);
                    GameCommon.ShowTip(new object[] { 2, "Gold" });
                    break;
            }
            // Closing here starts the ButtonClose path, which hides the main-panel entry and
            // schedules it to reappear.
            CloseUI();
        }
        #endregion
    }
}
