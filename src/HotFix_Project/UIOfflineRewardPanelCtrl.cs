/*
 * Offline-reward dialog: it shows how long the player was away and the coins earned, and credits
 * those coins when it closes. SetInfo supplies the offline seconds, and InitLogic caps them with
 * config row 4, computes the reward, and fills the text and bar. ButtonClose adds the reward to
 * the Coin prop and shows a tip.
 */
using System;
using UnityEngine;
namespace HotFix_Project
{
    /// <summary>
    /// 离线奖励界面
    /// </summary>
    public class UIOfflineRewardPanelCtrl : CtrlBase
    {
        private UIOfflineRewardPanel panel;

        /// <summary>
        /// Offline seconds, parsed from SetInfo's first argument. If SetInfo has not run before
        /// InitLogic, this is still 0 and so is the reward.
        /// </summary>
        private int intervalTime;//离线时间
        private int rewardMoney;//离线获得钱的总数量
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
            else if (go == null)
            {
                base.Init(_uiOpenApi);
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


        public override void ButtonOpen()
        {
            base.ButtonOpen();
        }


        public override void ButtonClose()
        {
            base.ButtonClose();
            //增加获得的金币
            ManagerBase<PropManager>.instance.Add(Enum_Prop.Coin, rewardMoney);
            Debug.Log("rewardMoney: " + rewardMoney);
            GameCommon.ShowTip(new object[] { 2, "Coin" }, null);
        }

        public override void OnCreat(params object[] objs)
        {
            base.OnCreat(objs);
            ui = go.AddComponent<UIOfflineRewardPanel>();
            ui.InitPanel(this);
            panel = ui as UIOfflineRewardPanel;
            ShowUI();
            SetBtnClick();
            SetTextContent();
            SetImgContent();
            InitLogic();
        }



        public override void InitLogic()
        {
            Adbutton_Config config = ManagerBase<XmlManager>.instance.GetConfigData<Adbutton_Config>(4);
            // Capping at config.maxTime limits the reward, and keeps the bar fill at most 1
            // further down.
            if (intervalTime > config.maxTime)
            {
                intervalTime = config.maxTime;
            }
            //注册三个关闭按钮
            panel.closeBtn.onClick.AddListener(Close);
            panel.doneBtn.onClick.AddListener(Close);
            panel.btn_close1.onClick.AddListener(Close);

            // The cast truncates. For example, power 100, coefficient 0.5 and 3600 s give 100 ×
            // 0.5 × 3600 / 60 = 3000.
            rewardMoney = (int)GetRewardMoney(intervalTime, config.num);
            // Amounts above 9999 are shown in units of 10,000 (万) by dropping the last four digits
            // without rounding: 123456 becomes "X12万".
            if (rewardMoney > 9999)
            {
                string moneyStr = rewardMoney.ToString();
                panel.moneyText.text = String.Format("X{0}{1}", moneyStr.Substring(0, moneyStr.Length - 4), '万');
            }
            else {
                panel.moneyText.text = String.Format("X{0}", rewardMoney);
            }
      

            //离线时间
            panel.sliderText.text = TimeUtils.SecondToHour(intervalTime);
            panel.maxTime.text = String.Format("上限时间{0}小时", TimeUtils.SecondToHourInt(config.maxTime));
            // For example, 7200 s against a 14400 s cap fills the bar half way.
            float fillAmount = (float)intervalTime / (float)config.maxTime;
            panel.fill.fillAmount = fillAmount;
        }


        /// <summary>
        /// 获取总的奖励金额（氪金点）
        /// </summary>
        /// <param name="time">离线时间（秒）</param>
        /// <param name="coefficient">玩家每分钟获得氪金点系数</param>
        /// <returns></returns>
        private float GetRewardMoney(int time, float coefficient)
        {
            //N ＝ P × V × T / 60
            //N代表取到的氪金点
            //P代表玩家总火力
            //V代表系数
            //T代表玩家离线时间（秒）
            return GameCommon.GetAllPower() * coefficient * time / 60f;
        }

        public void Close()
        {
            ManagerBase<UIManager>.instance.CloseUI(this);
        }

        public override void SetImgContent()
        {

        }

        public override void SetTextContent()
        {

        }

        public override void SetBtnClick()
        {
        }

        public override void SetInfo(object[] objs = null, Action<object[]> callBack = null)
        {
            base.SetInfo(objs, callBack);
            // The first argument is read through ToString and int.Parse, so both an int and a
            // numeric string are accepted.
            intervalTime = int.Parse(objs[0].ToString());
        }
    }
}
