/*
 * Scheduled job that requests one automatic database backup by inserting a SqlBackupLog record,
 * and reports whether the insert succeeded.
 */
using Lanravia.BLL;
using Lanravia.Enum;
using Lanravia.Models;
using System.Collections.Generic;

namespace Lanravia
{  
    public class SqlBackupLogTask : IMySubmitJob
    {
        /// <summary>
        /// 任务执行逻辑用JSON方便展示
        /// </summary>
        public class ExecuteData
        {
            
        }

        /// <summary>
        /// 执行内容
        /// </summary>
        /// <param name="json">
        /// 参数       
        /// </param>
        /// <returns></returns>
        public KeyValuePair<bool, string> Execute(string json = null)
        {
            var result = new KeyValuePair<bool, string>(false, "初始化操作");
            // The json argument is never read, so every run inserts the same settings:
            // MaxSqlLength 500 * 1024 = 512000, Time 20 * 60 = 1200, and a title made of the
            // formatted current time plus _自动备份.
            if (SqlBackupLogManager.Insert(new SqlBackupLog { 
                SqlBackupType = SqlBackupType.自动备份,
                Title = TimeHelper.FormatTime(TimeHelper.Now) + "_自动备份",
                MaxSqlLength = 500 * 1024,
                Time = 20 * 60
            }).success)
            {
              result  = new KeyValuePair<bool, string>(true, "成功提交了一次数据库备份");
        }
            else
            {
                result = new KeyValuePair<bool, string>(false, "数据库备份提交失败");
            }
            return result;
        }
    }
}
