/*
 * Writes text lines to date-named log files under site folders, configuring log4net in code rather
 * than from a config file. Each distinct combination of folder, date pattern and line layout gets
 * one logger with its own rolling appender, built on first use and cached for the process. DeBug
 * and Write are presets that differ only in the target folder. Failures while setting up or
 * writing are swallowed so logging never throws to the caller.
 */
using log4net;
using log4net.Appender;
using log4net.Layout;
using log4net.Repository.Hierarchy;
using System;
using System.Collections.Concurrent;

namespace Lanravia
{
    /// <summary>
    /// 日志帮助类(log4net)
    /// </summary>
    public static class LogHelper
    {
        /// <summary>
        /// The dictionary keeps one logger per key, safe for concurrent first writes.
        /// </summary>
        private static readonly ConcurrentDictionary<string, ILog> Loggers = new ConcurrentDictionary<string, ILog>();

        /// <summary>
        /// 写调试日志
        /// </summary>
        public static void DeBug(string message)
        {
            WriteRollingFile(message, "yyyy-MM-dd'.txt'", @"log\debug\", "%date   %message%newline");
        }

        /// <summary>
        /// 写日志
        /// </summary>
        public static void Write(string message)
        {
            WriteRollingFile(message, "yyyy-MM-dd'.txt'", @"log\info\", "%date   %message%newline");
        }

        /// <summary>
        /// 按日期和大小滚动写日志文件
        /// </summary>
        /// <param name="message">内容</param>
        /// <param name="datePattern">文件名日期格式</param>
        /// <param name="directory">站点下的目录</param>
        /// <param name="conversionPattern">行格式</param>
        /// <param name="maxFileSizeKB">单个文件大小(KB)</param>
        /// <param name="maxSizeRollBackups">备份文件数</param>
        public static void WriteRollingFile(string message, string datePattern, string directory, string conversionPattern, long maxFileSizeKB = 10240L, int maxSizeRollBackups = 100)
        {
            try
            {
                // Size and backup limits are not part of the key, so values passed on the first
                // call for a key stay in effect.
                string key = directory + "|" + datePattern + "|" + conversionPattern;
                ILog log = Loggers.GetOrAdd(key, k =>
                {
                    // The folder must end in a separator because the appender uses it as a prefix
                    // and appends the date pattern to form each file name.
                    string dir = FileHelper.MapPath(directory.Replace('\\', '/'));
                    if (!dir.EndsWith(FileHelper.DirectorySeparatorChar))
                    {
                        dir += FileHelper.DirectorySeparatorChar;
                    }
                    var layout = new PatternLayout(conversionPattern);
                    layout.ActivateOptions();
                    // Composite rolling starts a new file per date period and also rolls by size;
                    // with defaults one file holds 10240 KB, i.e. 10,485,760 bytes, and up to 100
                    // backups are kept.
                    var appender = new RollingFileAppender
                    {
                        Name = k,
                        File = dir,
                        AppendToFile = true,
                        StaticLogFileName = false,
                        DatePattern = datePattern,
                        RollingStyle = RollingFileAppender.RollingMode.Composite,
                        MaxFileSize = maxFileSizeKB * 1024,
                        MaxSizeRollBackups = maxSizeRollBackups,
                        LockingModel = new FileAppender.MinimalLock(),
                        Encoding = System.Text.Encoding.UTF8,
                        Layout = layout
                    };
                    appender.ActivateOptions();
                    // The current cache count in the name keeps loggers for different keys on the
                    // same folder apart.
                    ILog newLog = LogManager.GetLogger(typeof(LogHelper).Assembly, "Lanravia.LogHelper." + Loggers.Count + "." + directory);
                    var logger = (Logger)newLog.Logger;
                    // Additivity off keeps these lines out of root appenders; marking the
                    // repository configured lets log4net write without a config file.
                    logger.Additivity = false;
                    logger.Level = log4net.Core.Level.All;
                    logger.AddAppender(appender);
                    logger.Repository.Configured = true;
                    return newLog;
                });
                // Every message is written at Info level, whichever preset called.
                log.Info(message);
            }
            catch (Exception)
            {
                // 日志写入失败不影响业务
            }
        }
    }
}
