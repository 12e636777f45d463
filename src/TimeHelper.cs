/*
 * Provides time helpers: the current local time, the SQL Server minimum datetime, a cached China
 * time zone, and formatting of loosely typed values. Both object formatters share ToDateTime,
 * which yields null for anything it cannot read, so they print an empty string. The epoch
 * conversions measure against one fixed UTC origin, and the difference and format calls forward to
 * Lanravia_ extension methods.
 */
using System;

namespace Lanravia
{
    /// <summary>
    /// 时间帮助类
    /// </summary>
    public static class TimeHelper
    {
        /// <summary>
        /// Kind is Utc, so subtracting a converted time measures from the true epoch rather than
        /// from local midnight.
        /// </summary>
        private static readonly DateTime UtcStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// 当前时间
        /// </summary>
        public static DateTime Now
        {
            get { return DateTime.Now; }
        }

        /// <summary>
        /// 数据库最小时间
        /// </summary>
        public static DateTime SqlDateTimeMin
        {
            // This is the earliest value a SQL Server datetime column holds, which is later than
            // DateTime.MinValue.
            get { return System.Data.SqlTypes.SqlDateTime.MinValue.Value; }
        }

        private static TimeZoneInfo chinaStandardTime;

        /// <summary>
        /// 中国标准时区
        /// </summary>
        public static TimeZoneInfo ChinaStandardTime
        {
            get
            {
                // The zone is looked up once and then reused.
                if (chinaStandardTime == null)
                {
                    // The Windows id is tried first, then the IANA id. If both fail, the exception
                    // from the catch block propagates and nothing is cached, so the next call
                    // tries again.
                    try { chinaStandardTime = TimeZoneInfo.FindSystemTimeZoneById("China Standard Time"); }
                    catch
                    {
                        chinaStandardTime = TimeZoneInfo.FindSystemTimeZoneById("Asia/Shanghai");
                    }
                }
                return chinaStandardTime;
            }
        }

        /// <summary>
        /// 格式化日期时间，空值返回空字符串
        /// </summary>
        public static string FormatTime(object datetime)
        {
            DateTime? time = ToDateTime(datetime);
            return time.HasValue ? time.Value.Lanravia_FormatTime() : "";
        }

        /// <summary>
        /// 格式化日期时间
        /// </summary>
        public static string FormatTime(this DateTime datetime)
        {
            return datetime.Lanravia_FormatTime();
        }

        /// <summary>
        /// 格式化日期，空值返回空字符串
        /// </summary>
        public static string FormatDate(object datetime)
        {
            DateTime? time = ToDateTime(datetime);
            return time.HasValue ? time.Value.Lanravia_FormatDate() : "";
        }

        private static DateTime? ToDateTime(object datetime)
        {
            if (datetime == null)
            {
                return null;
            }
            // A boxed DateTime is returned as is; anything else is parsed from its ToString text
            // using the current culture.
            if (datetime is DateTime)
            {
                return (DateTime)datetime;
            }
            DateTime time;
            if (DateTime.TryParse(datetime.ToString(), out time))
            {
                return time;
            }
            return null;
        }

        /// <summary>
        /// 两时间相差秒数(DateTime1-DateTime2)
        /// </summary>
        public static double DateDiffSeconds(DateTime DateTime1, DateTime DateTime2)
        {
            return DateTime1.Lanravia_DateDiffSeconds(DateTime2);
        }

        /// <summary>
        /// 两时间相差毫秒数(DateTime1-DateTime2)
        /// </summary>
        public static double DateDiffMilliseconds(DateTime DateTime1, DateTime DateTime2)
        {
            return DateTime1.Lanravia_DateDiffMilliseconds(DateTime2);
        }

        /// <summary>
        /// 1970年1月1日起的秒数转为本地时间
        /// </summary>
        public static DateTime UtcToDateTime(long seconds)
        {
            // The epoch is UTC, so 3600 gives one hour after the epoch, shown in server local
            // time.
            return UtcStart.AddSeconds(seconds).ToLocalTime();
        }

        /// <summary>
        /// 时间转为1970年1月1日起的毫秒数
        /// </summary>
        public static long DateTimeToMilliUtc(DateTime time)
        {
            // ToUniversalTime treats an Unspecified kind as local, and the cast truncates
            // fractions, so 1.5 ms after the epoch in UTC gives 1.
            return (long)(time.ToUniversalTime() - UtcStart).TotalMilliseconds;
        }
    }
}
