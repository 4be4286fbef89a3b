/*
 * Top bar showing coin, gold and power totals plus a map occupation percentage. Awake finds the
 * texts and registers for the power-value event. Start fits the bar into the screen's safe area,
 * resolves the current role and subscribes to coin, gold and power changes. Each handler is kept
 * in a field so OnDestroy can remove the same delegate instances. Incoming power values are
 * animated from the last target to the new one.
 */
using DG.Tweening;
using ILRuntimeDemo;
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace HotFix_Project
{
    public class ItemTopRoleData : MonoBehaviour
    {
     
        public Text text_sumGold;
        public Text text_sumCoin;
        public  Text powerCircleText;
        public Text text_sumZhanLi;

        public Role role;

        /// <summary>
        /// Last tween target, in percent; each new tween starts from it.
        /// </summary>
        private int powerCircleValue;
        private int EndPowerCircleValue;
        private int powerAddNum = 0;
        private Action<int> coinChanged, goldChanged;
        private RoleOperateData.ZhanLiChanded zhanLiChanged;

        public void Awake()
        {
            text_sumCoin = GameExtra.GetUIObject<Text>(this, "trs/text_sumCoin");
            text_sumGold = GameExtra.GetUIObject<Text>(this, "trs/text_sumGold");
            text_sumZhanLi= GameExtra.GetUIObject<Text>(this, "trs/text_sumZhanLi");
            powerCircleText= GameExtra.GetUIObject<Text>(this, "trs/powerCircle/powerCircleText");

            EventManager.instance.AddEvent(Enum_eventID.EVENT_UPDATEPOWERVALUE, UpdatePowerCircleValue, false);


        }

  
        public void Start()
        {
          
            // Height outside the safe area. For example, Screen.height 2436 with safeAreaHeight
            // 2346 gives 90, so the bar becomes 2346 high and its anchored y is set to -45.
            float notchHeight = Screen.height - UIManager.instance.safeAreaHeight;
            if(notchHeight != 0)
            {
                transform.rectTransform().sizeDelta = new Vector2(GameRoot.uiroot.showWidth, UIManager.instance.safeAreaHeight);
                transform.rectTransform().anchoredPosition = new Vector2(transform.rectTransform().anchoredPosition.x, -notchHeight / 2);
            }
            // A lastUserName missing from dictRole makes the indexer throw KeyNotFoundException,
            // and the subscriptions below are then never made.
            role = RoleManager.instance.localData.dictRole[RoleManager.instance.localData.lastUserName];

            text_sumCoin.text = GameCommon.IntToString(PropManager.instance.GetPropCount(Enum_Prop.Coin));
            text_sumGold.text = GameCommon.IntToString(PropManager.instance.GetPropCount(Enum_Prop.Gold));
            text_sumZhanLi.text = GameCommon.IntToString(role.roleOperateData.roleZhanLi);
            Debug.Log("role.roleOperateData.roleZhanLi: " + role.roleOperateData.roleZhanLi);

            PropManager.instance.AddCountChangedEvent(Enum_Prop.Coin, coinChanged = (coin) => {
                text_sumCoin.text = GameCommon.IntToString(coin);
            });
            PropManager.instance.AddCountChangedEvent(Enum_Prop.Gold, goldChanged = (gold) => {
                text_sumGold.text = GameCommon.IntToString(gold);
            });


            role.roleOperateData.OnZhanLiChanged += zhanLiChanged = (zhanli)=> {
                text_sumZhanLi.text = GameCommon.IntToString(zhanli);
                GameCommon.ShowTip(new object[] { 0, "战力提升！" });
            };
        }

        public void OnDestroy()
        {
            EventManager.instance.RemoveEvent(Enum_eventID.EVENT_UPDATEPOWERVALUE, UpdatePowerCircleValue);
            // role is assigned only in Start, so a null role means the prop and power handlers
            // were never added; in that case only the event registration is removed.
            if (role != null)
            {
                PropManager.instance.RemoveCountChangedEvent(Enum_Prop.Coin, coinChanged);
                PropManager.instance.RemoveCountChangedEvent(Enum_Prop.Gold, goldChanged);
                role.roleOperateData.OnZhanLiChanged -= zhanLiChanged;
            }
        }

        void UpdatePowerCircleValue(object[] obj)
        {
            if (obj[0] == null)
            {
                return;
            }
            // obj[0] is read as a fraction and truncated to a whole percent, so "0.456" gives 45.
            EndPowerCircleValue = (int)(float.Parse(obj[0].ToString()) *100);
            Sequence seq = DOTween.Sequence();
            // Keeps the sequence after completion instead of letting it be killed automatically.
            seq.SetAutoKill(false);
            seq.Append(DOTween.To((value) =>
            {
                //我们的ui层用此方法计算每次的变化就好了
                double percent = Math.Floor(value);
                // The display is floored and capped, so an end value of 120 still shows 100%.
                if(percent> 100)
                {
                    percent = 100;
                }
                this.powerCircleText.text = string.Format("占领地图 {0}%", percent);
            }, powerCircleValue, EndPowerCircleValue, 2f)).SetEase(Ease.Linear);

            // Updated at once rather than when the tween ends, so a value arriving mid-tween
            // starts its tween from this target, not from the number on screen.
            powerCircleValue = EndPowerCircleValue;
        }
       



    }
}
