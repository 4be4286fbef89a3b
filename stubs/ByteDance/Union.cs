// Stands in for the ByteDance LightGame SDK's mediation ad service (rewarded and full-screen video
// ads): the service entry point, the ad objects with their static interaction handlers, and the load
// requests. Loading always succeeds on a later frame; what happens while an ad shows is decided on the
// host through StandIn.Ads (Watch, Skip, Fail).
using System;
using StandIn;

namespace ByteDance.Union
{
    public static class LightGameSdkHelper
    {
        public static class LightGameSDK
        {
            static readonly AbsMediationAdService service = new AbsMediationAdService();
            public static AbsMediationAdService GetMediationAdService() => service;
        }
    }

    public class AbsMediationAdService
    {
        public static Action<int, string> Mediation_RewardVideoAd_OnError;
        public static Action<AbsMediationRewardVideoAd> Mediation_RewardVideoAd_OnRewardVideoAdLoad;
        public static Action<AbsMediationRewardVideoAd> Mediation_RewardVideoAd_OnRewardVideoAdCached;
        public static Action<int, string> Mediation_FullScreenVideoAd_OnError;
        public static Action<AbsMediationFullScreenVideoAd> Mediation_FullScreenVideoAd_OnFullScreenVideoAdLoad;
        public static Action<AbsMediationFullScreenVideoAd> Mediation_FullScreenVideoAd_OnFullScreenVideoAdCached;

        public void LoadRewardVideoAd(LGMediationRewardVideoAdDTO dto)
        {
            var ad = new AbsMediationRewardVideoAd(dto);
            Ads.Load(() =>
            {
                Ads.Raise(() => Mediation_RewardVideoAd_OnRewardVideoAdLoad?.Invoke(ad));
                Ads.Raise(() => Mediation_RewardVideoAd_OnRewardVideoAdCached?.Invoke(ad));
            }, (code, message) => Ads.Raise(() => Mediation_RewardVideoAd_OnError?.Invoke(code, message)));
        }

        public void LoadFullScreenVideoAd(LGMediationFullScreenVideoAdDTO dto)
        {
            // The request's ad ids, orientation and express flag are never read here, while the
            // real SDK loads the ad unit that the id for the running platform names. The created
            // ad does not keep the request.
            var ad = new AbsMediationFullScreenVideoAd();
            Ads.Load(() =>
            {
                Ads.Raise(() => Mediation_FullScreenVideoAd_OnFullScreenVideoAdLoad?.Invoke(ad));
                Ads.Raise(() => Mediation_FullScreenVideoAd_OnFullScreenVideoAdCached?.Invoke(ad));
            }, (code, message) => Ads.Raise(() => Mediation_FullScreenVideoAd_OnError?.Invoke(code, message)));
        }
    }

    public class AbsMediationRewardVideoAd : Ads.IShown
    {
        public static Action MediationRewardAd_OnRewardedAdShow_Interaction;
        public static Action MediationRewardAd_OnRewardedAdClosed_Interaction;
        public static Action MediationRewardAd_OnVideoError_Interaction;
        public static Action<bool, float, string> MediationRewardAd_OnRewardVerify_Interaction;
        public static Action MediationRewardAd_OnRewardClick_Interaction;
        public static Action Android_MediationRewardAd_onSkippedVideo_Interaction;
        public static Action Android_MediationRewardAd_OnVideoComplete_Interaction;

        readonly LGMediationRewardVideoAdDTO request;
        internal AbsMediationRewardVideoAd(LGMediationRewardVideoAdDTO dto) { request = dto; }

        public void showRewardVideoAd()
        {
            Ads.Show(this);
            Ads.Raise(() => MediationRewardAd_OnRewardedAdShow_Interaction?.Invoke());
        }

        void Ads.IShown.Watch()
        {
            Ads.Raise(() => Android_MediationRewardAd_OnVideoComplete_Interaction?.Invoke());
            // The reward is always verified as true here, with the amount and name taken from the
            // load request, while the real SDK reports the verification result it gets for the ad.
            Ads.Raise(() => MediationRewardAd_OnRewardVerify_Interaction?.Invoke(true, request.rewardAmount, request.rewardName));
            Ads.Raise(() => MediationRewardAd_OnRewardedAdClosed_Interaction?.Invoke());
        }

        void Ads.IShown.Skip()
        {
            Ads.Raise(() => Android_MediationRewardAd_onSkippedVideo_Interaction?.Invoke());
            Ads.Raise(() => MediationRewardAd_OnRewardedAdClosed_Interaction?.Invoke());
        }

        void Ads.IShown.Fail() => Ads.Raise(() => MediationRewardAd_OnVideoError_Interaction?.Invoke());
    }

    public class AbsMediationFullScreenVideoAd : Ads.IShown
    {
        public static Action MediationFullScreenVideoAd_OnFullVideoAdShow_Interaction;
        public static Action MediationFullScreenVideoAd_OnFullVideoAdClick_Interaction;
        public static Action MediationFullScreenVideoAd_OnFullVideoAdClosed_Interaction;
        public static Action MediationFullScreenVideoAd_OnVideoError_Interaction;
        public static Action Android_MediationFullScreenVideoAd_OnSkippedVideo_Interaction;
        public static Action Android_MediationFullScreenVideoAd_OnVideoComplete_Interaction;
        public static Action iOS_MediationFullScreenVideoAd_OnVideoWillPresentFullScreenModal_Interaction;

        internal AbsMediationFullScreenVideoAd() { }

        public void showFullScreenVideoAd()
        {
            Ads.Show(this);
            Ads.Raise(() => MediationFullScreenVideoAd_OnFullVideoAdShow_Interaction?.Invoke());
        }

        void Ads.IShown.Watch()
        {
            Ads.Raise(() => Android_MediationFullScreenVideoAd_OnVideoComplete_Interaction?.Invoke());
            Ads.Raise(() => MediationFullScreenVideoAd_OnFullVideoAdClosed_Interaction?.Invoke());
        }

        void Ads.IShown.Skip()
        {
            Ads.Raise(() => Android_MediationFullScreenVideoAd_OnSkippedVideo_Interaction?.Invoke());
            Ads.Raise(() => MediationFullScreenVideoAd_OnFullVideoAdClosed_Interaction?.Invoke());
        }

        void Ads.IShown.Fail() => Ads.Raise(() => MediationFullScreenVideoAd_OnVideoError_Interaction?.Invoke());
    }

    public class LGMediationRewardVideoAdDTO
    {
        public string android_AdId;
        public string ios_AdId;
        public int videoPlayOrientation;
        public bool isExpressAd;
        public string userID;
        public string rewardName;
        public int rewardAmount;
        public string mediaExtra;
    }

    public class LGMediationFullScreenVideoAdDTO
    {
        public string android_AdId;
        public string ios_AdId;
        public int videoPlayOrientation;
        public bool isExpressAd;
    }
}
