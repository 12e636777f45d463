using System;
using System.Collections.Generic;

namespace Lanravia
{
    /// <summary>
    /// 清除IP安全日志
    /// </summary>
    public class ClearIpSecurityTask : IMySubmitJob
    {
        /// <summary>
        /// 计划任务执行方法
        /// </summary>
        /// <param name="json">传参Json</param>
        /// <returns>true 操作成功！，false 操作失败</returns>
        public KeyValuePair<bool, string> Execute(string json = null)
        {
            // The json argument is not read; which records count as expired is decided entirely by
            // DeleteListByOverTime.
            ResultModel result = BLL.PageIpSecurityManager.DeleteListByOverTime();
            // The message is passed back to the scheduler with the success flag.
            return new KeyValuePair<bool, string>(result.success, result.showMessage);
        }
        ///<summary>
        ///数据格式
        ///</summary> 
        public class ExecuteData
        {
            /// <summary>
            /// 执行时间
            /// </summary>
            public DateTime exeTime { get; set; }
        }
    }
}
