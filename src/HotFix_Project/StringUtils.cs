/*
 * Parses comma-separated strings into Unity positions, rotations and colours, and counts Han
 * characters; float.Parse throws on a non-numeric part instead of falling back.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;

namespace HotFix_Project
{
    public class StringUtils
    {
        public static Vector2 ParsePos(string pos)
        {
            if (string.IsNullOrEmpty(pos))
            {
                Debug.LogException(new Exception("坐标值为空"));
                return Vector2.zero;
            }
            string[] ss = pos.Split(',');
            // A string without a comma, such as "5", fails this check and yields zero; any parts
            // after the second are ignored.
            if (ss.Length <= 1)
            {
                Debug.LogException(new Exception("坐标值为空"));
                return Vector2.zero;
            }
            return new Vector2(float.Parse(ss[0]), float.Parse(ss[1]));
        }

        public static Quaternion ParseRot(string rot)
        {
            if (string.IsNullOrEmpty(rot))
            {
                Debug.LogException(new Exception("旋转值为空"));
                return Quaternion.identity;
            }
            string[] ss = rot.Split(',');
            if (ss.Length <= 1)
            {
                Debug.LogException(new Exception("旋转值为空"));
                return Quaternion.identity;
            }
            // Only the first two values are used, as x and y Euler angles with z at 0, so "90,45"
            // gives Euler(90, 45, 0).
            return Quaternion.Euler(float.Parse(ss[0]), float.Parse(ss[1]), 0);
        }


        public static Color ParseColor(string color)
        {
            if (string.IsNullOrEmpty(color))
            {
                return Color.black;
            }
            string[] ss = color.Split(',');
            // Channels are 0–255 values scaled to 0–1 with alpha 1, so "255,0,51" gives (1, 0,
            // 0.2); fewer than three parts throws.
            return new Color(float.Parse(ss[0]) / 255, float.Parse(ss[1]) / 255, float.Parse(ss[2]) / 255);
        }

        public static int GetHanNumFromString(string str)
        {
            int count = 0;
            // The range U+4E00 to U+9FA5 is tested one character at a time, so "ab中文" counts 2; a
            // null str throws.
            Regex regex = new Regex("^[\u4E00-\u9FA5]{0,}$");
            for (int i = 0; i < str.Length; i++)
            {
                if (regex.IsMatch(str[i].ToString()))
                {
                    count++;
                }
            }
            return count;
        }
    }
}
