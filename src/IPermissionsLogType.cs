namespace Lanravia
{
    /// <summary>  
    /// @说明: 添加权限操作日志类型 
    /// </summary>
    public interface IPermissionsLogType
    {
        /// <summary>
        /// Returns the log type entries this module adds to the permissions operation log.
        /// </summary>
        MyDictionary<string, string> RegistTo();
    }

}
