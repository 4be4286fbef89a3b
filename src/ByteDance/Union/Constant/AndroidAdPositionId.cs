/*
 * Holds the Android ad placement ID strings as compile-time constants, one for each ad format and
 * orientation. Every constant except SPLASH_CODE carries the same text, so the value alone cannot
 * show which format it belongs to. Because these are const, referencing code holds a copy of each
 * value, so a change here needs that code rebuilt.
 */
namespace ByteDance.Union.Constant
{
    /**
     * 安卓广告位ID
     */
    public static class AndroidAdPositionId
    {
        /// 全屏横向视频广告位ID
        public const string FULL_SCREEN_VIDEO_HORIZONTAL_CODE = "YOUR_ANDROID_AD_POSITION_ID";
        /// 全屏竖向视频广告位ID
        public const string FULL_SCREEN_VIDEO_VERTICAL_CODE = "YOUR_ANDROID_AD_POSITION_ID";
        /// 模板渲染全屏视频广告位(横版)
        public const string EXPRESS_FULL_SCREEN_VIDEO_H_CODE = "YOUR_ANDROID_AD_POSITION_ID";
        /// 模板渲染全屏视频广告位(竖版)
        public const string EXPRESS_FULL_SCREEN_VIDEO_V_CODE = "YOUR_ANDROID_AD_POSITION_ID";
        /// 激励视频广告位ID
        public const string REWARD_VIDEO_HORIZONTAL_CODE = "YOUR_ANDROID_AD_POSITION_ID"; //横向
        /// <summary>
        /// The vertical reward video ID equals REWARD_VIDEO_HORIZONTAL_CODE, so choosing by
        /// orientation yields the same string.
        /// </summary>
        public const string REWARD_VIDEO_VERTICAL_CODE = "YOUR_ANDROID_AD_POSITION_ID"; //竖屏
        /// 模板渲染全屏视频广告位(横版)
        public const string EXPRESS_REWARD_VIDEO_H_CODE = "YOUR_ANDROID_AD_POSITION_ID";
        /// 模板渲染全屏视频广告位(竖版)
        public const string EXPRESS_REWARD_VIDEO_V_CODE = "YOUR_ANDROID_AD_POSITION_ID";
        
        /// 原生横幅广告位
        public const string NATIVE_BANNER_CODE = "YOUR_ANDROID_AD_POSITION_ID";
        
        ///模板渲染信息流
        public const string NATIVE_EXPRESS_CODE = "YOUR_ANDROID_AD_POSITION_ID";
        
        
        /// 开屏广告位
        public const string SPLASH_CODE = "YOUR_ANDROID_SPLASH_POSITION_ID";
    }
}
