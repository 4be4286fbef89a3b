/*
 * Loads and shows one full-screen video ad at a time through the mediation ad service, driven by
 * item ids passed to FunctionDispatch. A load request installs handler delegates on the service's
 * static fields, builds a request object and sets isLoadingAd. The load, cached and error handlers
 * clear that flag, and the load and cached handlers also store the returned ad. Only the cached
 * handler registers the show, click, close, error, skip, complete and iOS modal handlers. Every
 * one of those except show drops the stored ad through ReleaseAdObject, which lets the next load
 * go through, and every event is logged and shown as a toast.
 */
using System;
using UnityEngine;
using HotFix_Project;

namespace ByteDance.Union
{
    public class Demo_FullScreenVideoAd : Singeton<Demo_FullScreenVideoAd>, IFunctionDispatcher
    {
        /// <summary>
        /// Ad returned by the last load or cached callback; null means nothing is ready, and a
        /// non-null value blocks further loads until ReleaseAdObject clears it.
        /// </summary>
        AbsMediationFullScreenVideoAd _mediationFullScreenVideoAd;

        /// <summary>
        /// True from the moment a load request is sent until the service reports load, cached or
        /// error; while set, both load and show requests are refused with a toast.
        /// </summary>
        bool isLoadingAd = false;
        public void FunctionDispatch(string itemNameId)
        {
            // The "_h" items pass orientation 2 and the "_v" items pass 1; the express items
            // differ only by setting isExpressAd, and both show items share one path.
            switch (itemNameId)
            {
                case "load_full_screen_ad_h":
                    this.LoadMediationFullScreenVideoAd(2, "ANDROID_AD_ID", "IOS_FULL_SCREEN_AD_ID_H");
                    break;
                case "load_full_screen_ad_v":
                    LoadMediationFullScreenVideoAd(1, "ANDROID_AD_ID", "IOS_FULL_SCREEN_AD_ID_V");
                    break;
                case "load_express_full_screen_ad_h":
                    LoadMediationFullScreenVideoAd(2, "ANDROID_AD_ID", "IOS_EXPRESS_FULL_SCREEN_AD_ID_H", true);
                    break;
                case "load_express_full_screen_ad_v":
                    LoadMediationFullScreenVideoAd(1, "ANDROID_AD_ID", "IOS_EXPRESS_FULL_SCREEN_AD_ID_V", true);
                    break;
                case "show_full_screen_ad":
                case "show_express_full_screen_ad":
                    // Checked before the null test, so a show request during a load gets the
                    // loading toast rather than a prompt to load first.
                    if (isLoadingAd)
                    {
                        ToastManager.Instance.ShowToast("广告正在加载中...");
                        return;
                    }

                    if (_mediationFullScreenVideoAd == null)
                    {
                        Log.E("请先加载广告");
                        ToastManager.Instance.ShowToast("请先加载广告");
                        return;
                    }

                    _mediationFullScreenVideoAd.showFullScreenVideoAd();
                    break;
                default:
                    break;
            }
        }

        private void LoadMediationFullScreenVideoAd(int orientation, string androidAdId, string iosAdId, bool isExpressAd = false)
        {
            if (isLoadingAd)
            {
                ToastManager.Instance.ShowToast("广告正在加载中...");
                return;
            }

            if (_mediationFullScreenVideoAd != null)
            {
                Log.E("广告已经加载");
                ToastManager.Instance.ShowToast("广告已经加载");
                return;
            }

            // Plain assignment replaces any handlers left by an earlier load, so only one set of
            // these callbacks is active on the service at a time.
            AbsMediationAdService.Mediation_FullScreenVideoAd_OnError = (code, message) =>
            {
                isLoadingAd = false;
                string msg = "OnFullScreenError-- code : " + code + "--message : " + message;
                PrintD(msg);
                ToastManager.Instance.ShowToast(msg);
            };

            AbsMediationAdService.Mediation_FullScreenVideoAd_OnFullScreenVideoAdLoad = (fullscreenVideoAd) =>
            {
                isLoadingAd = false;
                PrintD("OnFullScreenAdLoad");
                ToastManager.Instance.ShowToast("OnFullScreenAdLoad");
                _mediationFullScreenVideoAd = fullscreenVideoAd;
            };

            // Interaction handlers are hooked up here and not in the load handler, so they take
            // effect only once the service reports the ad as cached.
            AbsMediationAdService.Mediation_FullScreenVideoAd_OnFullScreenVideoAdCached = (fullscreenVideoAd) =>
            {
                isLoadingAd = false;
                PrintD("OnFullScreenAdCached");
                ToastManager.Instance.ShowToast("OnFullScreenAdLoad");
                _mediationFullScreenVideoAd = fullscreenVideoAd;
                RegisterFullScreenVideoAdInteractionListener();
            };

            LGMediationFullScreenVideoAdDTO lgMediationFullScreenVideoAdDto = new LGMediationFullScreenVideoAdDTO();
            lgMediationFullScreenVideoAdDto.android_AdId = androidAdId;
            lgMediationFullScreenVideoAdDto.ios_AdId = iosAdId;
            lgMediationFullScreenVideoAdDto.videoPlayOrientation = orientation;
            lgMediationFullScreenVideoAdDto.isExpressAd = isExpressAd;
            LightGameSdkHelper.LightGameSDK.GetMediationAdService().LoadFullScreenVideoAd(lgMediationFullScreenVideoAdDto);
            // The flag is raised after the request is handed to the service and stays raised until
            // one of the three handlers above runs.
            isLoadingAd = true;
        }

        private void RegisterFullScreenVideoAdInteractionListener()
        {
            //注册广告交互各状态的回调 （show、 click、closed 是通用回调）
            AbsMediationFullScreenVideoAd.MediationFullScreenVideoAd_OnFullVideoAdShow_Interaction = onFullVideoAdShow;
            AbsMediationFullScreenVideoAd.MediationFullScreenVideoAd_OnFullVideoAdClick_Interaction = onFullVideoAdClick;
            AbsMediationFullScreenVideoAd.MediationFullScreenVideoAd_OnFullVideoAdClosed_Interaction = onFullVideoAdClosed;
            AbsMediationFullScreenVideoAd.MediationFullScreenVideoAd_OnVideoError_Interaction = onVideoError;
            //注册各平台的私有回调
            AbsMediationFullScreenVideoAd.Android_MediationFullScreenVideoAd_OnSkippedVideo_Interaction = Android_onSkippedVideo;
            AbsMediationFullScreenVideoAd.Android_MediationFullScreenVideoAd_OnVideoComplete_Interaction = Android_onVideoComplete;
            AbsMediationFullScreenVideoAd.iOS_MediationFullScreenVideoAd_OnVideoWillPresentFullScreenModal_Interaction = iOS_OnVideoWillPresentFullScreenModal;
        }

        private void onFullVideoAdShow()
        {
            PrintD("onFullVideoAdShow");
            ToastManager.Instance.ShowToast("onFullVideoAdShow");
        }

        private void onFullVideoAdClick()
        {
            PrintD("onFullVideoAdClick");
            ToastManager.Instance.ShowToast("onFullVideoAdClick");
            ReleaseAdObject();
        }

        private void onFullVideoAdClosed()
        {
            PrintD("onFullVideoAdClosed");
            ToastManager.Instance.ShowToast("onFullVideoAdClosed");
            ReleaseAdObject();
        }

        private void Android_onVideoComplete()
        {
            PrintD("onVideoComplete");
            ToastManager.Instance.ShowToast("onVideoComplete");
            ReleaseAdObject();
        }

        private  void onVideoError()
        {
            PrintD("onVideoError");
            ToastManager.Instance.ShowToast("onVideoError");
            ReleaseAdObject();
        }
        private void Android_onSkippedVideo()
        {
            PrintD("onSkippedVideo");
            ToastManager.Instance.ShowToast("onSkippedVideo");
            ReleaseAdObject();
        }

        private  void iOS_OnVideoWillPresentFullScreenModal()
        {
            PrintD("OnVideoWillPresentFullScreenModal");
            ToastManager.Instance.ShowToast("OnVideoWillPresentFullScreenModal");
            ReleaseAdObject();
        }
        public void ReleaseAdObject()
        {
            // Clearing the reference is what reopens loading, because the load guard rejects every
            // request while an ad is held.
            _mediationFullScreenVideoAd = null;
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
