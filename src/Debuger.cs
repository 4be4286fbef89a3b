/*
 * Log helper for the game's classes: writes through UnityEngine.Debug.Log, prefixed with the
 * owner's type name, and in the given colour as Unity console rich text.
 */
using UnityEngine;

public static class Debuger
{
    public static void Log(object owner, Color color, string format, params object[] args)
    {
        // Without args the text is logged as it is, so braces in it need no escaping.
        string message = args.Length == 0 ? format : string.Format(format, args);
        Log(owner, (object)message, color);
    }

    public static void Log(object owner, Color color, object message)
    {
        Log(owner, message, color);
    }

    public static void Log(object owner, object message)
    {
        Debug.Log(string.Format("[{0}] {1}", owner.GetType().Name, message));
    }

    public static void Log(object owner, object message, Color color)
    {
        Debug.Log(string.Format("<color=#{0:X2}{1:X2}{2:X2}>[{3}] {4}</color>",
            (int)(color.r * 255), (int)(color.g * 255), (int)(color.b * 255), owner.GetType().Name, message));
    }
}
