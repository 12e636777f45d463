/*
 * Declares a job contract whose Execute takes optional JSON text, null by default, and returns a
 * bool paired with a string.
 */
using System.Collections.Generic;

namespace Lanravia
{
    /// <summary>  
    /// @说明: 计划任务处理接口 
    /// </summary>
    public interface IMySubmitJob
    {
        KeyValuePair<bool, string> Execute(string json = null);
    }
}
