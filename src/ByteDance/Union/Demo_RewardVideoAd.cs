/*
 * Loads and shows one rewarded video ad at a time through the mediation ad service and grants the
 * in-game reward after the player closes it. Loading follows the same pattern as the full-screen
 * helper: a load request sets isLoadingAd and installs handlers on the service's static fields.
 * The load, cached and error handlers clear the flag, and the load and cached handlers keep the
 * returned ad. The cached handler wires up the interaction handlers, and lookComplete is cleared when
 * the ad shows or is skipped and takes the reward verification's result. When the ad closes,
 * lookComplete decides whether a reward reaches whichever of two panels is on screen.
 */
using System;
using UnityEngine;
using HotFix_Project;

namespace ByteDance.Union
{
    public class Demo_RewardVideoAd : Singeton<Demo_RewardVideoAd>, IFunctionDispatcher
    {
        /// <summary>
        /// Ad kept from the last load or cached callback; while it is non-null further loads are
        /// refused, and the close, complete, error, reward-verify and skip handlers clear it.
        /// </summary>
        AbsMediationRewardVideoAd _mediationRewardVideoAd;
        
        /// <summary>
        /// Raised once a load request is sent and cleared by any of the three load handlers; while
        /// it is raised, loads and shows are refused with a toast.
        /// </summary>
        private bool isLoadingAd;

        /// <summary>
        /// Cleared by the show and skip handlers, set by the reward-verify handler to its result,
        /// and read when the ad closes.
        /// </summary>
        private bool lookComplete;  //广告是否看完
        
        public void FunctionDispatch(string itemNameId)
        {
            // As with full-screen ads, "_h" items pass orientation 2 and "_v" items pass 1; the
            // two non-express items share one iOS ad id.
            switch (itemNameId)
            {
                case "load_reward_ad_h":
                    this.LoadMediationRewardVideoAd(2, "ANDROID_AD_ID", "IOS_REWARD_AD_ID");
                    break;
                case "load_reward_ad_v":
                    LoadMediationRewardVideoAd(1, "ANDROID_AD_ID", "IOS_REWARD_AD_ID");
                    break;
                case "load_express_reward_ad_h":
                    LoadMediationRewardVideoAd(2, "ANDROID_AD_ID", "IOS_EXPRESS_REWARD_AD_ID_H", true);
                    break;
                case "load_express_reward_ad_v":
                    LoadMediationRewardVideoAd(1, "ANDROID_AD_ID", "IOS_EXPRESS_REWARD_AD_ID_V", true);
                    break;
                case "show_reward_ad":
                case "show_express_reward_ad":
                    if (isLoadingAd)
                    {
                        ToastManager.Instance.ShowToast("广告正在加载中...");
                        return;
                    }
                    if (_mediationRewardVideoAd == null)
                    {
                        Log.E("请先加载广告");
                        ToastManager.Instance.ShowToast("请先加载广告");
                        return;
                    }
                    _mediationRewardVideoAd.showRewardVideoAd();
                    break;
                default:
                    break;
            }
        }
        
        
        private void LoadMediationRewardVideoAd(int orientation, string androidAdID, string iosAdId, bool isExpressAd = false)
        {
            if (isLoadingAd)
            {
                ToastManager.Instance.ShowToast("广告正在加载中...");
                return;
            }

            if (_mediationRewardVideoAd != null)
            {
                Log.E("广告已经加载");
                ToastManager.Instance.ShowToast("广告已经加载");
                return;
            }

            // Assigning rather than adding means each load replaces the previous handlers on the
            // service.
            AbsMediationAdService.Mediation_RewardVideoAd_OnError = (code, message) =>
            {
                isLoadingAd = false;
                string msg = "OnRewardVideoAdError-- code : " + code + "--message : " + message;
                PrintD(msg);
                ToastManager.Instance.ShowToast(msg);
            };

            AbsMediationAdService.Mediation_RewardVideoAd_OnRewardVideoAdLoad = (rewardVideoAd) =>
            {
                isLoadingAd = false;
                PrintD("OnRewardVideoAdLoad");
                ToastManager.Instance.ShowToast("OnRewardVideoAdLoad");
                _mediationRewardVideoAd = rewardVideoAd;
            };

            AbsMediationAdService.Mediation_RewardVideoAd_OnRewardVideoAdCached = (rewardVideoAd) =>
            {
                isLoadingAd = false;
                PrintD("OnRewardVideoAdCached");
                ToastManager.Instance.ShowToast("OnRewardVideoAdCached");
                _mediationRewardVideoAd = rewardVideoAd;
                RegisterRewardVideoAdInteractionListener();
            };
            
            // Besides the ad ids, orientation and express flag, the request carries a user id, a
            // reward name, a reward amount of 5 and a media extra string.
            LGMediationRewardVideoAdDTO lgMediationRewardVideoAdDto = new LGMediationRewardVideoAdDTO();
            lgMediationRewardVideoAdDto.android_AdId = androidAdID;
            lgMediationRewardVideoAdDto.ios_AdId = iosAdId;
            lgMediationRewardVideoAdDto.videoPlayOrientation = orientation;
            lgMediationRewardVideoAdDto.isExpressAd = isExpressAd;
            lgMediationRewardVideoAdDto.userID = "user123";
            lgMediationRewardVideoAdDto.rewardName = "金币";
            lgMediationRewardVideoAdDto.rewardAmount = 5;
            lgMediationRewardVideoAdDto.mediaExtra = "media_extra";
            LightGameSdkHelper.LightGameSDK.GetMediationAdService().LoadRewardVideoAd(lgMediationRewardVideoAdDto);
            isLoadingAd = true;
        }
        
        private void RegisterRewardVideoAdInteractionListener()
        {
            //注册广告交互各状态的回调  (show、 reward、 closed、skip、video等是通用回调)
            AbsMediationRewardVideoAd.MediationRewardAd_OnRewardedAdShow_Interaction = onRewardedAdShow;
            AbsMediationRewardVideoAd.MediationRewardAd_OnRewardedAdClosed_Interaction = onRewardedAdClosed;
            AbsMediationRewardVideoAd.MediationRewardAd_OnVideoError_Interaction = onVideoError;
            AbsMediationRewardVideoAd.MediationRewardAd_OnRewardVerify_Interaction = onRewardVerify;
            //注册各平台的私有回调
            AbsMediationRewardVideoAd.Android_MediationRewardAd_onSkippedVideo_Interaction = Android_onSkippedVideo;
            AbsMediationRewardVideoAd.MediationRewardAd_OnRewardClick_Interaction = Android_onRewardClick;
            AbsMediationRewardVideoAd.Android_MediationRewardAd_OnVideoComplete_Interaction = Android_onVideoComplete;
        }
        
        private void onRewardedAdShow()
        {
            PrintD("onRewardedAdShow");
            // Each ad starts unwatched; only a positive reward verification counts it as watched.
            lookComplete = false;
            ToastManager.Instance.ShowToast("onRewardedAdShow");
        }

        private void Android_onRewardClick()
        {
            PrintD("onRewardClick");
            ToastManager.Instance.ShowToast("onRewardClick");
        }
        
        private void onRewardedAdClosed()
        {
            PrintD("onRewardedAdClosed");
            ToastManager.Instance.ShowToast("onRewardedAdClosed");
            // The ad is dropped before the reward check, so a new load is possible whatever
            // happens with the panels below.
            ReleaseAdObject();
            if (lookComplete)
            {
                Debug.Log("此处关闭广告UI并游戏内加奖励");
                // The reward goes only to the panel that is currently open: the ad panel gets
                // GetADReward, the shop box panel gets LookADCallBack, and any other screen gets
                // nothing.
                UIADPanelCtrl adPanelCtrl = CtrlManager.instance.GetCtrl(Enum_ui.UIADPanel) as UIADPanelCtrl;
                UIShopBoxPanelCtrl shopBoxCtrl = CtrlManager.instance.GetCtrl(Enum_ui.UIShopBoxPanel) as UIShopBoxPanelCtrl;
                if (UIManager.instance.currentUI == adPanelCtrl)
                {
                    adPanelCtrl.GetADReward();
                }
                else if (UIManager.instance.currentUI == shopBoxCtrl)
                {
                    shopBoxCtrl.LookADCallBack();
                }
            }
        }

        private void Android_onVideoComplete()
        {
            PrintD("onVideoComplete");
            ToastManager.Instance.ShowToast("onVideoComplete");
            ReleaseAdObject();
        }

        //第三方广告加载异常時， 回调
        private  void onVideoError()
        {
            PrintD("onVideoError");
            ToastManager.Instance.ShowToast("onVideoError");
            ReleaseAdObject();
        }
        
        private void onRewardVerify(bool rewardVerify, float rewardAmount, string rewardName)
        {
            // The reward itself is granted in onRewardedAdClosed when rewardVerify was true.
            lookComplete = rewardVerify;
            String msg = "onFullVideoAdShow : rewardVerify = " + rewardVerify + "--rewardAmount = " + rewardAmount + "--rewardName = " + rewardName;
            PrintD(msg);
            ToastManager.Instance.ShowToast(msg);
            ReleaseAdObject();
        }
        
        private void Android_onSkippedVideo()
        {
            Debug.Log("点击跳过了广告");
            PrintD("onSkippedVideo");
            lookComplete = false;
            ToastManager.Instance.ShowToast("onSkippedVideo");
            ReleaseAdObject();
        }

        /** 释放当前缓存的广告对象 */
        public void ReleaseAdObject()
        {
            // Nulling the field is what lets LoadMediationRewardVideoAd get past its
            // already-loaded guard.
            _mediationRewardVideoAd = null;
        }

        private void PrintD(string msg)
        {
            Log.D("LG_Mediation_Ad : " + msg);
        }

        private void PrintE(String msg)
        {
            Log.E("LG_Mediation_Ad : " + msg);
        }
        
    }
}
