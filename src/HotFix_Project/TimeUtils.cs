/*
 * Time helpers: a whole-second Unix timestamp from the UTC clock, and a seconds count split into
 * hours, minutes and seconds.
 */
using System;

namespace HotFix_Project
{
    public class TimeUtils
    {
        public static long CurrentTimeStamp(bool isMinseconds = false)
        {
            // Convert.ToInt64 rounds the fractional seconds to the nearest whole number.
            return Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds);
        }

        /// <summary>
        /// 秒转换为00:00:00格式
        /// </summary>
        /// <param name="time"></param>
        public static string SecondToHour(int time)
        {
            int hour = 0;
            int minute = 0;
            int second = 0;

            // Example: 3725 gives minute 62 and second 5, then hour 1 and minute 2, formatted as
            // "01:02:05"; hours are not capped, so 360000 gives "100:00:00".
            second = Convert.ToInt32(time);
            if (second >= 60)
            {
                minute = second / 60; //取整数2.
                second = second % 60; //取余数0

            }
            if (minute >= 60)
            {
                hour = minute / 60;
                minute = minute % 60;
            }

            return string.Format("{0}:{1}:{2}", hour.ToString("00"), minute.ToString("00"), second.ToString("00"));
        }

        /// <summary>
        /// 秒转换为00小时重置
        /// </summary>
        /// <param name="time"></param>
        public static int SecondToHourInt(int time)
        {
            int hour = 0;
            int minute = 0;
            int second = 0;

            second = Convert.ToInt32(time);
            if (second >= 60)
            {
                minute = second / 60; //取整数2.
                second = second % 60; //取余数0

            }
            if (minute >= 60)
            {
                hour = minute / 60;
                minute = minute % 60;
            }
            // Uses the same split as SecondToHour but returns only the hours, which for
            // non-negative input equals time / 3600; 7199 gives 1.
            return hour;
        }
    }
}
