namespace Lanravia.Enum
{
    /// <summary>
    /// 结果代码(TranslateParamConfigManager用),取值同其他管理器的1000/1002/1003
    /// </summary>
    public enum ErrorType
    {
        /// <summary>
        /// 获取信息失败
        /// </summary>
        HandleError = 1000,
        /// <summary>
        /// 操作成功
        /// </summary>
        IsSuccess = 1002,
        /// <summary>
        /// 操作失败
        /// </summary>
        SystemError = 1003,
    }
}
