/*
 * Static state shared by the whole game: where asset bundles are read from, the current, previous
 * and next scenes, and first-load and first-login flags.
 */
using HotFix_Project;
using UnityEngine;

namespace HotFix_Project
{
public class GameData
{
    public static string ABPath 
    {
        get
        {
            // IsLocal selects the read-only streaming assets folder; otherwise bundles come from
            // the persistent data folder. Both paths end with the platform folder taken from
            // GameRoot.uiroot and a slash, ready for a relative bundle path.
            if (IsLocal)
            {
                return Application.streamingAssetsPath + "/AB/" + GameRoot.uiroot.platForm + "/";
            }
            else
            {
                return Application.persistentDataPath + "/StreamingAssets/" + "AB/" + GameRoot.uiroot.platForm + "/";
            }

        }
    }
    public static bool IsLocal = false;
    public static string GameName;










    public static Enum_scene CurrentScene;
    public static Enum_scene BackScene;
    public static Enum_scene NextScene;

    /// <summary>
    /// 游戏首次加载
    /// </summary>
    public static bool isFirstLoading;

    public static string clientDataPath;

    public static bool isFire = false;

    /// <summary>
    /// 是否是第一次登录游戏
    /// </summary>
    public static bool isFirstLogin;
}
}
