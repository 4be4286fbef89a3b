/*
 * Holds the iOS ad placement ID strings as compile-time constants, with the same member names as
 * the Android set, so either class is read through identical names. Each format has its own string
 * except the two reward video constants. Because these are const, referencing code holds a copy of
 * each value.
 */
namespace ByteDance.Union.Constant
{
    /**
     * Ios广告位ID
     */
    public static class IosAdPositionId
    {
        /// 全屏横向视频广告位ID
        public const string FULL_SCREEN_VIDEO_HORIZONTAL_CODE = "YOUR_IOS_FULL_SCREEN_VIDEO_H_ID";
        /// 全屏竖向视频广告位ID
        public const string FULL_SCREEN_VIDEO_VERTICAL_CODE = "YOUR_IOS_FULL_SCREEN_VIDEO_V_ID";
        /// 模板渲染全屏视频广告位(横版)
        public const string EXPRESS_FULL_SCREEN_VIDEO_H_CODE = "YOUR_IOS_EXPRESS_FULL_SCREEN_VIDEO_H_ID";
        /// 模板渲染全屏视频广告位(竖版)
        public const string EXPRESS_FULL_SCREEN_VIDEO_V_CODE = "YOUR_IOS_EXPRESS_FULL_SCREEN_VIDEO_V_ID";
        /// 激励视频广告位ID
        public const string REWARD_VIDEO_HORIZONTAL_CODE = "YOUR_IOS_REWARD_VIDEO_ID"; //横向
        /// <summary>
        /// Shares its value with REWARD_VIDEO_HORIZONTAL_CODE, unlike the other iOS H and V pairs,
        /// whose strings differ.
        /// </summary>
        public const string REWARD_VIDEO_VERTICAL_CODE = "YOUR_IOS_REWARD_VIDEO_ID";   //竖屏
        /// 模板渲染全屏视频广告位(横版)
        public const string EXPRESS_REWARD_VIDEO_H_CODE = "YOUR_IOS_EXPRESS_REWARD_VIDEO_H_ID";
        /// 模板渲染全屏视频广告位(竖版)
        public const string EXPRESS_REWARD_VIDEO_V_CODE = "YOUR_IOS_EXPRESS_REWARD_VIDEO_V_ID";
        
        /// 原生横幅广告位
        public const string NATIVE_BANNER_CODE = "YOUR_IOS_NATIVE_BANNER_ID";
        
        ///模板渲染信息流
        public const string NATIVE_EXPRESS_CODE = "YOUR_IOS_NATIVE_EXPRESS_ID";

        /// 开屏广告位
        public const string SPLASH_CODE = "YOUR_IOS_SPLASH_ID";
    }
}
