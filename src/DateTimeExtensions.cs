/*
 * Extension methods on DateTime that measure the gap between two instants, name the weekday,
 * number the week of the year, format dates as fixed-pattern strings and measure time elapsed
 * since 1970-01-01 in UTC. Each method stands alone; none shares state or needs another to be
 * called first.
 */
using Lanravia.Enum;
using System;

namespace Lanravia
{
    /// <summary>
    /// DateTime時間類別的擴充方法
    /// </summary>
    public static class DateTimeExtensions
    {
        /// <summary>
        /// 取得兩日期之間的秒數差
        /// </summary>
        /// <param name="DateTime1"></param>
        /// <param name="DateTime2"></param>
        /// <returns></returns>
        public static double Lanravia_DateDiffSeconds(this DateTime DateTime1, DateTime DateTime2)
        {
            // Both instants become TimeSpans of their raw ticks, so Kind is ignored; the result is
            // positive when DateTime1 is the later one, and any exception yields 0.
            double dateDiff = 0;
            try
            {
                TimeSpan ts1 = new TimeSpan(DateTime1.Ticks);
                TimeSpan ts2 = new TimeSpan(DateTime2.Ticks);
                dateDiff = ts1.Subtract(ts2).TotalSeconds;
            }
            catch
            {
                dateDiff = 0;
            }
            return dateDiff;
        }

        /// <summary>
        /// 取得兩日期之間的秒數差MilliSeconds
        /// </summary>
        /// <param name="DateTime1"></param>
        /// <param name="DateTime2"></param>
        /// <returns></returns>
        public static double Lanravia_DateDiffMilliseconds(this DateTime DateTime1, DateTime DateTime2)
        {
            double dateDiff = 0;
            try
            {
                // Same tick subtraction as the seconds version, but the result is
                // TotalMilliseconds, fractional part included.
                TimeSpan ts1 = new TimeSpan(DateTime1.Ticks);
                TimeSpan ts2 = new TimeSpan(DateTime2.Ticks);
                dateDiff = ts1.Subtract(ts2).TotalMilliseconds;
            }
            catch
            {
                dateDiff = 0;
            }
            return dateDiff;
        }

        /// <summary>
        /// 取得星期幾
        /// </summary>
        /// <param name="dateTime"></param>
        /// <param name="lang">语言</param>
        /// <returns></returns>
        public static string Lanravia_GetDayOfWeek(this DateTime dateTime, Language lang = Language.Zh_Cn)
        {
            // Any language other than En falls through to the Chinese weekday names.
            if (lang == Language.En)
            {
                string[] day = new string[] { "Sunday", "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday" };
                // DayOfWeek runs from Sunday = 0 to Saturday = 6, which matches the array order.
                return day[Convert.ToInt16(dateTime.DayOfWeek)];
            } else
            {
                string[] day = new string[] { "星期日", "星期一", "星期二", "星期三", "星期四", "星期五", "星期六" };
                return day[Convert.ToInt16(dateTime.DayOfWeek)];
            }
        }

        /// <summary>
        /// 取得第幾周
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public static int Lanravia_GetWeekOfYear(this DateTime dateTime)
        {
            // wk is the number of days in the first week, which ends on the first Saturday; e.g.
            // if January 1 is a Saturday (DayOfWeek 6), wk = 1, so day 1 gives ceiling(0) + 1 = 1
            // and day 2 gives ceiling(1/7) + 1 = 2.
            var wk = 7 - System.Convert.ToInt32(System.DateTime.Parse(dateTime.Year.ToString() + "-1-1").DayOfWeek);
            int WeekOfYear = System.Convert.ToInt32(Math.Ceiling((dateTime.DayOfYear - wk) / 7d)) + 1;
            return WeekOfYear;
        }

        /// <summary>
        /// 格式化日期
        /// </summary>
        /// <param name="datetime"></param>
        /// <returns></returns>
        public static string Lanravia_FormatDate(this DateTime datetime)
        {
            return datetime.ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// 格式化日期时间
        /// </summary>
        /// <param name="datetime"></param>
        /// <returns></returns>
        public static string Lanravia_FormatTime(this DateTime datetime)
        {
            // In a custom format string the colon is replaced by the current culture's time
            // separator.
            return datetime.ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// 格式化日期时间(带时区)
        /// </summary>
        /// <param name="datetime"></param>
        /// <returns></returns>
        public static string Lanravia_FormatTimeWithTimeZone(this DateTime datetime)
        {
            return datetime.ToString("yyyy-MM-dd HH:mm:ss") + " " + TimeHelper.ChinaStandardTime.DisplayName;
        }

        /// <summary>
        /// 取得1970年1月1日00:00:00 到指定时间的秒数
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public static long Lanravia_DateTimeToUtc(this DateTime time)
        {
            DateTime _now = time;
            // Unspecified and Local values are treated as local time and shifted to UTC; the epoch
            // below has Unspecified Kind, so only the raw ticks are compared.
            _now = _now.ToUniversalTime();
            // Integer division drops partial seconds: 1.5 s after the epoch gives 15,000,000 /
            // 10,000,000 = 1.
            return (_now.Ticks - new DateTime(1970, 1, 1).Ticks) / TimeSpan.TicksPerSecond;
        }

        /// <summary>
        /// 转timestamp
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public static TimeSpan Lanravia_ToTimestamp(this DateTime time)
        {
            // Unlike the method above, the returned TimeSpan keeps sub-second precision.
            return time.ToUniversalTime() - new DateTime(1970, 1, 1);
        }
    }
}
