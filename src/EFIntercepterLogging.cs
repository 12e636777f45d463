/*
 * Times every Entity Framework scalar, non-query and reader command and records it for the current
 * web request. Each Executing override restarts the command's stopwatch before the base call; each
 * Executed override stops it, then SaveCmdSql stores the command type, text, parameters, elapsed
 * time and any exception in a list kept in CallContext, and can also write it to a rolling SQL log
 * file. Whether the file is written depends on IsLogEFSql, loaded from cached web configuration by
 * the static constructor and reloaded by Reset.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity.Infrastructure.Interception;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Web;

namespace Lanravia
{
    /// <summary>
    /// EF拦截器
    /// </summary>
    public class EFIntercepterLogging : DbCommandInterceptor
    {
        /// <summary>
        /// One watch per command; each Executing/Executed pair restarts and stops the command's watch,
        /// so ElapsedMilliseconds is the time since that command's most recent Restart.
        /// </summary>
        private readonly ConditionalWeakTable<DbCommand, Stopwatch> _stopwatches = new ConditionalWeakTable<DbCommand, Stopwatch>();

        public override void ScalarExecuting(DbCommand command, DbCommandInterceptionContext<object> interceptionContext)
        {
            // GetValue creates the watch on the command's first use; the table holds the command
            // weakly, so the entry goes away once the command is collected.
            _stopwatches.GetValue(command, c => new Stopwatch()).Restart();
            base.ScalarExecuting(command, interceptionContext);
        }

        public override void ScalarExecuted(DbCommand command, DbCommandInterceptionContext<object> interceptionContext)
        {
            // If no Executing call was seen for this command, GetValue returns a new unstarted
            // watch, Stop does nothing, and the logged time is 0.
            _stopwatches.GetValue(command, c => new Stopwatch()).Stop();
            SaveCmdSql(command, interceptionContext.Exception);
            base.ScalarExecuted(command, interceptionContext);
        }

        public override void NonQueryExecuting(DbCommand command,
            DbCommandInterceptionContext<int> interceptionContext)
        {
            _stopwatches.GetValue(command, c => new Stopwatch()).Restart();
            base.NonQueryExecuting(command, interceptionContext);
        }

        public override void NonQueryExecuted(DbCommand command, DbCommandInterceptionContext<int> interceptionContext)
        {
            _stopwatches.GetValue(command, c => new Stopwatch()).Stop();
            SaveCmdSql(command, interceptionContext.Exception);
            base.NonQueryExecuted(command, interceptionContext);
        }

        public override void ReaderExecuting(DbCommand command,
            DbCommandInterceptionContext<DbDataReader> interceptionContext)
        {
            _stopwatches.GetValue(command, c => new Stopwatch()).Restart();
            base.ReaderExecuting(command, interceptionContext);
        }

        public override void ReaderExecuted(DbCommand command,
            DbCommandInterceptionContext<DbDataReader> interceptionContext)
        {
            _stopwatches.GetValue(command, c => new Stopwatch()).Stop();
            SaveCmdSql(command, interceptionContext.Exception);
            base.ReaderExecuted(command, interceptionContext);
        }
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="command"></param>
        /// <param name="exception"></param>
        public void SaveCmdSql(DbCommand command, Exception exception)
        {
            // Outside a web request nothing is recorded, neither in the call context nor in the
            // file.
            if (HttpContext.Current != null)
            {
                // The first command in a logical call context finds no data and starts a new list;
                // later commands append to the stored one.
                IList<EFExecutedLog> logs = (IList<EFExecutedLog>)System.Runtime.Remoting.Messaging.CallContext.GetData("EFContext_EFExecutedLog") ?? new List<EFExecutedLog>();

                var log = new EFExecutedLog
                {
                    CommandType = command.CommandType,
                    CommandText = command.CommandText,
                    Parameters = GetParameters(command.Parameters),
                    ElapsedMilliseconds = _stopwatches.GetValue(command, c => new Stopwatch()).ElapsedMilliseconds,
                    Exception = exception
                };
                logs.Add(log);
                // Storing the list back is what makes a freshly created list visible to later
                // commands and to any reader of the same key.
                System.Runtime.Remoting.Messaging.CallContext.SetData("EFContext_EFExecutedLog", logs);
                // The entry is serialized to JSON, formatted, and handed to LogHelper's
                // rolling-file writer under the log\sql\ folder.
                if (IsLogEFSql)
                    LogHelper.WriteRollingFile(JsonHelper.FormatJsonString(log.Lanravia_ToJsonString()), "yyyy-MM-dd'.txt'", "log\\sql\\", "%date   %message%newline", 1024L, 30);
            }
        }
        /// <summary>
        /// 初始化
        /// </summary>
        static EFIntercepterLogging()
        {
            Reset();
        }
        /// <summary>
        /// 重置
        /// </summary>
        public static void Reset()
        {
            // Reset must be called again after the configuration changes; otherwise the value read
            // at type initialization stays in force.
            IsLogEFSql = WebConfigManager.GetConfigByCache().IsLogEFSql;
        }
        /// <summary>
        /// 是否记录SQL
        /// </summary>
        public static bool IsLogEFSql { get; private set; }
        /// <summary>
        /// 获取请求参数
        /// </summary>
        /// <param name="parameterCollection"></param>
        /// <returns></returns>
        public static Dictionary<string, object> GetParameters(DbParameterCollection parameterCollection)
        {
            // A null collection gives null Parameters rather than an empty dictionary.
            if (parameterCollection == null)
            {
                return null;
            }
            var dic = new Dictionary<string, object>();
            for (int i = 0; i < parameterCollection.Count; i++)
            {
                // Dictionary.Add throws ArgumentException if two parameters share a name; each
                // value is stored as the parameter object holds it.
                dic.Add(parameterCollection[i].ParameterName, parameterCollection[i].Value);
            }
            return dic;
        }


    }
    /// <summary>
    /// EF执行日志
    /// </summary>
    [Serializable]
    public class EFExecutedLog
    {
        /// <summary>
        /// 执行类型 CommandType.Text
        /// </summary>
        public CommandType CommandType { get; set; } = CommandType.Text;
        /// <summary>
        /// 执行语句
        /// </summary>
        public string CommandText { get; set; } = string.Empty;
        ///<summary>
        ///执行数据库参数
        ///</summary> 
        public Dictionary<string, object> Parameters { get; set; }
        ///<summary>
        ///执行执行时间单位毫秒
        ///</summary> 
        public long ElapsedMilliseconds { get; set; }
        ///<summary>
        ///异常信息
        ///</summary> 
        public Exception Exception { get; set; }
    }
}
